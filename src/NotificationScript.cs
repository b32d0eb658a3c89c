/*
 * Replaces one scheduled repeating local notification on start, and cancelling ID 1 first keeps
 * restarts from stacking copies.
 */
using UnityEngine;
using System;

public class NotificationScript : MonoBehaviour {

		const int ID = 1;
	public string[] Notifications;
		
		void Start () {   
			  LocalNotification.CancelNotification(ID);

			// Integer Random.Range excludes its upper bound, so any message can be chosen.
			LocalNotification.SendRepeatingNotification(ID, 3600, 24*3600, Application.productName, Notifications[UnityEngine.Random.Range(0, Notifications.Length)], new Color32(0xff, 0x44, 0x44, 255), true, true, true, string.Empty);
 
		}
	
	 void RegisterForNotif(){
		  }
	
	  void ScheduleNotification(){
	    }

	
	   void OnApplicationPause (bool isPause) {
			if(isPause){
			  }
	   }
	   
}
