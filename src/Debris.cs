/*
 * Debris piece holding its mesh filter; mesh_colors is one static array shared by every piece.
 */
using UnityEngine;

public class Debris : MonoBehaviour
{
    public MeshFilter mesh_filter;
    public static Color32[] mesh_colors;
}
