/*
 * Mirrors the static Controller.accEnabled into a public field every frame.
 */
using UnityEngine;

public class Monitor : MonoBehaviour {
	public bool accEnabled;

	void Start () {

	}

	void Update () {
		accEnabled = Controller.accEnabled;
	}
}
