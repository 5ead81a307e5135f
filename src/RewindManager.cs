using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records where the Rewind transforms stand each frame while time runs. While RewindStarted is
/// true it takes the newest frame off each Update and puts them back there.
/// </summary>
public class RewindManager : MonoBehaviour {

	public static bool RewindStarted;
	static bool Recording;
	public Transform[] Rewind;
	List<Vector3[]> Frames = new List<Vector3[]> ();

	// A new or restarted level starts recording, with nothing stored.
	void Start () {
		RewindStarted = false;
		Recording = true;
		Frames.Clear ();
	}

	public static void StartRewind () {
		RewindStarted = true;
		Recording = false;
	}

	public static void StopRewind () {
		RewindStarted = false;
	}

	public static void StartRecord () {
		Recording = true;
	}

	void Update () {
		if (RewindStarted) {
			if (Frames.Count > 0) {
				Vector3[] frame = Frames [Frames.Count - 1];
				Frames.RemoveAt (Frames.Count - 1);
				for (int i = 0; i < Rewind.Length; i++) {
					Rewind [i].position = frame [2 * i];
					Rewind [i].eulerAngles = frame [2 * i + 1];
				}
			}
		} else if (Recording && Time.deltaTime > 0) {
			Vector3[] frame = new Vector3[2 * Rewind.Length];
			for (int i = 0; i < Rewind.Length; i++) {
				frame [2 * i] = Rewind [i].position;
				frame [2 * i + 1] = Rewind [i].eulerAngles;
			}
			Frames.Add (frame);
		}
	}
}
