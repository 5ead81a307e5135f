/*
 * Schedules repeating reminder notification 1 when the app pauses or Escape is held, and cancels
 * it when this object starts.
 */
using UnityEngine;

public class AndLocalNotification :MonoBehaviour {
	
float sleepUntil;
/// <summary>
/// 172800 is 2 × 86400 seconds, two days, used as both first delay and repeat interval.
/// </summary>
int TwodayTime = 172800;
	
	void Start(){
LocalNotification.CancelNotification (1);
	}
	
	void Update(){

// GetKey stays true while held, so scheduling repeats every frame.
if(Input.GetKey(KeyCode.Escape)){
			LocalNotification.SendRepeatingNotification (1, TwodayTime,TwodayTime, "4x4 off-road driving Adventure", "Have You Checked Out The New Levels",new Color32(0xff, 0x44, 0x44, 255), true, true, true, string.Empty);
			sleepUntil = Time.time + 99999;
		}
	}
	
		void OnApplicationPause(){
		LocalNotification.SendRepeatingNotification (1, TwodayTime,TwodayTime, "4x4 off-road driving Adventure", "Have You Checked Out The New Levels",new Color32(0xff, 0x44, 0x44, 255), true, true, true, string.Empty);
		sleepUntil = Time.time + 99999;
	}
}
