// Stands in for NGUI's UITexture: a widget drawing a texture through its own material.
public class UITexture : UIWidget { UnityEngine.Material m; public UnityEngine.Material material => m ??= new(); }
