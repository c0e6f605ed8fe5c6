using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Passes named notifications between components: an observer registers for a name, and each
/// post calls the observer's method of that name with a Notification. The center lives on the
/// persistent object "Default Notification Center".
/// </summary>
public class NotificationCenter : MonoBehaviour
{
	private static NotificationCenter defaultCenter;

	private Hashtable notifications = new Hashtable();

	public static NotificationCenter DefaultCenter()
	{
		if (!defaultCenter)
		{
			GameObject notificationObject = GameObject.Find("Default Notification Center");
			if (!notificationObject)
			{
				notificationObject = new GameObject("Default Notification Center");
			}
			defaultCenter = notificationObject.GetComponent<NotificationCenter>();
			if (!defaultCenter)
			{
				defaultCenter = notificationObject.AddComponent<NotificationCenter>();
			}
		}
		return defaultCenter;
	}

	public void AddObserver(Component observer, string name)
	{
		List<Component> observerList = notifications[name] as List<Component>;
		if (observerList == null)
		{
			observerList = new List<Component>();
			notifications[name] = observerList;
		}
		if (!observerList.Contains(observer))
		{
			observerList.Add(observer);
		}
	}

	public void PostNotification(Component aSender, string aName)
	{
		PostNotification(new Notification(aSender, aName));
	}

	public void PostNotification(Component aSender, string aName, object aData)
	{
		PostNotification(new Notification(aSender, aName, aData));
	}

	/// <summary>
	/// Observers destroyed since they registered are dropped from the list.
	/// </summary>
	private void PostNotification(Notification aNotification)
	{
		List<Component> observerList = notifications[aNotification.name] as List<Component>;
		if (observerList == null)
			return;

		List<Component> observersToRemove = new List<Component>();
		foreach (Component observer in observerList.ToArray())
		{
			if (!observer)
			{
				observersToRemove.Add(observer);
			}
			else
			{
				observer.SendMessage(aNotification.name, aNotification, SendMessageOptions.DontRequireReceiver);
			}
		}
		foreach (Component observer in observersToRemove)
		{
			observerList.Remove(observer);
		}
	}
}
