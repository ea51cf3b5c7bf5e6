/*
 * Editor tool that runs once each time done is cleared. It swaps every object tagged PickUpCrate
 * that has no ParticleSystem for a new crate instance with the same pose and parent, and counts
 * replaced objects in count and untouched ones in skipped.
 */
using UnityEngine;

	[System.Serializable]
	[ExecuteInEditMode]
	public class ReplaceStuff : MonoBehaviour {
	
	public Transform crate;
	public int count = 0;
	public int skipped = 0;
	public bool replaceInEditor = false;
	public bool done = true;





	virtual public void Update (){
		if(!done){
			done = true;
			RespawnCrates();
		}
	}
	
	virtual public void RespawnCrates (){
		GameObject[] cratez = GameObject.FindGameObjectsWithTag("PickUpCrate");
		for(var i=0;i<cratez.Length;i++)
			if(cratez[i].GetComponent<ParticleSystem>()) skipped++;
			else{
				Transform newCrate = (Transform)Instantiate(crate, cratez[i].transform.position, cratez[i].transform.rotation);
				newCrate.parent = cratez[i].transform.parent;
				// Destroy cannot be used outside play mode, so the editor path uses
				// DestroyImmediate.
				if (Application.isPlaying) Destroy(cratez[i].gameObject);
				else DestroyImmediate(cratez[i].gameObject);
				count++;
			}
				
	} virtual public void Main(){}
}
