/*
 * Pickup that is either a crate or a bare item, with a content type set in the inspector or rolled
 * at random in Start. Start also shapes the bare-item look from arrays indexed by the type and
 * removes empty pickups. CollectContent adds the amount to the matching level counter, shows a
 * localized pop-up text except for gold piles, plays a sound and destroys the pickup.
 */
using UnityEngine;
using System.Collections;

	[System.Serializable]
	public class PickUpCrate : MonoBehaviour {
		
	public bool box = true;
		
	public bool random = false;
	public Mesh[] itemMesh;
	public int amount = 1;
	public pickupType selectType;
	public Transform woodParticle;
	public Color popTextColor;
	public Color[] particleColors;
	
	private PlayerMain playerMain;
	
	virtual public IEnumerator Start (){
		if(random){
			// Random.Range with ints excludes the upper bound, so the type is cast from 0 to 9.
			// randBox values 6 to 9 make a bare item, a 4 in 10 chance.
			selectType = (pickupType)Random.Range(0, 10);
			int randBox = Random.Range(0, 10);
			if(randBox > 5) box = false;
			else box = true;
		}
		
		 if(selectType == pickupType.empty){
			 yield return new WaitForSeconds(0.2f);
			Destroy(gameObject);
			yield break;
		 }
		
		if(!box){
				// itemMesh and particleColors are indexed by the enum value, so each needs an
				// entry for every type that can appear uncovered.
				GetComponent<MeshFilter>().mesh = itemMesh[(int)selectType];
				GetComponent<ParticleSystem>().particleSystem.startColor = particleColors[(int)selectType];
				if(selectType != pickupType.gold){
				Vector3 newRot = transform.localRotation.eulerAngles + new Vector3(10,330,30);
				Quaternion quat = transform.localRotation;
				quat.eulerAngles = newRot;
				transform.localRotation = quat;
				
				Vector3 newVec = transform.position;
				newVec.y += 0.4f;
				transform.position = newVec;
				}
				else{
								// The GoldPile tag later suppresses the pop-up text in
								// CollectContent.
								transform.gameObject.tag = "GoldPile";
								Vector3 newVec2 = transform.position;
								newVec2.y -= 0.4f;
								transform.position = newVec2;
								GetComponent<SphereCollider>().center = new Vector3(0,1,0);
				}
		 }
		 
		if(GameMain.detailSetting < 1) GetComponent<ParticleSystem>().particleSystem.enableEmission = false;
	}
	
	virtual public void CollectContent (){
		playerMain = (PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain));
		if(selectType == pickupType.dynamite) playerMain.currentLevel.inventory.dynamite += amount;
		else if(selectType == pickupType.pickaxe) playerMain.currentLevel.inventory.pickaxe += amount;
		else if(selectType == pickupType.goldmagnet) playerMain.currentLevel.inventory.goldmagnet += amount;
		else if(selectType == pickupType.safetyhat) playerMain.currentLevel.lifes += amount;
		else if(selectType == pickupType.booster) playerMain.currentLevel.inventory.booster += amount;
		else if(selectType == pickupType.levelhint) playerMain.currentLevel.inventory.levelhint += amount;
		else if(selectType == pickupType.radio) playerMain.currentLevel.inventory.radio += amount;
		else if(selectType == pickupType.timestretcher) playerMain.currentLevel.inventory.timeStretch += amount;
		else if(selectType == pickupType.gold){
				// Gold ignores the inspector amount and gives 5 to 49, since the upper bound is
				// exclusive.
				amount = Random.Range(5, 50);
				playerMain.currentLevel.gold += amount;
		}
		else if(selectType == pickupType.empty){}
		
		if(transform.tag != "GoldPile"){
			GameMain game = (GameMain)GameObject.Find("SYSTEM").GetComponent(typeof(GameMain));
			SpawnText(game.ReadLine(string.Empty + selectType), amount);
		}
		
		if(box) SoundFX.io(2,1);
		else SoundFX.io(0, 1);
		
		
		if(box)
			Instantiate(woodParticle, new Vector3(0,350,0),Quaternion.Euler(0,0,0));
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Underscores become spaces, and the amount is prefixed only when it is above 1, so name "a_b"
	/// with amount 3 shows "3 a b".
	/// </summary>
	virtual public void SpawnText ( string name , float amount  ){
		if(name.Contains("_")) name = name.Replace("_", " ");
		if(amount > 1) GameMain.Text(amount + " " + name, popTextColor, 0.7f, 1, true);
		else GameMain.Text(name, popTextColor, 0.7f, 1, true);
	}
	virtual public void Main(){}
}
