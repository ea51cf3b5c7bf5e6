/*
 * Fills a profile screen's text meshes with the current player's stats. Start caches PlayerMain
 * and GameMain from the "SYSTEM" object. After one second it sets the localized "chooseprofile"
 * label. ShowInv then writes counts, name, zone level and difficulty into invText slots 0 to 12.
 * ShowInv relies on Start having cached both components, and invText needs at least 13 entries.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ProfilesInventory : MonoBehaviour
{
    private PlayerMain playerMain;
    private GameMain gameMain;
    public TextMesh[] invText;

    public virtual System.Collections.IEnumerator Start()
    {
        playerMain = (PlayerMain) GameObject.Find("SYSTEM").GetComponent(typeof (PlayerMain));
        gameMain = (GameMain) GameObject.Find("SYSTEM").GetComponent(typeof (GameMain));
        // The label keeps its previous text until this one-second wait ends.
        yield return new WaitForSeconds(1);
        ((TextMesh) GameObject.Find("ProfilesMenu/ChooseProfile").GetComponent(typeof (TextMesh))).text = gameMain.ReadLine("chooseprofile");
    }

    public virtual void ShowInv()
    {
        var currentProfile = GameMain.currentProfile;
        // Removing "Player" turns a profile such as "Player2" into "2", so slot 9 reads "PLAYER 2
        // PROFILE".
        currentProfile = currentProfile.Replace("Player", string.Empty);
        // The lives shown are the player's own lives plus the current level's lives.
        invText[0].text = RuntimeServices.op_Addition("X ", playerMain.currentPlayer.lifes + playerMain.currentLevel.lifes);
        invText[1].text = RuntimeServices.op_Addition("X ", playerMain.currentPlayer.gold);
        invText[2].text = RuntimeServices.op_Addition("X ", playerMain.currentPlayer.inventory.pickaxe);
        invText[3].text = RuntimeServices.op_Addition("X ", playerMain.currentPlayer.inventory.dynamite);
        invText[4].text = RuntimeServices.op_Addition("X ", playerMain.currentPlayer.inventory.booster);
        invText[5].text = RuntimeServices.op_Addition("X ", playerMain.currentPlayer.inventory.goldmagnet);
        invText[6].text = RuntimeServices.op_Addition("X ", playerMain.currentPlayer.inventory.timeStretch);
        invText[7].text = RuntimeServices.op_Addition("X ", playerMain.currentPlayer.inventory.levelhint);
        invText[8].text = RuntimeServices.op_Addition("X ", playerMain.currentPlayer.inventory.radio);
        invText[9].text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("PLAYER ", currentProfile), " PROFILE");
        invText[10].text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(gameMain.ReadLine("name"), ": "), playerMain.currentPlayer.name);
        var zoneBest = "Temple Level ";
        // Themes 0 to 3 pick a zone name, and any other theme keeps the "Temple Level " default.
        // For example, theme 1 at level 5 gives "Level: Industrial Level 5".
        if (playerMain.currentPlayer.theme == 0)
            zoneBest = "Mines Level ";
        else if (playerMain.currentPlayer.theme == 1)
            zoneBest = "Industrial Level ";
        else if (playerMain.currentPlayer.theme == 2)
            zoneBest = "Temple Level ";
        else if (playerMain.currentPlayer.theme == 3)
            zoneBest = "Bonus Level ";
        zoneBest = RuntimeServices.op_Addition(zoneBest, playerMain.currentPlayer.level);
        invText[11].text = RuntimeServices.op_Addition("Level: ", zoneBest);
        var difficultyString = "Pro !";
        // A physicsLevel of 0 shows "Easy", and every other value shows "Pro !".
        if (playerMain.currentPlayer.playerSystemSettings.physicsLevel == 0)
            difficultyString = "Easy";
        else
            difficultyString = "Pro !";
        invText[12].text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(gameMain.ReadLine("difficulty"), ": "), difficultyString);
    }

    public virtual void Main()
    {
    }
}
