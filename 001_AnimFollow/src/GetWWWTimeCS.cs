using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Internet time service on the UsefullScripts object. A request reads the time page at
/// internetTimeUrl; the requester then gets SetActualInternetTime(DateTime) and every other
/// registered object RefreshActualInternetTime(DateTime). internetTimeRetrieved tells them
/// whether the time is real; the requesters clear the two request flags themselves.
/// </summary>
public class GetWWWTimeCS : MonoBehaviour
{
	// Page whose text is the current UTC time.
	public string internetTimeUrl;
	// A device clock further than this from the internet time counts as cheating.
	public float maxClockDifferenceSeconds = 300f;

	[HideInInspector]public bool internetTimeRequested;
	[HideInInspector]public bool internetTimeRetrieved;
	[HideInInspector]public bool lastRetrievedAcces;
	[HideInInspector]public bool timeCheatingDetected;
	[HideInInspector]public bool timeIsValidated;
	[HideInInspector]public string noInterntConnection;

	public string noInterntConnection_ITA;
	public string noInterntConnection_ENG;

	private List<GameObject> registeredObjects = new List<GameObject>();
	private DateTime lastDeviceTime = DateTime.MinValue;
	private DateTime lastInternetTime;
	// Unlike the device clock, a change of the device's date does not move it.
	private System.Diagnostics.Stopwatch sinceInternetTime = new System.Diagnostics.Stopwatch();
	private bool checkDone;

	void Awake()
	{
		if (Application.systemLanguage.ToString() == "Italian")
		{
			noInterntConnection = noInterntConnection_ITA;
		}
		else
		{
			noInterntConnection = noInterntConnection_ENG;
		}
	}

	void Start()
	{
		CheckInternetTimeNow();
	}

	public void RegisterForRetrieveInternetTime(GameObject _object)
	{
		if (!registeredObjects.Contains(_object))
		{
			registeredObjects.Add(_object);
		}
	}

	public void GetInternetTimeForMobile(GameObject _requester)
	{
		internetTimeRequested = true;
		// Once a check is done, the requester is answered at once (the last internet time plus the
		// time since it was read, or without a connection its device-clock branch), so its timers
		// never count against a reply still on its way; a new check runs for the others.
		if (checkDone)
		{
			internetTimeRetrieved = lastRetrievedAcces;
			_requester.SendMessage("SetActualInternetTime", lastRetrievedAcces ? lastInternetTime + sinceInternetTime.Elapsed : new DateTime());
			CheckInternetTimeNow();
			return;
		}
		StartCoroutine(RetrieveInternetTime(_requester));
	}

	/// <summary>
	/// A request with no requester: only the registered objects hear of it.
	/// </summary>
	public void CheckInternetTimeNow()
	{
		StartCoroutine(RetrieveInternetTime(null));
	}

	public bool CheckIfInternetConnectionIsAvailable()
	{
		return lastRetrievedAcces;
	}

	public bool IsTimeCheatDetected()
	{
		return timeCheatingDetected;
	}

	IEnumerator RetrieveInternetTime(GameObject _requester)
	{
		WWW www = new WWW(internetTimeUrl);
		yield return www;

		DateTime internetTime = new DateTime();
		DateTime deviceTime = DateTime.UtcNow;
		if (string.IsNullOrEmpty(www.error)
			&& DateTime.TryParse(www.text.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out internetTime))
		{
			internetTimeRetrieved = true;
			lastRetrievedAcces = true;
			timeCheatingDetected = Math.Abs((deviceTime - internetTime).TotalSeconds) > maxClockDifferenceSeconds;
			timeIsValidated = !timeCheatingDetected;
			lastInternetTime = internetTime;
			sinceInternetTime.Restart();
		}
		else
		{
			// Without internet only a device clock turned back since the last check shows cheating.
			internetTime = new DateTime();
			internetTimeRetrieved = false;
			lastRetrievedAcces = false;
			timeCheatingDetected = deviceTime.AddSeconds(maxClockDifferenceSeconds) < lastDeviceTime;
			timeIsValidated = false;
		}
		if (deviceTime > lastDeviceTime)
		{
			lastDeviceTime = deviceTime;
		}
		checkDone = true;

		// The others go first: the requester clears internetTimeRetrieved when it answers.
		for (int i = 0; i < registeredObjects.Count; i++)
		{
			if (registeredObjects[i] && registeredObjects[i] != _requester)
			{
				registeredObjects[i].SendMessage("RefreshActualInternetTime", internetTime, SendMessageOptions.DontRequireReceiver);
			}
		}
		if (_requester)
		{
			_requester.SendMessage("SetActualInternetTime", internetTime);
		}
	}
}
