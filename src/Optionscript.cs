/*
 * Resets an options panel each time it is enabled. Every on and off indicator for steering,
 * accelerometer, button steering, vibration and sound is hidden, and only the back button is
 * shown.
 */
using UnityEngine;

public class Optionscript : MonoBehaviour {
	
	public GameObject SteeringOFF;
	public GameObject ButtonSteerOFF;
	public GameObject AcceleroOFF;
	public GameObject AcceleroONN;
	public GameObject ButtonSteerONN;
	public GameObject SteeringONN;
	public GameObject ToggleViberONN;
	public GameObject ToggleViberOFF;
	public GameObject ToggleSoundONN;
	public GameObject ToggleSoundOFF;
    public GameObject BtnBack;

	/// <summary>
	/// Runs on every enable, not only the first, so indicators shown earlier are hidden again when
	/// the panel reopens.
	/// </summary>
	void OnEnable () {
		
		SteeringOFF.SetActive(false);
		SteeringONN.SetActive(false);

		AcceleroOFF.SetActive(false);
		AcceleroONN.SetActive(false);

		ButtonSteerONN.SetActive(false);
		ButtonSteerOFF.SetActive(false);

		ToggleSoundOFF.SetActive(false);
		ToggleSoundONN.SetActive(false);
		ToggleViberOFF.SetActive(false);
		ToggleViberONN.SetActive(false);
        BtnBack.SetActive(true);
		


	}
	

	private void SetButton(string Data)
	{
		if (Data == "Steering")
		{
			
			
		}
		else if (Data == "Accelero")
		{
			
		
		}
	
		else if (Data == "ToggleVib")
		{
		
			
		}
		else if (Data == "ToggleSound")
		{
			
			
		}
	
	}
}
