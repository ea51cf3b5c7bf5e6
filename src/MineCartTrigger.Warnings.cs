using System;
using UnityEngine;

public partial class MineCartTrigger
{
    /// <summary>
    /// Shows a warning once per ride when the item just spent has run out. icon: 1 pickaxe,
    /// 2 dynamite (as in HandleStuff); leftamount is what the level and the player still hold.
    /// </summary>
    public void InventoryWarningCheck(int icon, int leftamount)
    {
        string item = null;
        if (leftamount > 0)
            return;
        if (icon == 1 && !pickaxeWarning)
        {
            pickaxeWarning = true;
            item = "pickaxe";
        }
        else if (icon == 2 && !dynamiteWarning)
        {
            dynamiteWarning = true;
            item = "dynamite";
        }
        if (item != null)
            GameMain.Text("0 " + ((GameMain)GameObject.Find("SYSTEM").GetComponent(typeof(GameMain))).ReadLine(item) + " " + GameMain._left, Color.red, 2f, 1, true);
    }
}
