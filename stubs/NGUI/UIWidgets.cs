// Stands in for the NGUI widgets and panels: they hold their values and draw nothing.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
	public int height { get; set; } = 100;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}
}

public class UIBasicSprite : UIWidget
{
	float mFillAmount = 1f;
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Math.Clamp(value, 0f, 1f); } }
}

public class UISprite : UIBasicSprite
{
	public string spriteName { get; set; }
}

public class UI2DSprite : UIBasicSprite
{
	public Sprite sprite2D { get; set; }
}

public class UILabel : UIWidget
{
	string mText = "";
	public string text { get { return mText; } set { mText = value ?? ""; } }
	public bool applyGradient { get; set; }
	public Color gradientBottom { get; set; } = new Color(0.7f, 0.7f, 0.7f, 1f);
}

public class UIPanel : MonoBehaviour
{
	public int depth { get; set; }
	public int sortingOrder { get; set; }
	public Vector2 clipOffset { get; set; }
}
