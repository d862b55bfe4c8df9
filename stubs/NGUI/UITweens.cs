// Stands in for the NGUI tweens: they hold their settings and animate nothing.
using UnityEngine;

public class UITweener : MonoBehaviour
{
	public void ResetToBeginning() { }
}

public class TweenScale : UITweener
{
	public Vector3 from = new Vector3(1f, 1f, 1f);
	public Vector3 to = new Vector3(1f, 1f, 1f);
}

public class TweenAlpha : UITweener { }
