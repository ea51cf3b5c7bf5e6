/*
 * Runs the touch menu pages in the main menu scene and the settings panel inside a level. Start
 * picks the first page from the page GameMain says to return to, and Update turns each change of
 * menuState into a camera move through SetMenu plus that page's loading work. Presses come from
 * HitDetect: the object first hit is kept until release, and then Tap either sets a new menuState
 * or acts on the button, while a held slider feeds UpdateSettings instead. menuReady and
 * Controller.menuInput block input during fades, and most page coroutines wait half a second, the
 * same length as the fade Update starts.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class MainSettings : MonoBehaviour
{
    float posX;

    /// <summary>
    /// Main camera; SetMenu moves its y and z to the chosen page.
    /// </summary>
    Camera cam;
    Camera cam1;
    Camera cam2;
    Camera cam3;
    PlayerMain playerMain;
    GameMain gameMain;

    /// <summary>
    /// Minimum scaled vertical drag per frame that turns a press into a swipe, compared in Update
    /// against CheckForSwipe().y * deltaTime / 8.
    /// </summary>
    public float swipeTrsHold;
    /// <summary>
    /// Screen point of the current press from HitDetect; the zero vector means nothing is pressed.
    /// </summary>
    public Vector2 hit;
    public string swipeLock;
    /// <summary>
    /// Set in Update and read by UpdateSettings only when it resumes a frame later, so a value
    /// written in between is the one applied.
    /// </summary>
    public optionType selectedOption;
    public float returnVal;
    public ScreenRatioItem[] screenRatioItem;

    Transform scroller;
    public Transform themeSelect;
    public Transform[] levelSelect;
    public Transform controllerSetupWindow;

    Ray ray;
    GameObject obj;
    RaycastHit hitInfo;
    /// <summary>
    /// Object under the first frame of a press, kept until release so dragging onto another button
    /// does not change the target.
    /// </summary>
    GameObject lastObject;
    /// <summary>
    /// Set once a press drags past swipeTrsHold; it stops the tap on release and is cleared when
    /// the press ends.
    /// </summary>
    bool imSwiping;
    string userNameCurrent = string.Empty;
    TextMesh displTextName;

    /// <summary>
    /// Page wanted now; Update compares it with shownState so each change is acted on once.
    /// </summary>
    public string menuState;
    public bool askName;
    /// <summary>
    /// Last slider value sent to UpdateSettings; reset to -1 on each release so a new hold resends
    /// even a value equal to the previous one.
    /// </summary>
    float lastVal;
    /// <summary>
    /// False while a fade or exit runs; Update ignores input then.
    /// </summary>
    public bool menuReady = false;

    bool getCheat;
    string consoleAction;
    /// <summary>
    /// True while the touch keyboard is open for a name, so ShowKeyboard opens no second one;
    /// cleared when input is done.
    /// </summary>
    bool consoleBusy;
    public FadeInOut fader;

    /// <summary>
    /// Cleared by Start only in the MainMenu scene; while true this object is the in-level settings
    /// panel.
    /// </summary>
    bool ingame = true;
    TextMesh userMessage;

    float msgTimer;
    /// <summary>
    /// Cached by HitDetect on first use.
    /// </summary>
    Transform guiPointer;
    public Transform confirm;
    public Transform accOn;

    string cursor;
    float nextBlink;

    /// <summary>
    /// When true, a tapped button with ButtonTouchAnimation wobbles.
    /// </summary>
    bool buttonAnimation = true;
    public Glog_Rotate[] glogs;
    bool animatingGlogs;

    TouchScreenKeyboard keyboard;

    // The camera spot of each menu page, in the order of menuNames (only y and z are used).
    public string[] menuNames;
    public Vector3[] menuPositions;
    public CreditsScroller credits;
    /// <summary>
    /// Page last acted on; it starts empty, so any non-empty menuState is acted on once Start has
    /// finished.
    /// </summary>
    string shownState = string.Empty;

    // Use this for initialization
    IEnumerator Start()
    {
        // Both managers sit on the SYSTEM object and must exist before this runs, as every path
        // below uses them.
        playerMain = GameObject.Find("SYSTEM").GetComponent("PlayerMain") as PlayerMain;
        gameMain = GameObject.Find("SYSTEM").GetComponent("GameMain") as GameMain;
        cam = GameObject.Find("Main Camera").GetComponent("Camera") as Camera;

        fader = GameObject.Find("SYSTEM/CamPositioner/Main Camera/ScreenFader").GetComponent("FadeInOut") as FadeInOut;

        // Input stays blocked until the end of Start, after the waits below.
        menuReady = false;
        Controller.menuInput = false;

        // In the main menu scene GameMain.returnfromplaying names the page to reopen after a
        // level; any other value only fades in.
        if (Application.loadedLevelName == "MainMenu")
        {
            ingame = false;
            
            if (GameMain.returnfromplaying == "LevelSelect")
            {
                Debug.Log("ReturnFromPLaying = " + GameMain.returnfromplaying);
                Controller.menuInput = true;

                // The camera is put at the page height at once, with no fade, and the title
                // background is hidden because this is not the title page.
                float pos = 1.1f;
                cam.transform.localPosition = new Vector3(cam.transform.localPosition.x, pos, cam.transform.localPosition.z);

                GameObject.Find("MainMenuBackground").transform.renderer.enabled = false;
                GameObject.Find("MainMenuBackgroundGradient").transform.renderer.enabled = false;
                // Update does nothing with this until Start sets menuReady, then it runs SetMenu
                // and LoadLevelSelect for it.
                menuState = "LoadSelectLevel";

                yield return new WaitForSeconds(0.3f);

                // Records both pages in GameMain's guiState for the back handling, which Update
                // then checks before pushing LoadSelectLevel again.
                gameMain.GuiPosition("PlayGame", false);
                gameMain.GuiPosition("LoadSelectLevel", false);
                gameMain.AdEvent(2);
            }
            else if (GameMain.returnfromplaying == "LoadThemeSelect")
            {
                Debug.Log("ReturnFromPLaying = " + GameMain.returnfromplaying);
                Controller.menuInput = true;

                float pos = 1.1f;
                cam.transform.localPosition = new Vector3(cam.transform.localPosition.x, pos, cam.transform.localPosition.z);

                GameObject.Find("MainMenuBackground").transform.renderer.enabled = false;
                GameObject.Find("MainMenuBackgroundGradient").transform.renderer.enabled = false;

                menuState = "LoadSelectTheme";

                yield return new WaitForSeconds(0.3f);

                gameMain.GuiPosition("PlayGame", false);
                gameMain.AdEvent(2);
            }
            else if (GameMain.returnfromplaying == "Tutorial")
            {
                Debug.Log("ReturnFromPLaying = " + GameMain.returnfromplaying);
                Controller.menuInput = true;

                // Unlike the other returns, this also sets x and z.
                cam.transform.localPosition = new Vector3(0, 1.1f, 4);

                GameObject.Find("MainMenuBackground").transform.renderer.enabled = false;
                GameObject.Find("MainMenuBackgroundGradient").transform.renderer.enabled = false;
                menuState = "Tutorial";

                yield return new WaitForSeconds(0.3f);

                gameMain.AdEvent(1);
            }
            else
            {
                fader.FadeIn(1f);
            }
        }
        else if (ingame)
        {
            // Inside a level the panel opens on Settings1, lowers the scroll limit to 1.9 and
            // hides the controller setup and orientation objects.
            cam1 = GameObject.Find("CartCam1").GetComponent("Camera") as Camera;
            cam2 = GameObject.Find("CartCam2").GetComponent("Camera") as Camera;
            cam3 = GameObject.Find("CartCam3").GetComponent("Camera") as Camera;
            yield return new WaitForSeconds(0.3f);

            menuState = "Settings1";
            GameObject.Find("ControllerSetup").SetActive(false);
            endofMenu = 1.9f;
            GameObject.Find("SwitchOrientation").SetActive(false);           
        }

        // The scroller is found by a path built from this object's own name, so a rename in the
        // scene breaks the lookup.
        scroller = GameObject.Find("" + transform.name + "/Scroller").transform;

        // Only from here does Update act on menuState and presses.
        menuReady = true;
        Controller.menuInput = true;
    }

    /// <summary>
    /// Fades out, sets the title background, moves the camera to the page's y and z, and fades back
    /// in. It runs only while Controller.menuInput is set, so a call during another fade is
    /// dropped; with reenable false the component stays disabled until StartMainSettings.
    /// </summary>
    public IEnumerator SetMenu(Vector3 menupos, float fadetime, bool background, bool reenable)
    {
        if (Controller.menuInput)
        {
            menuReady = false;
            Controller.menuInput = false;

            // Stops Update during the swap; this coroutine keeps running, since disabling a
            // behaviour does not stop its coroutines.
            enabled = false;

            // Both branches fade out; a pending return page is also cleared here so it affects
            // only the first move after coming back.
            if (GameMain.returnfromplaying != string.Empty)
            {
                fader.FadeOut(fadetime);
                GameMain.returnfromplaying = string.Empty;
            }
            else
              fader.FadeOut(fadetime);

            // The camera moves only once the screen is fully faded.
            yield return new WaitForSeconds(fadetime);

            if (background)
            {
                GameObject.Find("MainMenuBackground").transform.renderer.enabled = true;
                GameObject.Find("MainMenuBackgroundGradient").transform.renderer.enabled = true;
            }
            else
            {
                GameObject.Find("MainMenuBackground").transform.renderer.enabled = false;
                GameObject.Find("MainMenuBackgroundGradient").transform.renderer.enabled = false;
            }

            cam.transform.localPosition = new Vector3(cam.transform.localPosition.x, menupos.y, menupos.z);
            fader.FadeIn(fadetime);

            if (reenable) enabled = true;
            menuReady = true;
            Controller.menuInput = true;
        }
    }

    /// <summary>
    /// Only sets menuReady back after half a second; it never clears it.
    /// </summary>
    public IEnumerator LoadMyUrl(string url)
    {
        Application.OpenURL(url);
        yield return new WaitForSeconds(0.5f);
        menuReady = true;
    }

    /// <summary>
    /// Does nothing if a theme list already exists, so PlayGame never makes a second one; the
    /// half-second wait lets the list appear under the faded screen.
    /// </summary>
    public IEnumerator SpawnThemeSelect()
    {
        if (!GameObject.Find("ThemeSelect(Clone)"))
        {
            yield return new WaitForSeconds(0.5f);
            Instantiate(themeSelect, new Vector3(0, 0, -4), transform.rotation);
            (GameObject.Find("ItemCamera").GetComponent("Camera") as Camera).enabled = true;
        }
    }

    public IEnumerator UnloadThemeSelect()
    {
        yield return new WaitForSeconds(0.5f);
        (GameObject.Find("ItemCamera").GetComponent("Camera") as Camera).enabled = false;
        Destroy(GameObject.Find("ThemeSelect(Clone)").gameObject);
    }

    /// <summary>
    /// Picks the level list prefab by the player's last played theme, which must be a valid index
    /// into levelSelect.
    /// </summary>
    public IEnumerator LoadLevelSelect()
    {
        yield return new WaitForSeconds(0.5f);
        Instantiate(levelSelect[playerMain.currentPlayer.playerSystemSettings.lastPlayedTheme], new Vector3(0, 0, -4), Quaternion.Euler(0, 0, 0));
        (GameObject.Find("ItemCamera").GetComponent("Camera") as Camera).enabled = true;
    }

    public IEnumerator UnloadLevelSelect()
    {
        // Destroys one object tagged LevelSelect and any spawned unlocker.
        yield return new WaitForSeconds(0.5f);
        (GameObject.Find("ItemCamera").GetComponent("Camera") as Camera).enabled = false;
        Destroy(GameObject.FindWithTag("LevelSelect"));
        if (GameObject.Find("Unlocker(Clone)")) Destroy(GameObject.Find("Unlocker(Clone)"));
    }

    public IEnumerator LoadScene()
    {
        yield return new WaitForSeconds(0.5f);
        (GameObject.Find("ItemCamera").GetComponent("Camera") as Camera).enabled = false;
    }

    public IEnumerator Tutorial(string tutorial)
    {
        // The button name doubles as the scene name, and tutorialMode is set before the load so
        // the new scene can read it.
        yield return new WaitForSeconds(0.5f);
        GameMain.tutorialMode = true;
        Application.LoadLevel(tutorial);
    }

    /// <summary>
    /// Each frame acts on a menuState change, then, while menuReady, handles back, tracks the press
    /// and either scrolls, feeds a slider or taps on release.
    /// </summary>
    public virtual void Update()
    {
        // A new menuState, from a tap here or from the other menu scripts and GameMain's back
        // handling, is acted on once: the camera moves to its page and the page starts.
        if (menuReady && menuState != shownState)
        {
            // Stored first, so the coroutines for a change start only once even though they span
            // several frames.
            shownState = menuState;
            int page = Array.IndexOf(menuNames, menuState);
            // Pages missing from menuNames get no camera move but still run their branch below;
            // only the title page shows the background.
            if (page != -1) StartCoroutine_Auto(SetMenu(menuPositions[page], 0.5f, menuState == "MainMenu", true));
            // In a level, going to MainMenu closes the settings panel instead of opening a page.
            if (ingame && menuState == "MainMenu") StartCoroutine_Auto(UnloadSettingPannel());
            else if (menuState == "MainMenu")
            {
                // Back on the title page the shop closes and what the pages changed is saved.
                (GameObject.Find("MineShop2").GetComponent(typeof(MineShop2)) as MineShop2).ExitShop();
                if (GameObject.Find("ThemeSelect(Clone)")) StartCoroutine_Auto(UnloadThemeSelect());
                playerMain.WritePlayerStats();
            }
            else if (menuState == "PlayGame") StartCoroutine_Auto(SpawnThemeSelect());
            else if (menuState == "LoadSelectTheme")
            {
                // Going back from levels to themes removes the level list and spawns the theme
                // list if it is missing.
                StartCoroutine_Auto(UnloadLevelSelect());
                StartCoroutine_Auto(SpawnThemeSelect());
            }
            else if (menuState == "LoadSelectLevel")
            {
                // Start has pushed it already on the way back from a level.
                if (Array.IndexOf(gameMain.guiState, "LoadSelectLevel") == -1) gameMain.GuiPosition("LoadSelectLevel", true);
                StartCoroutine_Auto(LoadLevelSelect());
            }
            else if (menuState == "LoadScene") StartCoroutine_Auto(LoadScene());
            else if (menuState == "MineShop") StartCoroutine_Auto((GameObject.Find("MineShop2").GetComponent(typeof(MineShop2)) as MineShop2).StartShop());
            else if (menuState == "Credits") credits.RunCredits();
            else if (menuState == "More") credits.EndCredits();
            else if (menuState == "Profiles") playerMain.GetProfilesNames();
        }
        // SetMenu, started above, clears menuReady at once, so input is skipped on the frame a
        // page change begins.
        if (!menuReady) return;

        // Back: with the exit question open a second back quits.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (!ingame && GameObject.Find("ConfirmExit(Clone)")) StartCoroutine_Auto(ExitGame());
            else gameMain.GuiPosition("back", true);
        }

        hit = HitDetect();
        if (hit != new Vector2())
        {
            // The object first pressed is kept until the release, which is the tap.
            ray = cam.ScreenPointToRay(hit);
            if (!lastObject && Physics.Raycast(ray, out hitInfo)) lastObject = hitInfo.collider.gameObject;
            // A drag past swipeTrsHold is no tap; on the settings page it scrolls the list.
            float swipe = Interface.CheckForSwipe().y * Time.deltaTime / 8;
            // Example: a swipe y of 400 at a deltaTime of 0.02 gives 400 * 0.02 / 8 = 1, a swipe
            // whenever swipeTrsHold is below 1.
            if (Mathf.Abs(swipe) > swipeTrsHold) imSwiping = true;
            // The scroller y is clamped to 0..endofMenu: from 1.5 a step of 0.6 stops at 1.9 in a
            // level and reaches 2.1 in the menu.
            if (imSwiping && menuState == "Settings1")
                scroller.localPosition = new Vector3(scroller.localPosition.x, Mathf.Clamp(scroller.localPosition.y + swipe, 0, endofMenu), scroller.localPosition.z);
        }
        // While the first-pressed object is a slider's touch area on Settings1, its release never
        // counts as a tap.
        if (lastObject && lastObject.name == "Gui_sliderTouchArea" && menuState == "Settings1")
        {
            // A held settings slider hands each new value to UpdateSettings.
            Gui_interface_slider slider = lastObject.transform.parent.GetComponent(typeof(Gui_interface_slider)) as Gui_interface_slider;
            // The slider's parent holds Gui_interface_slider, whose optionType number is cast to
            // the option enum.
            selectedOption = (optionType)slider.optionType;
            returnVal = slider.exportValue;
            // Only a change starts UpdateSettings, so a still finger does not resend every frame.
            if (returnVal != lastVal)
            {
                lastVal = returnVal;
                StartCoroutine_Auto(UpdateSettings());
            }
        }
        else if (hit == new Vector2() && lastObject && !imSwiping) Tap(lastObject);
        // On release everything about the press is cleared, after the tap above has run.
        if (hit == new Vector2())
        {
            lastObject = null;
            imSwiping = false;
            lastVal = -1;
        }
    }

    /// <summary>
    /// Acts on a released button by its name; names are checked in order, so a page name wins over
    /// the prefixes below.
    /// </summary>
    public virtual void Tap(GameObject button)
    {
        if (buttonAnimation && button.GetComponent(typeof(ButtonTouchAnimation))) (button.GetComponent(typeof(ButtonTouchAnimation)) as ButtonTouchAnimation).Wobble();
        string name = button.name;
        // A button named for a page pushes it for the back handling and takes the camera there.
        if (Array.IndexOf(menuNames, name) != -1)
        {
            gameMain.GuiPosition(name, true);
            menuState = name;
        }
        else if (name.StartsWith("ProfileButton")) StartCoroutine_Auto(playerMain.SetProfile(name.Replace("ProfileButton", string.Empty)));
        else if (name == "AskName")
        {
            // OnGUI reads the keyboard text while askName is set.
            ShowKeyboard();
            askName = true;
        }
        else if (name == "DeleteProfile")
        {
            // Records DeleteProfile for the back handling and shows the question, which Delete or
            // CancelDelete answer.
            gameMain.GuiPosition(name, true);
            AskDeleteProfile();
        }
        else if (name == "Delete")
        {
            Destroy(GameObject.Find("ConfirmDelete(Clone)"));
            gameMain.GuiPosition("back", false);
            playerMain.DeleteProfile();
        }
        else if (name == "CancelDelete") gameMain.GuiPosition("back", true);
        else if (name == "Easy" || name == "Pro")
        {
            // The answer to the new profile's difficulty question: physicsLevel 0 is easy.
            playerMain.currentPlayer.playerSystemSettings.physicsLevel = name == "Pro" ? 1 : 0;
            // The question window is the button's root object.
            Destroy(button.transform.root.gameObject);
            gameMain.GuiPosition("back", false);
            playerMain.WritePlayerStats();
            (GameObject.Find("ProfilesMenu/ProfilesSettingsMenu/ProfilesInventory").GetComponent(typeof(ProfilesInventory)) as ProfilesInventory).ShowInv();
        }
        else if (name == "ControllerSetup") LoadControllerSetup();
        else if (name.StartsWith("Tutorial")) StartCoroutine_Auto(Tutorial(name));
        else if (name == "Exit") StartCoroutine_Auto(ExitGame());
        else if (name == "CancelExit")
        {
            // Lifts the half fade before going back.
            fader.Half(false);
            gameMain.GuiPosition("back", true);
        }
    }

    /// <summary>
    /// In a level only: restores VR mode, waits one second, gives input back with the player's
    /// input type, unpauses unless the quick menu is active, and destroys this panel.
    /// </summary>
    public IEnumerator UnloadSettingPannel()
    {
        if (ingame)
        {
            (gameMain.GetComponent("VrSetting") as VrSetting).SetVRMode();
            yield return new WaitForSeconds(1f);

            Controller.inputType = playerMain.currentPlayer.playerSystemSettings.inputType;
            if (!GuiQuickMenu.activated) GameMain.gamePaused = false;
            Destroy(gameObject);
        }
    }

    public void AskDeleteProfile()
    {
        // Spawns the confirm prefab in front of the camera and fills its first TextMesh with
        // GameMain's deleteprofile line.
        TextMesh displtext = (Instantiate(confirm, new Vector3(-0.2f, -1f, 2f), transform.rotation) as Transform).GetComponentInChildren(typeof(TextMesh)) as TextMesh;
        displtext.text = gameMain.ReadLine("deleteprofile");
    }

    public void LoadControllerSetup()
    {
        // The setup window takes over; this stays disabled until StartMainSettings, and menuState
        // stays Hold until something sets a page.
        StopMainSettings();
        Instantiate(controllerSetupWindow);
    }

    public void StopMainSettings()
    {
        enabled = false;
        menuState = "Hold";
    }

    public void StartMainSettings()
    {
        enabled = true;
    }

    public void OnDestroy()
    {
        // Closes any open touch keyboard together with the menu.
        if (keyboard != null) keyboard.active = false;
    }

    public void OnGUI()
    {
        if (askName)
        {
            GUI.SetNextControlName("input");
            GUI.FocusControl("input");

            // Read on every GUI pass, so the name follows typing live; of 25 typed characters only
            // the first 20 are kept.
            userNameCurrent = keyboard.text;
            if (userNameCurrent.Length > 20) userNameCurrent = userNameCurrent.Substring(0, 20);
            // When done, the name is saved, the keyboard closed and consoleBusy cleared so AskName
            // can open it again.
            if (keyboard.done)
            {
                askName = false;
                playerMain.currentPlayer.name = userNameCurrent;
                playerMain.WritePlayerStats();
                if (keyboard != null) keyboard.active = false;
                gameMain.GuiPosition("back", false);
                menuState = "Profiles";
                consoleBusy = false;
            }

            // Some typed names change the profile at once: stock and gold, level state or theme;
            // the check runs on each GUI pass while typing, before done.
            if (userNameCurrent == "itemsboomnoot")
            {
                playerMain.currentPlayer.lifes = 50;
                playerMain.currentPlayer.gold = 1000;
                playerMain.currentPlayer.inventory.pickaxe = 50;
                playerMain.currentPlayer.inventory.dynamite = 50;
                playerMain.currentPlayer.inventory.booster = 50;
                playerMain.currentPlayer.inventory.levelhint = 50;
                playerMain.currentPlayer.inventory.radio = 50;
                playerMain.currentPlayer.inventory.timeStretch = 50;
            }
            else
                if (userNameCurrent == "levelboomnoot")
                    playerMain.currentPlayer.levelstate = "unlockable";
                else
                    if (userNameCurrent == "themeboomnoot")
                        playerMain.currentPlayer.theme = 2;

        }
    }

    public void ShowKeyboard()
    {
        if (!consoleBusy)
        {
            consoleBusy = true;
            TouchScreenKeyboard.hideInput = false;            
            // Opened with the current name already filled in.
            keyboard = TouchScreenKeyboard.Open("" + playerMain.currentPlayer.name, TouchScreenKeyboardType.Default, false, false, false, true);
        }
    }

    /// <summary>
    /// Applies the held slider's value to its option. Several options round to one decimal: 0.737
    /// becomes Round(7.37) / 10 = 0.7.
    /// </summary>
    public IEnumerator UpdateSettings()
    {
        yield return new WaitForSeconds(0);

        if (selectedOption == optionType.SoundFx)
        {
            // The sound volume gets the raw value and the saved setting the rounded one; a sample
            // plays only if none is playing, so dragging does not restart it every frame.
            SoundFX.soundfxVol = returnVal;
            returnVal = Mathf.Round(returnVal * 10) / 10;
            playerMain.currentPlayer.playerSystemSettings.soundfxVolume = returnVal;
            if (!audio.isPlaying)
            {
                audio.volume = returnVal;
                audio.Play();
            }
        }
        else if (selectedOption == optionType.MusicVol)
        {
            // Music volume goes only to the cart radio, not to the saved settings.
            returnVal = Mathf.Round(returnVal * 10) / 10;
            (GameObject.Find("MineCart/CartRadio").GetComponent(typeof(Radio)) as Radio).SetVolume(returnVal);
        }
        else if (selectedOption == optionType.AirControl)
        {
            // The cast truncates, so 1.9 becomes 1.
            playerMain.currentPlayer.playerSystemSettings.airControl = (int)returnVal;
        }
        else if (selectedOption == optionType.buttonsSize)
        {
            returnVal = Mathf.Round(returnVal * 10) / 10;
            playerMain.currentPlayer.playerSystemSettings.buttonsSize = returnVal;
            // The on-screen controls exist only in a level.
            if (ingame) GameObject.Find("SYSTEM/GuiButtons/arrowkeys").transform.localScale = new Vector3(returnVal, returnVal, returnVal);
        }
        else if (selectedOption == optionType.leverSize)
        {
            returnVal = Mathf.Round(returnVal * 10) / 10;
            playerMain.currentPlayer.playerSystemSettings.leverSize = returnVal;
            if (ingame) GameObject.Find("SYSTEM/GuiButtons/lever").transform.localScale = new Vector3(returnVal, returnVal, returnVal);
        }
        else if (selectedOption == optionType.physicsLevel)
        {
            playerMain.currentPlayer.playerSystemSettings.physicsLevel = (int)returnVal;
            if (ingame) (GameObject.Find("MineCart").GetComponent(typeof(MineCartEngine)) as MineCartEngine).SetPhysicsLevel();
        }
        else if (selectedOption == optionType.qualitySetting)
        {
            playerMain.currentPlayer.playerSystemSettings.qualitySetting = (int)returnVal;
            ShowMessage.DisplayText("GRAPHICS QUALITY:\nWill change on\nnext level load", 2, true, new Vector3(0.3f, 0.006f, 0.378f), 0.015f);
        }
        else if (selectedOption == optionType.inputType)
        {
            // Per the messages shown, 0 is keyboard, 1 touch with accelerometer and 2 game pad;
            // keyboard and pad scale the arrow keys to zero, touch to 0.7. A value matching none
            // of these changes only the stored and Controller input type.
            playerMain.currentPlayer.playerSystemSettings.inputType = (int)returnVal;
            if (returnVal == 0)
            {
                playerMain.currentPlayer.playerSystemSettings.useAccelerometer = false;
                playerMain.currentPlayer.playerSystemSettings.buttonsSize = 0;
                accOn.renderer.enabled = false;
                Controller.accEnabled = false;
                ShowMessage.DisplayText("Play with:\nKEYBOARD", 3, true, new Vector3(0.3f, 0.006f, 0.378f), 0.015f);
                if (ingame) GameObject.Find("SYSTEM/GuiButtons/arrowkeys").transform.localScale = new Vector3(0, 0, 0);
            }
            else if (returnVal == 1)
            {
                playerMain.currentPlayer.playerSystemSettings.useAccelerometer = true;
                accOn.renderer.enabled = true;
                Controller.accEnabled = true;
                playerMain.currentPlayer.playerSystemSettings.buttonsSize = 0.7f;
                ShowMessage.DisplayText("Play with:\nTOUCH-SCREEN", 3, true, new Vector3(0.3f, 0.006f, 0.378f), 0.015f);
                if (ingame) GameObject.Find("SYSTEM/GuiButtons/arrowkeys").transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            }
            else if (returnVal == 2)
            {
                playerMain.currentPlayer.playerSystemSettings.useAccelerometer = false;
                accOn.renderer.enabled = false;
                Controller.accEnabled = false;
                playerMain.currentPlayer.playerSystemSettings.buttonsSize = 0;
                ShowMessage.DisplayText("Play with:\nGAME-PAD", 3, true, new Vector3(0.3f, 0.006f, 0.378f), 0.015f);
                if (ingame) GameObject.Find("SYSTEM/GuiButtons/arrowkeys").transform.localScale = new Vector3(0, 0, 0);
            }
            Controller.inputType = (int)returnVal;
        }
    }
    public IEnumerator UserInfo(string message, float time)
    {
        // Shows the message on the camera's message display for time seconds, then clears it.
        TextMesh infoText = (TextMesh)GameObject.Find("SYSTEM/CamPositioner/Main Camera/UserMessageDisplay").GetComponent(typeof(TextMesh));
        infoText.text = message;
        yield return new WaitForSeconds(time);
        infoText.text = string.Empty;
    }

    /// <summary>
    /// Mouse button 0 gives the pointer position; otherwise Submit gives GuiPointer's screen point
    /// through Camera.main. With neither it returns the zero vector, which Update reads as a
    /// release.
    /// </summary>
    public Vector2 HitDetect()
    {
        Vector2 fingerPos = new Vector2();

        if (Input.GetMouseButton(0))
            fingerPos = Input.mousePosition;
        else
            if(Input.GetButton("Submit"))
        {
            if (!guiPointer)
                guiPointer = GameObject.Find("GuiPointer").transform;

            fingerPos = new Vector2(Camera.main.WorldToScreenPoint(guiPointer.position).x, Camera.main.WorldToScreenPoint(guiPointer.position).y);            
        }
        return fingerPos;
    }

    /// <summary>
    /// Fades out over one second, optionally saves the player, then loads the scene by index.
    /// </summary>
    public IEnumerator RebootMe(int sceneNr, bool saveSettings)
    {
        fader.FadeOut(1f);
        
        if (saveSettings) playerMain.WritePlayerStats();
        yield return new WaitForSeconds(1f);

        Application.LoadLevel(sceneNr);
    }

    public IEnumerator ExitGame()
    {
        fader.FadeOut(0.5f);
        // Blocks further input while the fade runs.
        menuReady = false;

        yield return new WaitForSeconds(0.5f);
        Application.Quit();
    }

    /// <summary>
    /// Upper limit for the scroller's y on Settings1; Start lowers it to 1.9 in a level.
    /// </summary>
    public float endofMenu = 2.6f;
}
