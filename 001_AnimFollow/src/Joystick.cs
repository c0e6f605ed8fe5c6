using UnityEngine;

/// <summary>
/// On-screen thumb stick instantiated by SwipeRotation (Resources "LeftJoystick" or
/// "LeftJoystick_NoTextures") when a touch begins on the movement half of the screen. The stick
/// is centred where that touch began and follows the touch with index currTouch; position is the
/// thumb offset on each axis, -1..1.
/// </summary>
public class Joystick : MonoBehaviour
{
	public Vector2 position;
	// Index in Input.touches of the touch driving the stick, -1 when none
	public int currTouch = -1;
	// Screen point (pixels) where the touch began: the centre of the stick
	public Vector2 touchPositionStart;
	// Thumb travel in pixels for a full deflection
	public float radius = 80;
	public Vector2 deadZone = Vector2.zero;

	private GUITexture gui;
	private Rect defaultRect;

	void Awake()
	{
		gui = GetComponent<GUITexture>();
		if (gui)
			defaultRect = gui.pixelInset;
	}

	void Update()
	{
		if (currTouch < 0 || currTouch >= Input.touchCount)
			return;

		Vector2 offset = Input.GetTouch(currTouch).position - touchPositionStart;
		if (offset.magnitude > radius)
			offset = offset.normalized * radius;

		position.x = offset.x / radius;
		position.y = offset.y / radius;
		if (Mathf.Abs(position.x) < deadZone.x)
			position.x = 0;
		if (Mathf.Abs(position.y) < deadZone.y)
			position.y = 0;

		// The thumb texture is drawn centred on the thumb
		if (gui)
			gui.pixelInset = new Rect(touchPositionStart.x + offset.x - defaultRect.width / 2, touchPositionStart.y + offset.y - defaultRect.height / 2, defaultRect.width, defaultRect.height);
	}

	public void ResetJoystick()
	{
		position = Vector2.zero;
		if (gui)
			gui.pixelInset = new Rect(touchPositionStart.x - defaultRect.width / 2, touchPositionStart.y - defaultRect.height / 2, defaultRect.width, defaultRect.height);
	}
}
