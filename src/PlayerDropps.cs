/*
 * On a trigger with an object tagged Hitcar, sets GameOver to 1 and ignores further hits for 4
 * seconds.
 */
using UnityEngine;

public class PlayerDropps : MonoBehaviour {

	bool chk;
	void Start () {
		chk = true;
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag.Equals("Hitcar") && chk) {
			PlayerPrefs.SetInt ("GameOver", 1);
			Invoke ("SetStart", 4f);
			chk = false;
		}
		
	}

	void SetStart(){
		Start ();
	}
}
