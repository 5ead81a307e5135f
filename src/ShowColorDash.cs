/*
 * On each enable, sets this object's MeshRenderer material to Mcolor[CheckColor] for stored values
 * 0 to 3; any other value leaves the material unchanged. Assigning .material gives this renderer
 * its own material instance.
 */
using UnityEngine;   
    
public class ShowColorDash : MonoBehaviour {
	
	public Material[] Mcolor=new Material[4];

	void OnEnable (){
		
		if (PlayerPrefs.GetInt("CheckColor")==0){
			ChangeMaterial0 ();
		}else if (PlayerPrefs.GetInt("CheckColor")==1){
			ChangeMaterial1 ();
			
		}else if (PlayerPrefs.GetInt("CheckColor")==2){
			ChangeMaterial2 ();
		}else if (PlayerPrefs.GetInt("CheckColor")==3){
			ChangeMaterial3 ();
		} 
	}
	
	
	private void ChangeMaterial1()
	{

		gameObject.GetComponent<MeshRenderer>().material=Mcolor[1];
		
	}
	
	private void ChangeMaterial2()
	{
		gameObject.GetComponent<MeshRenderer>().material=Mcolor[2];
		
	}
	
	private void ChangeMaterial3()
	{
		gameObject.GetComponent<MeshRenderer>().material=Mcolor[3];
		
	}
	
	private void ChangeMaterial0()
	{
		
		gameObject.GetComponent<MeshRenderer>().material=Mcolor[0];
	}
}
