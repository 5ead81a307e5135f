using UnityEngine;

/// <summary>
/// Remembers where each barrel stands at Start. RewindGame puts each back there after a rewind.
/// </summary>
public class BarrelsCounter : MonoBehaviour {

	public GameObject[] Barrels;
	Vector3[] StartPos;
	Vector3[] StartRot;

	void Start () {
		StartPos = new Vector3[Barrels.Length];
		StartRot = new Vector3[Barrels.Length];
		for (int i = 0; i < Barrels.Length; i++) {
			StartPos[i] = Barrels[i].transform.position;
			StartRot[i] = Barrels[i].transform.eulerAngles;
		}
	}

	public void RewindGame () {
		for (int i = 0; i < Barrels.Length; i++) {
			Barrels[i].transform.position = StartPos[i];
			Barrels[i].transform.eulerAngles = StartRot[i];
		}
	}
}
