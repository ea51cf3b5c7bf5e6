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
		Transform oldAdir = NewT.transform.Find("Bdir");
		oldAdir.parent = null;
		// Hanging the piece under its Bdir means placing Bdir on this Adir drags the piece along.
		NewT.transform.parent = oldAdir;
		oldAdir.position = transform.Find("Adir").transform.position;
		oldAdir.rotation = transform.Find("Adir").transform.rotation;
		NewT.parent = null;
		oldAdir.parent = NewT;
		oldAdir = null;
		NewT = null;
		// Stops Update after one piece.
		enabled = false;
	}	
	public void BuildLast(object trackType) {
		print("BuildLast");
		print(trackType);
		Transform NewT = (Transform)Instantiate(tracks[((int)backwards)], transform.position, transform.rotation);
		backwards = global::trackType.choose;
		// The mirror of BuildNext: the new piece hangs under its Adir, placed on this Bdir.
		Transform oldBdir = NewT.transform.Find("Adir");
		oldBdir.parent = null;
		NewT.transform.parent = oldBdir;
		oldBdir.position = transform.Find("Bdir").transform.position;
		oldBdir.rotation = transform.Find("Bdir").transform.rotation;
		NewT.parent = null;
		oldBdir.parent = NewT;
		enabled = false;
	}
}
