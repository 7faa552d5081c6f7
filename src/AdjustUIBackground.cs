/*
 * Stretches the background sprite to cover the screen with 10% overdraw, then centers it on the
 * nearest ancestor UIPanel. It runs on Start, in edit mode too, or whenever FitToWholeScreen is
 * called.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AdjustUIBackground : MonoBehaviour
{
	UISprite sprite;

	// Use this for initialization
	void Start ()
	{
		FitToWholeScreen();
	}

	public void FitToWholeScreen()
	{
		float oversize = 1.1f;
		float width = Setting.screen_width * oversize;
		float ratio = Setting.DeviceHeightRatio();
		// Height is derived from screen width, not screen height: with screen_width 1000 and ratio
		// 1.5 the sprite becomes 1100 by 1650.
		float height = Setting.screen_width * ratio * oversize;

		sprite = GetComponent<UISprite>();
		if(sprite)
		{
			sprite.width = (int)width;
			sprite.height = (int)height;
		}

		// The walk stops at the first ancestor with a UIPanel and copies only its x and y, so this
		// object keeps its own z.
		for(Transform t = transform.parent; t; t = t.parent)
		{
			UIPanel panel = t.GetComponent<UIPanel>();
			if(panel)
			{
				float x = panel.transform.position.x;
				float y = panel.transform.position.y;
				Vector3 pos = transform.position;
				pos.x = x;
				pos.y = y;
				transform.position = pos;
				break;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
