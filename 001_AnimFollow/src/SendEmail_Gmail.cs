using System;
using System.Net.Mail;
using UnityEngine;

/// <summary>
/// Tester report e-mail on the GameController (EndLevelController.SendTesterEmail), sent from and
/// to recipientAddress through the mail server at mailHost:mailPort. A failed send is logged with
/// the subject and the level goes on.
/// </summary>
public class SendEmail_Gmail : MonoBehaviour
{
	public string recipientAddress;
	public string mailHost;
	public int mailPort;

	public void SendEmail(string _subject, string _body)
	{
		try
		{
			using (SmtpClient smtpServer = new SmtpClient(mailHost, mailPort))
			{
				smtpServer.Send(recipientAddress, recipientAddress, _subject, _body);
			}
		}
		catch (Exception e)
		{
			Debug.Log("Tester e-mail to " + recipientAddress + " not sent (" + e.Message + "): " + _subject);
		}
	}
}
