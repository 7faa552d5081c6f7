// Stands in for NGUI's UIRoot: the top of a UI hierarchy; live roots are listed.
using System.Collections.Generic;

public class UIRoot : UnityEngine.MonoBehaviour
{
	public static List<UIRoot> list = new();
	public int manualHeight = 720;
	void OnEnable() => list.Add(this);
	void OnDisable() => list.Remove(this);
}
