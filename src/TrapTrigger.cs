/*
 * Spawns a trap when the mine cart enters this trigger, or, as an end trigger, destroys the object
 * named by endObject. After each spawn the collider stays off for resetTime seconds and then
 * re-arms only while count is positive. Once the player dies, Update removes the live trap three
 * seconds later.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

[System.Serializable]
public class TrapTrigger : MonoBehaviour
{
	public Transform spawnTrap;
	public Vector3 position;
	public Vector3 rotation;
 
	public float resetTime=5;
	/// <summary>
	/// Re-arms left after the first spawn: count 2 allows three spawns in total, and the default -1
	/// allows one.
	/// </summary>
	public int count=-1;
	
	public bool endTrigger;
 
	private Transform instance;
	
	public string endObject;

	public virtual void Start()
	{
		if(position==Vector3.zero)
			position=transform.position;
			
		enabled = false;
	}
	
	public virtual void Update()
	{
		if(GameMain.playerDead)
		{
			if(instance)
			StartCoroutine(EndInstance(instance.gameObject));
			enabled=false;
		}
	}

	public virtual void OnTriggerEnter(Collider hit)
	{
		if(hit.tag == "MineCart")
		{
		enabled = true;
		
			if(endTrigger)
			Destroy(GameObject.Find(endObject).gameObject);
		
			else
			{
				if(instance)
				Destroy(instance.gameObject);
				
				transform.collider.enabled = false;
				
				instance = (Transform)Instantiate(spawnTrap, position, Quaternion.Euler(rotation));
				
				StartCoroutine(Reset());
			}
		}
	}

	public virtual IEnumerator Reset()
	{
		yield return new WaitForSeconds(resetTime);
		
		if(count > 0)
		{
 			transform.collider.enabled = true;
			count--;
		}
		else
			transform.collider.enabled = false;
	}
	
	public virtual IEnumerator EndInstance(GameObject inst)
	{
		yield return new WaitForSeconds(3);
		Destroy(inst);
	}
}
