/*
 * Horizontal-only stick. Touch drags set dir to -1 or +1, and the arrow or A/D keys take over
 * while keyboard emulation is on.
 */
using UnityEngine;

public class UIJoystick : MonoBehaviour
{
	public Vector2 dir;
	public bool isPressed;
	public bool isKeyboardInput;
	public bool isKeyboardEmulation = true;

	void Update()
	{
		if (!isKeyboardEmulation)
			return;

		float x = 0f;
		if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
			x -= 1f;
		if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
			x += 1f;

		isKeyboardInput = x != 0f;
		// Keys win over touch. With no key and no press, dir goes back to zero; a held touch keeps
		// its last drag direction.
		if (isKeyboardInput || !isPressed)
			dir = new Vector2(x, 0f);
	}

	// NGUI touch: pressing holds the stick, dragging tilts it left or right
	void OnPress(bool pressed)
	{
		if (pressed)
			isPressed = true;
		else
			JoystickReset();
	}

	void OnDrag(Vector2 delta)
	{
		if (delta.x != 0f)
			dir = new Vector2(delta.x > 0f ? 1f : -1f, 0f);
	}

	public void JoystickReset()
	{
		isPressed = false;
		dir = Vector2.zero;
	}
}
