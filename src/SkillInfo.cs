using UnityEngine;

public class SkillInfo : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// NGUI calls this with true on press and false on release, so the tooltip shows only while the
	/// skill is held down. The parent must carry a SkillEntry.
	/// </summary>
	public void OnPress(bool is_pressed)
	{
		if(is_pressed)
		{
			int skill_id = transform.parent.GetComponent<SkillEntry>().skill_id;
			MonoSingleton<Panels>.instance.ShowSkillTooltip(skill_id);
		}
		else
		{
			MonoSingleton<Panels>.instance.HideSkillTooltip();
		}
	}
}
