// Stands in for NGUI's UISprite: a widget showing an atlas sprite, optionally filled.
public class UISprite : UIWidget { public string spriteName; public float fillAmount = 1; }
