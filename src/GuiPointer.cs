/*
 * Moves a pointer object, the one named "GuiPointer", over menus while the game is paused. Update
 * finds that object on the first frame. After that it either snaps the pointer to a grid slot of
 * menus[mIndex], chosen by collum and row, or lets axis input move it freely and eases it back
 * when it leaves the view. The timer spaces out grid steps and also counts idle time, which
 * shrinks the pointer away. Once the game is unpaused, the component disables itself after the
 * pointer has shrunk.
 */
using UnityEngine;

[System.Serializable]
public class GuiPointer : MonoBehaviour
{
    /// <summary>
    /// Null until InitPointer runs from the first Update.
    /// </summary>
    private Transform guiPointer;
    /// <summary>
    /// Grid steps happen only while this is below zero, and each step resets it to 0.3 s. Without
    /// input it keeps falling, so it also measures idle time for hiding the pointer.
    /// </summary>
    public float timer = 0.5f;
    public bool snapPointer;
    public int collum;
    public int row;
    public Transform activeItem;
    private Transform lastItem;
    public MenuSet[] menus;
    public bool show;
    public bool freeMove;
    public float pointerHideTime;

    public string activeMenu;
    public int mIndex;

    public float leftBorder;
    public float rightBorder;
    public float lowBorder;
    public float topBorder;

    public virtual void  Start()
    {
        // Snap mode starts with free movement off, but the "Settings1" menu below turns it back
        // on.
        freeMove = !snapPointer;
    }

    public virtual void  Update()
    {
        // The first frame only finds and places the pointer and then returns, so the code below
        // never runs with a null guiPointer.
        if (!guiPointer) // die ((Initialisierung))
        {
            InitPointer();
            return;
        }
        //bewegungs-abfrage starten
        if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0 || Input.GetButton("Left") || Input.GetButton("Right") || Input.GetButton("Up") || Input.GetButton("Down"))
        {
            // While input is held and the game is paused, snap mode drains the timer so a held
            // direction repeats every 0.3 s. Free mode pins it at 0.5, which stops the hide
            // countdown while moving.
            if (GameMain.gamePaused)
            {
                if (snapPointer)
                {
                    timer -= Time.deltaTime;
                }
                else
                {
                    timer = 0.5f;
                }
            }
            show = true;
        }
        else
        {
            // With no input the timer keeps falling, so the snap block below still runs to clamp
            // and place the pointer, and the hide check can eventually fire.
            timer -= Time.deltaTime;
        }

        if (snapPointer && timer < 0)
        {
			// Maps the menu name to an index into menus. Names not listed keep the previous
			// mIndex, and some names share an index (MainMenu and PauseMenu are both 0).
			if (activeMenu == "MainMenu")
			{
				mIndex = 0;
                freeMove = false;
            }
			else if (activeMenu == "MineShop")
			{
				// Column and row reset to 1,1 only when MineShop is entered from another index,
				// not on every frame spent in it.
				if (mIndex != 1)
				{
					collum = 1; // default beim reinkommen wird die "buy"-Columl wieder gesetzt damit nicht in der sell-column hängen bleibt das pointerchen
					row = 1;
				}
				mIndex = 1;
                freeMove = false;

            }
			else if (activeMenu == "BuySellConfirm")
				mIndex = 3;
			else if (activeMenu == "ShopSellDialog")
				mIndex = 2;
			else if (activeMenu == "Settings1")
            {
                freeMove = true; 
				mIndex = 4;
            }
			else if (activeMenu == "Tutorial")
				mIndex = 5;
			else if (activeMenu == "Profiles")
				mIndex = 6;
			else if (activeMenu == "ProfileSettings")
				mIndex = 7;
			else if (activeMenu == "DeleteProfile")
				mIndex = 8;
			else if (activeMenu == "AskDifficulty")
				mIndex = 9;
			else if (activeMenu == "Credits")
				mIndex = 10;
			else if (activeMenu == "PlayGame")
				mIndex = 11;
			else if (activeMenu == "LoadSelectLevel")
				mIndex = 12;
			else if (activeMenu == "LevelUnlock")
				mIndex = 13;
			else if (activeMenu == "UnlockOk")
				mIndex = 14;
			else if (activeMenu == "Inventory")
				mIndex = 15;
			else if (activeMenu == "ExitGame")
				mIndex = 16;
			else if (activeMenu == "More")
				mIndex = 17;
			else if (activeMenu == "PauseMenu")
				mIndex = 0;
			else if (activeMenu == "StartScreen")
				mIndex = 1;
			else if (activeMenu == "Radio")
				mIndex = 2;
			else if (activeMenu == "ExitIngame")
				mIndex = 3;
			else if (activeMenu == "FinishScreen")
				mIndex = 4;
			// A 0.5 dead zone applies. The Vertical axis or the Right/Left buttons step the
			// column, and the Horizontal axis or the Down/Up buttons step the row.
			if (Input.GetAxis("Vertical") < -0.5f || Input.GetButton("Right"))
            {
                collum++;
                timer = 0.3f;
            }
            else if (Input.GetAxis("Vertical") > 0.5f || Input.GetButton("Left"))
            {
                collum--;
                timer = 0.3f;
            }
            if (Input.GetAxis("Horizontal") < -0.5f || Input.GetButton("Down"))
            {
                row++;
                timer = 0.3f;
            }
            else if (Input.GetAxis("Horizontal") > 0.5f || Input.GetButton("Up"))
            {
                row--;
                timer = 0.3f;
            }

            // The column is clamped first because the row bound depends on which column is chosen.
            // For example, with 3 columns, collum 5 becomes 2; then a row of 4 in a 2-slot column
            // becomes 1.
            if (collum > menus[mIndex].collumAr.Length - 1)
            {
                collum = menus[mIndex].collumAr.Length - 1;
            }
            if (collum < 0)
            {
                collum = 0;
            }
            if (row > menus[mIndex].collumAr[collum].collumn.Length - 1)
            {
                row = menus[mIndex].collumAr[collum].collumn.Length - 1;
            }
            if (row < 0)
            {
                row = 0;
            }

            if (!freeMove)
            {
                // The pointer sits 0.1 world units left of the item. Sound 16 plays only when the
                // selected item changes.
                activeItem = menus[mIndex].collumAr[collum].collumn[row];
                if (activeItem != null)
                {
                    guiPointer.position = new Vector3(activeItem.position.x - 0.1f, activeItem.position.y, activeItem.position.z);
                    if (activeItem != lastItem)
                    {
                        lastItem = activeItem;
                        SoundFX.io(16, 1f);
                    }
                }
                else
                {
                    // An empty slot falls back to a stored local position from posAlt at the same
                    // row.
                    guiPointer.localPosition = menus[mIndex].collumAr[collum].posAlt[row];
                }
            }
        }

