/*
 * Places a tutorial arrow at a target with its sprite bobbing in and out. ActivateOKArrow also
 * tracks a button shown by a different UI camera, mapping its position through screen space every
 * frame until DeactivateArrow clears it.
 */
using UnityEngine;
using DG.Tweening;

public class TutorialArrow : MonoBehaviour
{
	GameObject ok_button;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(ok_button)
		{
			// Converts from the button's camera to the arrow's camera through screen coordinates;
			// the arrow keeps its own z.
			Vector3 screen_pos = MonoSingleton<World>.instance.ui_root_2_camera.WorldToScreenPoint(ok_button.transform.position);
			Vector3 world_pos = MonoSingleton<World>.instance.ui_root_camera.ScreenToWorldPoint(screen_pos);
			
			Vector3 pos = transform.position;
			pos.x = world_pos.x;
			pos.y = world_pos.y;
			transform.position = pos;
		}
	}

	public void ActivateOKArrow(GameObject ok, float radius, int dir)
	{
		ok_button = ok;

		Vector3 screen_pos = MonoSingleton<World>.instance.ui_root_2_camera.WorldToScreenPoint(ok.transform.position);
		Vector3 world_pos = MonoSingleton<World>.instance.ui_root_camera.ScreenToWorldPoint(screen_pos);

		ActivateArrow(world_pos, radius, dir);
	}

	public void ActivateArrow(Vector3 pos, float radius, int dir)
	{
		transform.gameObject.SetActive(true);

		Vector3 cur_pos = transform.position;
		cur_pos.x = pos.x;
		cur_pos.y = pos.y;
		transform.position = cur_pos;

		// The Org child sits radius units out along local x, so after rotation the arrow stands
		// that far from the target.
		Util.SetLocalPosX(transform.Find("Org"), radius);
		// dir counts 45-degree steps about z: dir 2 gives 90 degrees.
		Quaternion q = Quaternion.AngleAxis(dir * 45, Vector3.forward);
		transform.localRotation = q;

		Transform sprite = transform.Find("Org").Find("Sprite");
		// Killing old tweens first stops a repeated activation from stacking another loop.
		sprite.DOKill();
		Util.SetLocalPosX(sprite, 0);
		// Bobs between local x 0 and 50 every 0.4 s, looping until killed.
		sprite.DOLocalMoveX(50, 0.4f).SetLoops(-1, LoopType.Yoyo);
	}

	public void DeactivateArrow()
	{
		transform.gameObject.SetActive(false);
		transform.Find("Org").Find("Sprite").DOKill();
		ok_button = null;

	}
}
