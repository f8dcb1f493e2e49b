// Stand-in for NGUI (the UI asset): the widgets and tweens the game touches, as plain behaviours
// holding their values. Nothing is drawn.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public float fillAmount = 1f;

	// Resizes to the sprite's own size in NGUI; no sizes here.
	public void MakePixelPerfect()
	{
	}
}

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
}

public class TweenColor : MonoBehaviour
{
}

public class TweenAlpha : MonoBehaviour
{
}

public class UICamera : MonoBehaviour
{
	public bool useTouch = true;
}
