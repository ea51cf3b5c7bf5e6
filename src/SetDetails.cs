/*
 * When the game's detail setting is at or below myDetail, destroys the object if deleteObject is
 * set; deleteThis removes this component either way. The check runs half a second after start and
 * on each SetDetail call.
 */
using UnityEngine;
using System.Collections;

public class SetDetails : MonoBehaviour 
{
	//Delte the GO
	public bool deleteThis;
	public bool deleteObject = true;
	public int myDetail = 3;
	
	IEnumerator Start () {
		yield return new WaitForSeconds(0.5f);
		int detail = GameMain.detailSetting;
		//Check my detail
		if (detail <= myDetail) {
			if (deleteObject) Destroy(gameObject);
			if (deleteThis) Destroy(this);
		}
		
		if (deleteThis) Destroy(this);
		
		
	}
	
	public void SetDetail (int detail) {
		//Check my detail
		if (detail <= myDetail) {
			if (deleteObject) Destroy(gameObject);
			if (deleteThis) Destroy(this);
		}
	
		if (deleteThis) Destroy(this);
	}
}
