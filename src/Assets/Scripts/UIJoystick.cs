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
		dir = new Vector2(x, 0f);
	}

	public void JoystickReset()
	{
		isPressed = false;
		dir = Vector2.zero;
	}
}
