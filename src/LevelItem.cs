/*
 * Shows one level tile. Start caches PlayerMain and GameMain from "SYSTEM", writes the label, sets
 * the price and shows award markers by comparing the player's time for this level with bronze,
 * silver and gold limits from the theme's tables. Update reapplies the lock state every frame.
 */
using UnityEngine;

[System.Serializable]
public class LevelItem : MonoBehaviour
{
    public int myLevel;
    public int myTheme;
    private PlayerMain playerMain;
    public int levelPrice;
    public TextMesh levelText;
    public TextMesh stateText;
    public Material[] stateDisplay;
    public Transform[] awards;
    public Transform display;
    private GameMain gameMain;

    public LevelItem()
    {
        levelPrice = 500;
    }

    public virtual void Start()
    {
        playerMain = (PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain));
        gameMain = (GameMain)GameObject.Find("SYSTEM").GetComponent(typeof(GameMain));
        levelText.text = "Level " + myLevel;
        // This overrides the constructor default of 500; level 7 costs 700.
        levelPrice = myLevel * 100;
        // myTheme picks the pair of time tables used, and a value outside 0–3 shows no awards.
        // Each limit is checked on its own, so a time at or below gold lights all three markers if
        // the limits are ordered gold ≤ silver ≤ bronze.
        if (myTheme == 0)
        {
            if (playerMain.minesPlayerLevelTimes[myLevel].levelTime <= playerMain.minesBonusTimes[myLevel].bronzeTime)
                awards[0].renderer.enabled = true;
            if (playerMain.minesPlayerLevelTimes[myLevel].levelTime <= playerMain.minesBonusTimes[myLevel].silverTime)
                awards[1].renderer.enabled = true;
            if (playerMain.minesPlayerLevelTimes[myLevel].levelTime <= playerMain.minesBonusTimes[myLevel].goldTime)
                awards[2].renderer.enabled = true;
        }
        else if (myTheme == 1)
        {
            if (playerMain.indusPlayerLevelTimes[myLevel].levelTime <= playerMain.indusBonusTimes[myLevel].bronzeTime)
                awards[0].renderer.enabled = true;
            if (playerMain.indusPlayerLevelTimes[myLevel].levelTime <= playerMain.indusBonusTimes[myLevel].silverTime)
                awards[1].renderer.enabled = true;
            if (playerMain.indusPlayerLevelTimes[myLevel].levelTime <= playerMain.indusBonusTimes[myLevel].goldTime)
                awards[2].renderer.enabled = true;
        }
        else if (myTheme == 2)
        {
            if (playerMain.templePlayerLevelTimes[myLevel].levelTime <= playerMain.templeBonusTimes[myLevel].bronzeTime)
                awards[0].renderer.enabled = true;
            if (playerMain.templePlayerLevelTimes[myLevel].levelTime <= playerMain.templeBonusTimes[myLevel].silverTime)
                awards[1].renderer.enabled = true;
            if (playerMain.templePlayerLevelTimes[myLevel].levelTime <= playerMain.templeBonusTimes[myLevel].goldTime)
                awards[2].renderer.enabled = true;
        }
        else if (myTheme == 3)
        {
            if (playerMain.bonusPlayerLevelTimes[myLevel].levelTime <= playerMain.bonusBonusTimes[myLevel].bronzeTime)
                awards[0].renderer.enabled = true;
            if (playerMain.bonusPlayerLevelTimes[myLevel].levelTime <= playerMain.bonusBonusTimes[myLevel].silverTime)
                awards[1].renderer.enabled = true;
            if (playerMain.bonusPlayerLevelTimes[myLevel].levelTime <= playerMain.bonusBonusTimes[myLevel].goldTime)
                awards[2].renderer.enabled = true;
        }
    }

    public virtual void Update()
    {
        // The checks below are not chained with else, so a later match overwrites an earlier one.
        // A locked tile has its collider disabled, so it cannot be hit.
        if (playerMain.currentPlayer.level < myLevel)
        {
            stateText.text = gameMain.ReadLine("locked");
            collider.enabled = false;
            display.renderer.material = stateDisplay[0];
        }

        if (playerMain.currentPlayer.level >= myLevel)
        {
            stateText.text = gameMain.ReadLine("unlocked");
            collider.enabled = true;
            display.renderer.material = stateDisplay[2];
        }
        
        // When the player's state is "unlockable", the level right after the current one shows the
        // unlock material (index 1) and can be clicked.
        if (playerMain.currentPlayer.levelstate == "unlockable" && playerMain.currentPlayer.level+1 == myLevel)
        {
            stateText.text = gameMain.ReadLine("unlockthis");
            collider.enabled = true;
            display.renderer.material = stateDisplay[1];
        }

		// Theme tiles are unlocked whatever the level. For example, with theme 2, tiles of myTheme
		// 0 and 1 pass because 1 ≥ myTheme.
		if (playerMain.currentPlayer.theme - 1 >= myTheme)
		{
			// counting from 1 to 4 while having levelsArrays starting at 0
			stateText.text = gameMain.ReadLine("unlocked");
			collider.enabled = true;
			display.renderer.material = stateDisplay[2];
		}
    }
}
