using UnityEngine;

/// <summary>
/// Alarm light: while a sighting is on (DoneLastPlayerSighting.position is not the reset position)
/// its intensity swings between lowIntensity and highIntensity, otherwise it fades out.
/// </summary>
public class DoneAlarmLight : MonoBehaviour
{
	public float fadeSpeed = 2f;
	public float highIntensity = 2f;
	public float lowIntensity = 0.5f;
	public float changeMargin = 0.2f;

	private Light alarmLight;
	private float targetIntensity;
	private DoneLastPlayerSighting lastPlayerSighting;

	void Awake()
	{
		alarmLight = GetComponent<Light>();
		alarmLight.intensity = 0f;
		targetIntensity = highIntensity;
	}

	void Start()
	{
		lastPlayerSighting = GameObject.FindGameObjectWithTag("GameController").GetComponent<DoneLastPlayerSighting>();
	}

	void Update()
	{
		if (lastPlayerSighting.position != lastPlayerSighting.resetPosition)
		{
			alarmLight.intensity = Mathf.Lerp(alarmLight.intensity, targetIntensity, fadeSpeed * Time.deltaTime);
			// Near the target the light turns toward the other end of its swing.
			if (Mathf.Abs(targetIntensity - alarmLight.intensity) < changeMargin)
				targetIntensity = targetIntensity == highIntensity ? lowIntensity : highIntensity;
		}
		else
		{
			alarmLight.intensity = Mathf.Lerp(alarmLight.intensity, 0f, fadeSpeed * Time.deltaTime);
		}
	}
}
