/*
 * A Unity component whose public Main method has an empty body.
 */
using UnityEngine;

public class FontExport : MonoBehaviour {

	public void Main () {
		
	

	}
}
