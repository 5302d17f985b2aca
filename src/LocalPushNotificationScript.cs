/*
 * Schedules one local reminder carrying AppName and a message picked at random from Msg, and
 * clears pending notifications on request; SharedInstance finds the component in the scene once
 * and can also be assigned directly.
 */
using UnityEngine;
using System;

public class LocalPushNotificationScript : MonoBehaviour
{

		static LocalPushNotificationScript _instance;

		public static LocalPushNotificationScript SharedInstance {
				get {

						if (_instance == null)
								_instance = FindObjectOfType (typeof(LocalPushNotificationScript)) as LocalPushNotificationScript;

						return _instance;

				}
				set {
						_instance = value;
				}
		}

		public string AppName = "Ludo Classic Master";
		public string[] Msg = new string[]{
				"Family that plays together, Stays together!!",
				"Hey!long time no see",
				"Ludo family is missing you.",
				"Ludo Khelo!! Majja ni Life"

		};

		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		public void CallForNotification ()
		{
				LocalNotification.ClearNotifications();
				// With int bounds Random.Range excludes the maximum, so for the four default
				// messages msg_index runs from 0 to 3; Msg needs at least one entry or the index
				// fails.
				int msg_index=UnityEngine.Random.Range(0, Msg.Length);
				LocalNotification.SendNotification(1, 86400000, AppName, Msg[msg_index], new Color32(0xff,0x44, 0x44, 255), true, true, true, "");


		}
	public void ClearAllNotification()
	{
		LocalNotification.ClearNotifications();
	}
	
}
