/*
 * Shows whether a theme is locked or unlocked for the current player, switching its label,
 * clickability and material each frame. Theme 0 is treated as always unlocked and stops updating
 * at once.
 */
using UnityEngine;

[System.Serializable]
public class ThemeItem : MonoBehaviour {
	
	public int myTheme;
	
	private PlayerMain playerMain;
	
	public int themePrice = 500;
	
	public TextMesh themeText;
	public TextMesh stateText;
	
	public Material[] stateDisplay;
	public Transform[] awards;
	
	private GameMain gameMain;

	public virtual void Start ()
	{
		playerMain = (PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain));
		gameMain = (GameMain)GameObject.Find("SYSTEM").GetComponent(typeof(GameMain));
		// The serialized price is overwritten: theme 3 costs 300.
		themePrice = myTheme * 100;
		if (myTheme == 0) {
			stateText.text = gameMain.ReadLine("unlocked");
			this.enabled = false;
		}
	}

	public virtual void Update ()
	{
		// Unlocked once the player's theme number reaches this one; stateDisplay needs at least
		// three materials.
		if (playerMain.currentPlayer.theme < myTheme) {
			stateText.text = gameMain.ReadLine("locked");
			transform.collider.enabled = false;
			transform.renderer.material = stateDisplay[0];
		} 
		if (playerMain.currentPlayer.theme >= myTheme) {
			stateText.text = gameMain.ReadLine("unlocked");
			transform.collider.enabled = true;
			transform.renderer.material = stateDisplay[2];
		} 
	}

}
