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
		if (forwards != trackType.choose) {BuildNext(forwards);}
		if (backwards != trackType.choose) {BuildLast(backwards);}
	}

	public void BuildNext(object trackType) {
		print("BuildNext");
		print(trackType);
		// tracks must follow trackType order; entry 0 (choose) is never built from Update.
		Transform newTrack = (Transform)Instantiate(tracks[((int)forwards)], transform.position, transform.rotation);
		forwards = global::trackType.choose;
		Snap(newTrack, "Bdir", "Adir");
	}	
	public void BuildLast(object trackType) {
		print("BuildLast");
		print(trackType);
		Transform newTrack = (Transform)Instantiate(tracks[((int)backwards)], transform.position, transform.rotation);
		backwards = global::trackType.choose;
		Snap(newTrack, "Adir", "Bdir");
	}

	// Puts the new piece's end newEnd on this piece's end thisEnd: forwards its Bdir on this Adir,
	// backwards its Adir on this Bdir.
	void Snap(Transform newTrack, string newEnd, string thisEnd) {
		Transform newEndPoint = newTrack.transform.Find(newEnd);
		newEndPoint.parent = null;
		// Hanging the piece under that end means placing the end drags the piece along.
		newTrack.transform.parent = newEndPoint;
		newEndPoint.position = transform.Find(thisEnd).transform.position;
		newEndPoint.rotation = transform.Find(thisEnd).transform.rotation;
		newTrack.parent = null;
		newEndPoint.parent = newTrack;
		// Stops Update after one piece.
		enabled = false;
	}
}
