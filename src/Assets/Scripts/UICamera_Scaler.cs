/*
 * Sets the orthographic camera size so a 9:16 view keeps its full width on narrower screens, then
 * enables the optional anchors.
 */
using UnityEngine;

public class UICamera_Scaler : MonoBehaviour {

	private float baseSize;
	private float size = 0;
	public UIAnchor upper = null;
	public UIAnchor under = null;

	void Awake () 
	{
		if (Global.current_scene == Global.CurrentScene.Main) {
			baseSize = 5f;
		} else {
			baseSize = 11.25f;
		}

		float optimalNumerator = 9f;
		float optimalDenominator = 16;
		float optimalAspectRatio = optimalNumerator / optimalDenominator;
		float currentAspectRatio = (float)Screen.width / Screen.height;

		float constantSizeFromWidth = baseSize * optimalAspectRatio;

		// For example, a 1080x2400 screen has an aspect of 0.45, below 0.5625, so with baseSize 5
		// the size becomes 5 * 0.5625 / 0.45 = 6.25.
		if (currentAspectRatio < optimalAspectRatio) {
			// user's screen is narrower than expected ratio
			size = constantSizeFromWidth / currentAspectRatio;

		} else
			size = baseSize;

		GetComponent<Camera>().orthographicSize = size;

		if (upper != null)
			upper.enabled = true;

		if (under != null)
			under.enabled = true;
	}
}
