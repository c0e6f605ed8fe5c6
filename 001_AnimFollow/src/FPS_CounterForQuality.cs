using UnityEngine;

/// <summary>
/// Counts the frames drawn while the title intro plays, as a measure of the device's speed. A skip
/// ends the count.
/// </summary>
public class FPS_CounterForQuality : MonoBehaviour
{
	public float measuredFPS;
	private bool counting = true;
	private int frames;
	private float startTime;
	
	void Start ()
	{
		startTime = Time.realtimeSinceStartup;
	}
	
	void Update ()
	{
		if (counting)
			frames++;
	}
	
	public void SkipButtonPressed ()
	{
		counting = false;
		float elapsed = Time.realtimeSinceStartup - startTime;
		if (elapsed > 0f)
			measuredFPS = frames / elapsed;
	}
}
