/*
 * Makes the attached Light flash like lightning at random intervals, playing a random thunder clip
 * at its position on each strike. With alwaysWork set, the loop starts in Start and keeps running.
 * Otherwise it stays off until ThunderEnabled(true) starts it, and ThunderEnabled(false) stops it
 * and restores the light.
 */
using UnityEngine;

public class ThunderSimulator : MonoBehaviour
{
    /// <summary>
    /// x and y are the minimum and maximum seconds between strikes, drawn with Random.Range.
    /// </summary>
    public Vector2          waitTimeBetweenThunders = new Vector2(10, 30);
    public float            lightIntensitySpeedChange = .5f;
    /// <summary>
    /// Must hold at least one clip before the first strike, since a random index below Length is
    /// drawn from it.
    /// </summary>
    public AudioClip[]      thundersClips = new AudioClip[0];
    private Light           directionLight;
    public bool             alwaysWork = true;
    private bool            thunderEnabled = true;
    private Color           whiteColor = Color.white;
    private Color           startingLightColor;
    private float           thunderLightIntensity = 2f;
    private float           startingLightIntensity;
    private Transform       _transform;

    void Start()
    {
        _transform = transform;
        directionLight = GetComponent<Light>();
        startingLightColor = GetComponent<Light>().color;
        startingLightIntensity = GetComponent<Light>().intensity;

        if(alwaysWork)
        {
            thunderEnabled = true;
            StartCoroutine(ThunderFlashController());
        }
        else
        {
            thunderEnabled = false;
        }
    }

    System.Collections.IEnumerator ThunderFlashController()
    {
        while (true)
        {
            // Drawn before the wait. A value above 0.5 adds a third flash, so about half of the
            // strikes flash three times instead of two.
            float doThreeTimes = Random.Range(0.0f, 1.0f);
            yield return new WaitForSeconds(Random.Range(waitTimeBetweenThunders.x, waitTimeBetweenThunders.y));
            AudioSource.PlayClipAtPoint(thundersClips[Random.Range(0, thundersClips.Length)], _transform.position);
            GetComponent<Light>().color = whiteColor;
            GetComponent<Light>().intensity = thunderLightIntensity;
            yield return new WaitForSeconds(0.1f);
            GetComponent<Light>().color = startingLightColor;
            GetComponent<Light>().intensity = startingLightIntensity;
            yield return new WaitForSeconds(0.1f);
            GetComponent<Light>().color = whiteColor;
            GetComponent<Light>().intensity = thunderLightIntensity;
            yield return new WaitForSeconds(0.1f);

            if (doThreeTimes > 0.5f)
            {
                GetComponent<Light>().color = startingLightColor;
                GetComponent<Light>().intensity = startingLightIntensity;
                yield return new WaitForSeconds(0.1f);
                GetComponent<Light>().color = whiteColor;
                GetComponent<Light>().intensity = thunderLightIntensity;
                yield return new WaitForSeconds(0.1f);
            }

            GetComponent<Light>().color = startingLightColor;
            // The colour returns at once but the intensity fades. Fading from 2 down to a starting
            // intensity of 1 at 0.5 per second takes about two seconds, and then the intensity is
            // set exactly back to the starting value.
            while (GetComponent<Light>().intensity > startingLightIntensity)
            {
                yield return null;
                GetComponent<Light>().intensity -= lightIntensitySpeedChange * Time.deltaTime;
            }
            GetComponent<Light>().intensity = startingLightIntensity;
        }
    }

    /// <summary>
    /// Only has effect when alwaysWork is false. Disabling clears the flag, stops the running loop
    /// and restores the starting light.
    /// </summary>
    public void ThunderEnabled(bool _enabled)
    {
        if (!alwaysWork)
        {
            if (_enabled)
            {
                // The check stops a second loop from starting while one is already running.
                if (!thunderEnabled)
                {
                    thunderEnabled = true;
                    StartCoroutine(ThunderFlashController());
                }
            }
            else
            {
                thunderEnabled = false;
                StopAllCoroutines();
                if (directionLight != null)
                {
                    directionLight.color = startingLightColor;
                    directionLight.intensity = startingLightIntensity;
                }
            }
        }
    }
}
