using UnityEngine;

/// <summary>
/// Counts the level's time down while time runs. At zero it sets GameOverCondition once, AdTime
/// grants the extra seconds after a rewarded ad, and Stars follows the share of time left.
/// </summary>
public class CounterTime : MonoBehaviour {

	public float LevelTime = 60;
	public float ExtraTime = 30;
	float TimeLeft;
	bool chk;

	void Start () {
		TimeLeft = LevelTime;
		chk = true;
	}

	void Update () {
		// A cleared level keeps the time, and so the stars, that it was cleared with. After a
		// time-out the count waits at zero for AdTime.
		if (PlayerPrefs.GetInt ("GameComplete") == 1 || !chk) {
			return;
		}
		TimeLeft -= Time.deltaTime;
		if (TimeLeft > LevelTime * 2 / 3) {
			PlayerPrefs.SetInt ("Stars", 3);
		} else if (TimeLeft > LevelTime / 3) {
			PlayerPrefs.SetInt ("Stars", 2);
		} else {
			PlayerPrefs.SetInt ("Stars", 1);
		}
		if (TimeLeft <= 0) {
			TimeLeft = 0;
			PlayerPrefs.SetInt ("GameOverCondition", 1);
			chk = false;
		}
	}

	public void AdTime () {
		TimeLeft += ExtraTime;
		chk = true;
	}
}
