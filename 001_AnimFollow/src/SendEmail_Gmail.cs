using UnityEngine;

/// <summary>
/// Tester report e-mail on the GameController (EndLevelController.SendTesterEmail). No mail
/// server can be reached from here, so the message is not sent: the failure is logged with the
/// subject and the level goes on.
/// </summary>
public class SendEmail_Gmail : MonoBehaviour
{
	public string recipientAddress;

	public void SendEmail(string _subject, string _body)
	{
		Debug.Log("Tester e-mail to " + recipientAddress + " not sent (no mail server reachable): " + _subject);
	}
}
