/*
 * Each frame, when the saved integer "UnityAd" is 1, asks ConsoliAds to show the ad whose index
 * equals the loaded scene's index (0 to 8), then resets the flag so only one ad is shown per
 * request.
 */
using UnityEngine; 
public class AdCallScript : MonoBehaviour 
{
	// Use this for initialization 
	void Start () 
	{
		Handheld.StopActivityIndicator();
	}
	// Update is called once per frame
	void Update () {
		// The flag works as a one-shot request that this script consumes below.
		if(PlayerPrefs.GetInt("UnityAd")==1)
		{
			if(Application.loadedLevel ==0)
			{	
				ConsoliAds.Instance.ShowAd(0);
			}
			else if (Application.loadedLevel ==1)
			{
				ConsoliAds.Instance.ShowAd(1);
			}
			else if (Application.loadedLevel ==2)
			{
				ConsoliAds.Instance.ShowAd(2);
			}
			else if (Application.loadedLevel ==3)
			{
				ConsoliAds.Instance.ShowAd(3);
			}
			else if (Application.loadedLevel ==4)
			{
				ConsoliAds.Instance.ShowAd(4);
			}
			else if (Application.loadedLevel ==5)
			{
				ConsoliAds.Instance.ShowAd(5);
			}
			else if (Application.loadedLevel ==6)
			{
				ConsoliAds.Instance.ShowAd(6);
			}
			else if (Application.loadedLevel ==7)
			{
				ConsoliAds.Instance.ShowAd(7);
			}
			else if (Application.loadedLevel ==8)
			{
				ConsoliAds.Instance.ShowAd(8);
			}
			// This runs for any scene index, so scenes numbered 9 or above clear the flag without
			// showing an ad.
			PlayerPrefs.SetInt("UnityAd",0);  
		}
	}
} 
