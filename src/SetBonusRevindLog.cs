/*
 * When enabled, chooses which ad-offer button the failure panel shows: rewind after a crash
 * (GameOver) or time bonus after a timeout (GameOverCondition). A Language of 0 selects RewindBtn
 * and TimeBouns; any other value selects the Chinese-named objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetBonusRevindLog : MonoBehaviour {
	
	public GameObject RewindBtn;
	public GameObject TimeBouns;

	public GameObject RewindChinese;
	public GameObject TimeBonusChinese;

    void OnEnable ()
	{
		
		// GameOver is tested first, so when both flags are 1 the rewind offer is chosen.
		if (PlayerPrefs.GetInt ("GameOver") == 1) {

			if (PlayerPrefs.GetInt ("Language") == 0) {
				// MasterClass resets AdsCount on enable and raises it per timeout, so the offer
				// shows only while it is 0 or 1.
				if (PlayerPrefs.GetInt ("AdsCount") <= 1) {
					RewindBtn.SetActive (true);
					TimeBouns.SetActive (false);

				} else {
					RewindBtn.SetActive (false);
					TimeBouns.SetActive (false);

				}

				RewindChinese.SetActive (false);
				TimeBonusChinese.SetActive (false);
			} else {
				if (PlayerPrefs.GetInt ("AdsCount") <= 1) {
					RewindChinese.SetActive (true);
					TimeBonusChinese.SetActive (false);
				} else {
					RewindChinese.SetActive (false);
					TimeBonusChinese.SetActive (false);
				}
				RewindBtn.SetActive (false);
				TimeBouns.SetActive (false);
			}
		} else if (PlayerPrefs.GetInt ("GameOverCondition") == 1) {
			if (PlayerPrefs.GetInt ("Language") == 0) {
				if (PlayerPrefs.GetInt ("AdsCount") <= 1) {
					RewindBtn.SetActive (false);
					TimeBouns.SetActive (true);

				} else {
					RewindBtn.SetActive (false);
					TimeBouns.SetActive (false);
				}

				RewindChinese.SetActive (false);
				TimeBonusChinese.SetActive (false);
			} else {
				if (PlayerPrefs.GetInt ("AdsCount") <= 1) {
					RewindChinese.SetActive (false);
					TimeBonusChinese.SetActive (true);
				} else {
					RewindChinese.SetActive (false);
					TimeBonusChinese.SetActive (true);
				}
				RewindBtn.SetActive (false);
				TimeBouns.SetActive (false);
			}
		
		}
		
	}
}
