/*
 * Hides Car at Awake, then every 0.1 s from 1 s on shows it once the key named by CarNo reads 1.
 */
using UnityEngine;

public class SingleCarscript : MonoBehaviour {

	public GameObject Car;
	public string CarNo;
	public bool chek1 = true;
	
	void Awake ()
	{
		Car.SetActive (false);
	}
	void Start ()
	{
		InvokeRepeating ("ChekCol", 1f, 0.1f);
	}	

	 void ChekCol ()
	{
		if (PlayerPrefs.GetInt (CarNo) == 1 && chek1) {
			Car.SetActive (true);
			chek1 = false;
		}
	}




}
