using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the GameController: draws arrows at the screen border toward guards that see the player and
/// toward recent damage sources, so the player knows where a threat is when it is off screen.
/// </summary>
public class OnScreenArrowPositionHelper : MonoBehaviour
{
	public Texture guardArrowTexture;
	public Texture damageArrowTexture;
	public float arrowSize = 48f;
	public float damageArrowTime = 2f;

	private List<DoneEnemyAI> guards = new List<DoneEnemyAI>();
	private List<Vector3> damageInflictors = new List<Vector3>();
	private List<float> damageInflictorTimes = new List<float>();
	private Camera playerCamera;

	void Start()
	{
		playerCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
	}

	public void AddGuard(DoneEnemyAI _guard)
	{
		guards.Add(_guard);
	}

	public void AddDamageInflictor(Vector3 _position)
	{
		damageInflictors.Add(_position);
		damageInflictorTimes.Add(Time.time + damageArrowTime);
	}

	void Update()
	{
		for (int i = damageInflictors.Count - 1; i >= 0; i--)
		{
			if (Time.time > damageInflictorTimes[i])
			{
				damageInflictors.RemoveAt(i);
				damageInflictorTimes.RemoveAt(i);
			}
		}
	}

	void OnGUI()
	{
		if (!playerCamera.enabled)
			return;
		for (int i = 0; i < guards.Count; i++)
		{
			if (guards[i] && guards[i].enemySeePlayer)
				DrawArrow(guards[i].transform.position, guardArrowTexture);
		}
		for (int i = 0; i < damageInflictors.Count; i++)
			DrawArrow(damageInflictors[i], damageArrowTexture);
	}

	// Points off screen or behind the camera are clamped to the screen border.
	void DrawArrow(Vector3 _worldPosition, Texture _texture)
	{
		Vector3 screenPoint = playerCamera.WorldToScreenPoint(_worldPosition);
		bool onScreen = screenPoint.z > 0 && screenPoint.x > 0 && screenPoint.x < Screen.width && screenPoint.y > 0 && screenPoint.y < Screen.height;
		if (onScreen)
			return;
		if (screenPoint.z < 0)
		{
			screenPoint.x = Screen.width - screenPoint.x;
			screenPoint.y = Screen.height - screenPoint.y;
		}
		float x = Mathf.Clamp(screenPoint.x, 0, Screen.width - arrowSize);
		// GUI counts y from the top of the screen.
		float y = Mathf.Clamp(Screen.height - screenPoint.y, 0, Screen.height - arrowSize);
		GUI.DrawTexture(new Rect(x, y, arrowSize, arrowSize), _texture);
	}
}
