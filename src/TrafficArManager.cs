/*
 * Hides three cars at Awake and shows each one once its key, TraffiCar1 to TraffiCar3, reads 1,
 * polling every 0.1 s after a 1 s delay. Start zeroes those keys first, so values left from an
 * earlier run don't show the cars at once.
 */
using UnityEngine;

public class TrafficArManager : MonoBehaviour {

	public GameObject Car1;
	public GameObject Car2;
	public GameObject Car3;
	int x;
	private bool chek1, chek2, chek3;

	void Awake ()
	{
        chek1 = true;
        chek2 = true;
        chek3 = true;
        Car1.SetActive (false);
		Car2.SetActive (false);
		Car3.SetActive (false);
	}
	void Start ()
	{
        PlayerPrefs.SetInt("TraffiCar1", 0);
        PlayerPrefs.SetInt("TraffiCar2", 0);
        PlayerPrefs.SetInt("TraffiCar3", 0);
        InvokeRepeating ("ChekCol", 1f, 0.1f);
	}	
	
	 void ChekCol ()
	{
		if (PlayerPrefs.GetInt("TraffiCar1") == 1 && chek1) {
			Car1.SetActive (true);

			chek1 = false;
		}
		if (PlayerPrefs.GetInt("TraffiCar2") == 1  && chek2) {
			Car2.SetActive (true);

			chek2 = false;
		}
		if (PlayerPrefs.GetInt("TraffiCar3") == 1  && chek3) {
			Car3.SetActive (true);

			chek3 = false;
		}
	}
}
