// Stands in for the NGUI buttons, layout helpers, scroll view and UI camera: they hold their values and draw nothing.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public string normalSprite { get; set; }
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
}

public class UIButtonScale : MonoBehaviour { }

public class UIGrid : MonoBehaviour
{
	public void Reposition() { }
}

public class UIAnchor : MonoBehaviour { }

public class UIScrollView : MonoBehaviour { }

public class UICamera : MonoBehaviour
{
	static readonly List<UICamera> list = new List<UICamera>();

	public static Camera mainCamera
	{
		get
		{
			foreach (UICamera c in list)
				if (c != null && c.enabled && c.gameObject.activeInHierarchy) return c.GetComponent<Camera>();
			return null;
		}
	}

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() { list.Remove(this); }
}
