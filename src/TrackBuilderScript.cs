using UnityEngine;
using System.Collections;

[System.Serializable]
[ExecuteInEditMode]
public class TrackBuilderScript : MonoBehaviour {

	public trackType forwards;
	public trackType backwards;
	public nextRails Adir;
	public nextRails Bdir;
	public Transform[] tracks;
	public IEnumerator Start () {
		yield return new WaitForSeconds(0.2f);
		if (!Application.isPlaying) {
			print ("EditMode");
		}else{
			print ("RunTime");
		}
	}
	
	public void Update () {
		if (forwards != 0) {BuildNext(forwards);}
		if (backwards != 0) {BuildLast(backwards);}
	}

	public void BuildNext(object trackType) {
		print("BuildNext");
		print(trackType);
		// tracks must follow trackType order; entry 0 (choose) is never built from Update.
		Transform NewT = (Transform)Instantiate(tracks[((int)forwards)], transform.position, transform.rotation);
		forwards = global::trackType.choose;
		Snap(NewT, "Bdir", "Adir");
	}	
	public void BuildLast(object trackType) {
		print("BuildLast");
		print(trackType);
		Transform NewT = (Transform)Instantiate(tracks[((int)backwards)], transform.position, transform.rotation);
		backwards = global::trackType.choose;
		Snap(NewT, "Adir", "Bdir");
	}

	// Puts the new piece's end newEnd on this piece's end thisEnd: forwards its Bdir on this Adir,
	// backwards its Adir on this Bdir.
	void Snap(Transform NewT, string newEnd, string thisEnd) {
		Transform oldAdir = NewT.transform.Find(newEnd);
		oldAdir.parent = null;
		// Hanging the piece under that end means placing the end drags the piece along.
		NewT.transform.parent = oldAdir;
		oldAdir.position = transform.Find(thisEnd).transform.position;
		oldAdir.rotation = transform.Find(thisEnd).transform.rotation;
		NewT.parent = null;
		oldAdir.parent = NewT;
		oldAdir = null;
		NewT = null;
		// Stops Update after one piece.
		enabled = false;
	}
}
