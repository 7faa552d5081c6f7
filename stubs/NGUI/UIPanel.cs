// Stands in for NGUI's UIPanel: a group of widgets with a shared alpha.
public class UIPanel : UnityEngine.MonoBehaviour { public float alpha = 1; }
