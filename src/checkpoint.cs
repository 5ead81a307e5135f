/*
 * Records this body's progress and damage as PlayerPrefs flags that other scripts poll. Entering
 * triggers tagged TraffiCar1 to TraffiCar5 sets the matching key to 1 once each, and resting
 * inside a Check trigger sets GameComplete. Hits from Traffic hide Bar entries one by one until
 * GameOver is set, and a rewind restores them.
 */
using UnityEngine;

public class checkpoint : MonoBehaviour
{
	
	bool chekcar1 ;
	bool chekcar2 ;
	bool chekcar3 ;
	bool chekcar4 ;
    bool chekcar5 ;
    bool canHit ;
    public GameObject[] Bar;
    /// <summary>
    /// Index of the next Bar entry to hide. It stays within 0 to 2.
    /// </summary>
    int barIndex;

    void Awake ()
	{
        barIndex = 0;
		chekcar1 = true;
		chekcar2 = true;
		chekcar3 = true;
		chekcar4 = true;
        chekcar5 = true;
        canHit = true;

        // Zeroed here so flags from an earlier run can't reveal traffic cars before their triggers
        // are entered.
        PlayerPrefs.SetInt("TraffiCar1",0);
		PlayerPrefs.SetInt("TraffiCar2",0);
		PlayerPrefs.SetInt("TraffiCar3",0);
		PlayerPrefs.SetInt("TraffiCar4",0);
		PlayerPrefs.SetInt("TraffiCar5",0);

	}
	


	/// <summary>
	/// OnTriggerStay runs each physics step while inside the trigger, so completion is detected as
	/// soon as the body settles, not only on entry.
	/// </summary>
	void OnTriggerStay (Collider other)
	{
		if (other.gameObject.tag.Equals("Check")) {
			CheckComplete ();	
		}
	}
	void OnCollisionEnter (Collision Col)
	{
		if (Col.gameObject.CompareTag ("Traffic")) {


			// A hit above 1 unit of relative speed hides Bar[barIndex]. The third hit hides Bar[2]
			// and sets GameOver, so Bar needs three entries. Further hits wait 1.5 s for canHit.
			if (Col.relativeVelocity.magnitude > 1 && canHit) {
                Bar[barIndex].SetActive(false);
                if (barIndex <2) {
                    barIndex++;
                } else
                {
                    PlayerPrefs.SetInt("GameOver", 1);
                }

                canHit = false;
                // Invoke counts scaled time, so the cooldown doesn't advance while timeScale is 0.
                Invoke ("AllowHit", 1.5f); 
			}
		}

	}

    void Update()
    {
        // Every frame of a rewind restores barriers and steps barIndex back, from 2 to 1 to 0,
        // the last step restoring Bar[1] and Bar[0].
        if (RewindManager.RewindStarted == true)
        {
            if (barIndex == 2)
            {
                Bar[2].SetActive(true);
                barIndex = 1;
            }
            else if (barIndex == 1)
            {
                Bar[1].SetActive(true);
                Bar[0].SetActive(true);
                barIndex = 0;
            }
    }
        
    }





    void AllowHit ()
	{
		canHit = true;
	}





	/// <summary>
	/// Each chekcar flag lets its key be set only once per scene load; Awake re-arms all five.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		
		if (other.gameObject.tag.Equals("TraffiCar1") && chekcar1) {
			PlayerPrefs.SetInt("TraffiCar1",1);
			chekcar1= false;
		}
		if (other.gameObject.tag.Equals("TraffiCar2") && chekcar2) {
			PlayerPrefs.SetInt("TraffiCar2",1);
			chekcar2= false;
		}
		if (other.gameObject.tag.Equals("TraffiCar3") && chekcar3) {
			PlayerPrefs.SetInt("TraffiCar3",1);
			chekcar3= false;
		}
		if (other.gameObject.tag.Equals("TraffiCar4") && chekcar4) {
			PlayerPrefs.SetInt("TraffiCar4",1);
			chekcar4= false;
		}
        if (other.gameObject.tag.Equals("TraffiCar5") && chekcar5)
        {
            PlayerPrefs.SetInt("TraffiCar5", 1);
            chekcar5 = false;
        }
        
	}

	void CheckComplete ()
	{
		// Both speeds must be under 0.2. A velocity of 0.15 with an angular speed of 0.1 completes
		// the level; a velocity of 0.3 does not.
		if (gameObject.GetComponent<Rigidbody> ().velocity.magnitude < 0.2f) {
			if (gameObject.GetComponent<Rigidbody> ().angularVelocity.magnitude < 0.2f) {
				PlayerPrefs.SetInt ("GameComplete", 1);
			}
		}
	
	}

}
