/*
 * Tells this object and its children to start traps when the mine cart enters the trigger and to
 * stop them when it leaves.
 */
using UnityEngine;

[System.Serializable]
public class TrapsTrigger : MonoBehaviour {
	public TrapsTrigger(){} virtual public void OnTriggerEnter(Collider hit ){
	if(hit.tag == "MineCart")
		BroadcastMessage("TrapStart");
	} virtual public void OnTriggerExit(Collider hit ){
	if(hit.tag == "MineCart")
		BroadcastMessage("TrapStop");
	}
	virtual public void Main(){}
}
