using UnityEngine;
using System.Collections;

/// <summary>
/// Help for an objective's interaction object: helpWaitTime seconds after the objective starts,
/// helpObject (e.g. a marker over the object to use) is shown.
/// </summary>
public class StartTimerForInteractionObject : MonoBehaviour
{
	public float helpWaitTime = 30f;
	public GameObject helpObject;

	public void StartTimerForHelp()
	{
		if (helpObject)
		{
			helpObject.SetActive(false);
		}
		StartCoroutine(WaitAndShowHelp());
	}

	IEnumerator WaitAndShowHelp()
	{
		yield return new WaitForSeconds(helpWaitTime);
		if (helpObject)
		{
			helpObject.SetActive(true);
		}
	}
}
