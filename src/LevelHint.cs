/*
 * Shows a localized hint message when collected, under a per-type speed condition, and charges its
 * cost from the level inventory first, then from the player inventory. Start or the first
 * CollectHint translates the message array once in place, and done guards against a second pass.
 * Collecting disables the hint until the mine cart leaves the trigger. count limits how many
 * collections happen before the object is destroyed, and -1 means no limit.
 */
using UnityEngine;
using System.Collections;

	[System.Serializable]
	public class LevelHint : MonoBehaviour {
		
		// TYPE 0 MESSAGE , 1 FAST , 2 SLOW , 3 SETFAST
	
	
	public int type = 0;
	public int detectSpeed = 0;
	public int hintCost = 1;
	public string[] message;
	public string[] fallBack;
	public string[] includeText;
	public float msgDuration = 1.5f;
	public Color textColor;
	public bool textBox = true;
	public int count = -1;
	
	public Transform hintSpawn;
	public Vector3 pos;
	public Vector3 rot;
	
	public Transform guiSpawn;
	
	private bool hintEnabled = true;
	
	private bool done = false;
	
	virtual public IEnumerator Start (){
		yield return new WaitForSeconds(1);
		if(!done) HintLanguage();
	}
	
	virtual public void HintLanguage (){
		GameMain game = (GameMain)GameObject.Find("SYSTEM").GetComponent(typeof(GameMain));
		string hintText = null;
		string insertText = null;
	
		// Each message entry is a key for game.ReadLine; a non-empty result replaces the entry,
		// otherwise fallBack[i] is used. In both cases {} becomes includeText[i] when includeText
		// is not empty, so fallBack and a non-empty includeText need an entry for every index of
		// message.
		for(var i=0;i<message.Length;i++)
		{
			hintText = game.ReadLine(message[i]);
			if(includeText.Length != 0) insertText = includeText[i];
			if(hintText != string.Empty)
			{
				hintText = hintText.Replace("{}", string.Empty + insertText);
				message[i] = hintText;
				
			}
			else
			{
				Debug.Log(message[i] + ": No " + GameMain.gameLanguage + " hint found @ :" + transform.position);
				fallBack[i] = fallBack[i].Replace("{}", string.Empty + insertText);
				message[i] = fallBack[i];
			}
		}
		done = true;

	}
	
	virtual public void CollectHint (){
		
		if(hintEnabled){
			PlayerMain playerM = (PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain));
		if(!done) HintLanguage();
		hintEnabled = false;
			
			// A free hint shows without any inventory check; type 3 shows no message and instead
			// records the current cart speed in detectSpeed.
			if(hintCost == 0){
				if(type == 0){
					SpawnText(message[Random.Range(0, message.Length)]);
				}else if(type == 1){
					if(MineCartEngine.speed > detectSpeed){
						SpawnText(message[Random.Range(0, message.Length)]);
					}
				}else if(type == 2){
					if(MineCartEngine.speed < detectSpeed){
						SpawnText(message[Random.Range(0, message.Length)]);
					}
				}else if(type == 3) detectSpeed = MineCartEngine.speed;
				
				// Example: count 2 drops to 1 here and the exit handler re-enables the hint; the
				// next collection drops it to 0 and destroys the object.
				if(count != -1){
					count--;
					if(count == 0)
						Destroy(gameObject);
				}
			}else if(playerM.currentLevel.inventory.levelhint > 0){
				if(type == 0){
					SpawnText(message[Random.Range(0, message.Length)]);
					playerM.currentLevel.inventory.levelhint -= hintCost;
				}else if(type == 1){
					if(MineCartEngine.speed > detectSpeed){
						SpawnText(message[Random.Range(0, message.Length)]);
						playerM.currentLevel.inventory.levelhint -= hintCost;
					}
				}else if(type == 2){
					if(MineCartEngine.speed < detectSpeed){
						SpawnText(message[Random.Range(0, message.Length)]);
						playerM.currentLevel.inventory.levelhint -= hintCost;
					}
				}
				
				
				if(count != -1){
					count--;
					if(count == 0)
						Destroy(gameObject);
				}
				
			}else if(playerM.currentPlayer.inventory.levelhint > 0){
				if(type == 0){
					SpawnText(message[Random.Range(0, message.Length)]);
					playerM.currentPlayer.inventory.levelhint -= hintCost;
				}else if(type == 1){
					if(MineCartEngine.speed > detectSpeed){
						SpawnText(message[Random.Range(0, message.Length)]);
						playerM.currentPlayer.inventory.levelhint -= hintCost;
					}
				}else if(type == 2){
					if(MineCartEngine.speed < detectSpeed){
						SpawnText(message[Random.Range(0, message.Length)]);
						playerM.currentPlayer.inventory.levelhint -= hintCost;
					}
				}
				
				
				if(count != -1){
					count--;
					if(count == 0){
						Destroy(gameObject);
						return;
					}
				}
				
			}
			if(hintSpawn) 
				Instantiate(hintSpawn, pos, Quaternion.Euler(rot));
			if(guiSpawn)
				Instantiate(guiSpawn, pos, Quaternion.Euler(rot));
		}
	}
	
	/// <summary>
	/// Re-arms the hint half a second after the cart leaves while uses remain or count is
	/// unlimited; any other count value ends the hint here.
	/// </summary>
	virtual public IEnumerator OnTriggerExit (Collider hit){
		if(hit.tag == "MineCart")
			if(count > 0){
				yield return new WaitForSeconds(0.5f);
				hintEnabled = true;
			}else if(count != -1) Destroy(gameObject);
			else{
				yield return new WaitForSeconds(0.5f);
				hintEnabled = true;
			}
	}
	
	virtual public void SpawnText ( string message  ){
		GameMain.Text(message, textColor, msgDuration, 0, textBox);
	}
	virtual public void Main(){}
}
