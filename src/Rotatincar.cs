using UnityEngine;

public class Rotatincar : MonoBehaviour
{

	void Start ()
	{
        Time.timeScale = 1;

    }
	
	// Update is called once per frame
	void Update ()
	{
		// Spins 20 degrees per second and stops while timeScale is zero.
		gameObject.transform.Rotate (transform.up, Time.deltaTime * 20);
	}
}