        if (freeMove)
        {
            Vector3 pointerPos = guiPointer.localPosition;
            pointerPos.y += Input.GetAxis("Horizontal") * Time.deltaTime;
            guiPointer.localPosition = pointerPos;
            pointerPos = guiPointer.localPosition;
            pointerPos.x -= Input.GetAxis("Vertical") * Time.deltaTime;
            guiPointer.localPosition = pointerPos;
			//((Achtung: das smoothe zurückschwingen wenn man den pointer von kante zu kante per schnelle bewegung verschiebt ist nur auf PC OK und kann auf HW unschön ruckeln))
            leftBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0)).z;
            rightBorder = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 0)).z;
            lowBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0)).y;
            topBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, 0)).y;
            //seitenabfrage für free-pointer
            if (guiPointer.position.z < rightBorder || guiPointer.position.z > leftBorder)
            {
                pointerPos = guiPointer.localPosition;
                pointerPos.x = Mathf.Lerp(pointerPos.x, 0, 5 * Time.deltaTime);
                guiPointer.localPosition = pointerPos;
            }
			if (guiPointer.position.y < lowBorder || guiPointer.position.y > topBorder)
			{
				pointerPos = guiPointer.localPosition;
				pointerPos.y = Mathf.Lerp(pointerPos.y, 0, 5 * Time.deltaTime);
				guiPointer.localPosition = pointerPos;
			} 
        }

        if(show)
        {
            if(guiPointer.localScale.x < 1)
                guiPointer.localScale = Vector3.Lerp(guiPointer.localScale, new Vector3(1, 1, 1), 8 * Time.deltaTime);
        }
        else
        {
            if(guiPointer.localScale.x > 0)
                guiPointer.localScale = Vector3.Lerp(guiPointer.localScale, Vector3.zero, 8 * Time.deltaTime);
        }
        // The pointer hides once the timer drops below -pointerHideTime. With a value of 2, that
        // is about 2 s after the timer crosses zero without new steps.
        if (timer < 0 && timer < -pointerHideTime)
            show = false;

        // Outside a pause the pointer is forced to hide. Once its scale is at or below 0.05, it
        // snaps to zero and the component turns off until GuiQuickMenu enables it again.
        if (!GameMain.gamePaused)  // das script auch deaktivieren wenns nicht gebraucht wird
        {
            show = false;
            if (guiPointer.localScale.x <= 0.05f)
            {
                guiPointer.localScale = Vector3.zero;
                enabled = false;
            }
        }
    }

    public virtual void InitPointer()
    {
        guiPointer = GameObject.Find("GuiPointer").transform;
        // The start position is the viewport point of the screen pixel (100,100), with z set to
        // 0.15.
        guiPointer.localPosition = Camera.main.ScreenToViewportPoint(new Vector3(100, 100, 0.15f));
    }
}
