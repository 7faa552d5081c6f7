// Stands in for NGUI's UIWidget: colour, alpha and size of a UI element.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100, height = 100;
	public float alpha { get => color.a; set => color.a = value; }
}
