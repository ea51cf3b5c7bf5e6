/*
 * Turns player input into mine-cart and game actions each frame, using one of three schemes chosen
 * by the static inputType: touch raycasts against on-screen buttons, joystick axes and buttons
 * through SInput, or keyboard keys. These paths end in calls on the MineCartEngine found on the
 * MineCart object (Shift, EnginePower, Roll and its static power and speed values) or on GameMain
 * for items, inventory and exit. After the scheme branch, Update applies tilt from analog axes or
 * the accelerometer, handles escape and start for the quick menu, and then dispatches a released
 * mouse or Submit click on named menu objects. Awake finds the three cart cameras that SwitchCam
 * toggles, and Start fills in the other references before the first Update.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Controller : MonoBehaviour
{
    /// <summary>
    /// When set, the whole tilt block near the end of Update is skipped, so neither the analog axes
    /// nor the accelerometer reach Roll.
    /// </summary>
    [System.NonSerialized]
    public static bool lockRoll;
    /// <summary>
    /// References filled in Start: GameMain and PlayerMain from this object, the engine from
    /// MineCart and the quick menu from SYSTEM/QuickMenu.
    /// </summary>
    private GameMain gameMain;
    private MineCartEngine mineCartEngine;
    private PlayerMain playerMain;
    private GuiQuickMenu quickMenu;
    /// <summary>
    /// Index of the touch being examined in the touch loop; reset to zero each unpaused touch
    /// frame.
    /// </summary>
    private int cnt;
    /// <summary>
    /// leftPressed is recomputed every frame from the current touches, while leftLocked survives
    /// across frames so a finger held on LSFT shifts only once; the right pair works the same way.
    /// </summary>
    private bool leftPressed;
    private bool leftLocked;
    private bool rightPressed;
    private bool rightLocked;
    private Ray ray;
    private GameObject obj;
    /// <summary>
    /// Last touch position from HitDetect; the zero vector means no input.
    /// </summary>
    private Vector2 hit;
    /// <summary>
    /// cam is the main camera used for touch raycasts; cam1 to cam3 are the cart cameras enabled
    /// one at a time when VR is off.
    /// </summary>
    private Camera cam;
    private Camera cam1;
    private Camera cam2;
    private Camera cam3;
    /// <summary>
    /// Transform of the last spawned CenterMenu or touched TabShifter.
    /// </summary>
    private Transform instance;
    /// <summary>
    /// Seconds since the last joystick recheck; reset once it passes 3.
    /// </summary>
    public float joyTimer = 0;
    public GameObject settingsPannel;
    public GameObject centreMenu;
    public bool  pauseOnPannel;
    public GameObject radioRemote;
    /// <summary>
    /// Added to the accelerometer y reading before rolling, so a resting device still gives some
    /// forward pitch; with acceleration.y at -0.5 the pitch input becomes 0.
    /// </summary>
    public float forwardPitch = 0.5f;
    /// <summary>
    /// Dive_Camera children of the cart cameras; SwitchCam activates one of these instead of the
    /// Camera components when VR mode is on.
    /// </summary>
    public GameObject CB1cam;
    public GameObject CB2cam;
    public GameObject CB3cam;
    /// <summary>
    /// Selects the input scheme read in Update: 1 touch, 2 joystick, 0 keyboard. The menu dispatch
    /// sets it to -1, which matches none of the three branches and so stops cart control.
    /// </summary>
    [System.NonSerialized]
    public static int inputType = 1;
    [System.NonSerialized]
    public static bool menuInput = true;
    /// <summary>
    /// When false, the accelerometer is ignored and, outside keyboard mode, Roll receives a zero
    /// vector on each frame that the analog axes stay in their dead zone.
    /// </summary>
    [System.NonSerialized]
    public static bool accEnabled = true;
    public virtual void Awake()
    {
        // Awake runs before any Start, so these cart cameras are found by name and path before
        // SwitchCam can use them.
        cam1 = GameObject.Find("CartCam1").GetComponent(typeof(Camera)) as Camera;
        CB1cam = GameObject.Find("CartCam1/Dive_Camera");
        cam2 = GameObject.Find("CartCam2").GetComponent(typeof(Camera)) as Camera;
        CB2cam = GameObject.Find("CartCam2/Dive_Camera");
        cam3 = GameObject.Find("CartCam3").GetComponent(typeof(Camera)) as Camera;
        CB3cam = GameObject.Find("CartCam3/Dive_Camera");
    }

    public virtual IEnumerator Start()
    {
        // Code before the yield runs as soon as Start begins, so these references, including cam
        // for raycasts, are set before the first Update.
        gameMain = GetComponent(typeof(GameMain)) as GameMain;
        mineCartEngine = GameObject.Find("MineCart").GetComponent(typeof(MineCartEngine)) as MineCartEngine;
        playerMain = GetComponent(typeof(PlayerMain)) as PlayerMain;
        cam = GameObject.Find("Main Camera").GetComponent(typeof(Camera)) as Camera;
        quickMenu = GameObject.Find("SYSTEM/QuickMenu").GetComponent(typeof(GuiQuickMenu)) as GuiQuickMenu;
        // After two seconds the camera steps to the one after the saved preference without storing
        // it: a saved 1 shows camera 2 and leaves the setting at 1.
        yield return new WaitForSeconds(2);
        this.SwitchCam(0, false);
        // Demo mode disables this component, which stops Update and all input handling here.
        if (GameMain.demoMode)
        {
            this.enabled = false;
        }
        else
        {
            gameMain.CheckJoystick();
        }
    }

    public virtual void Update()
    {
        // Touch scheme: each frame every active touch is raycast, and the hit object's name
        // selects the action.
        if (inputType == 1)
        {
            if (!GameMain.gamePaused)
            {
                // Pressed flags are cleared before the loop and set again only by touches that
                // still rest on a shift button.
                rightPressed = false;
                leftPressed = false;
                cnt = 0;
                while (cnt < Input.touchCount)
                {
                    hit = HitDetect(cnt);
                    // HitDetect returns the zero vector for no input, so a touch exactly at the
                    // screen origin is skipped as well.
                    if (hit != new Vector2())
                    {
                        obj = ObjectFromPosition(hit);
                        if (obj)
                        {
                            // Shift fires only on the frame the lock is first taken. Taking one
                            // side's lock clears the other, so at most one side is locked and
                            // sliding from LSFT to RSFT shifts at once.
                            if (obj.name == "LSFT")
                            {
                                leftPressed = true;
                                if (!leftLocked)
                                {
                                    leftLocked = true;
                                    rightLocked = false;
                                    mineCartEngine.shiftLocked = false;
                                    mineCartEngine.Shift(-1);
                                }
                            }
                            else
                            {
                                if (obj.name == "RSFT")
                                {
                                    rightPressed = true;
                                    if (!rightLocked)
                                    {
                                        rightLocked = true;
                                        leftLocked = false;
                                        mineCartEngine.shiftLocked = false;
                                        mineCartEngine.Shift(1);
                                    }
                                }
                                else
                                {
                                    // Any object whose name starts with _th is treated as a
                                    // throttle control, and its full name is passed unchanged to
                                    // EnginePower.
                                    if (obj.name.StartsWith("_th"))
                                    {
                                        mineCartEngine.EnginePower(obj.name);
                                    }
                                    else
                                    {
                                        if (obj.name == "CenterMenuButton")
                                        {
                                            // Disabling the button's collider stops later raycasts
                                            // from hitting it, so a held touch does not spawn more
                                            // CenterMenu copies; the button object is handed to
                                            // the new menu through recallCMB.
                                            obj.collider.enabled = false;
                                            instance = (Instantiate(centreMenu, new Vector3(0.37f, 32.39f, 0), Quaternion.Euler(0, 0, 0)) as GameObject).transform;
                                            ((instance.GetComponent(typeof(CenterMenu)) as CenterMenu)).recallCMB = obj;
                                        }
                                        else
                                        {
                                            // Item buttons close the item launcher menus before
                                            // triggering the item. No touch phase is checked, so
                                            // these calls repeat on each frame a touch stays on
                                            // the button, unlike the latched shift buttons.
                                            if (obj.name == "Booster")
                                            {
                                                UnSpawnItemLauncher();
                                                gameMain.Booster();
                                            }
                                            else
                                            {
                                                if (obj.name == "GoldMagnet")
                                                {
                                                    UnSpawnItemLauncher();
                                                    gameMain.StartGoldMagnet();
                                                }
                                                else
                                                {
                                                    if (obj.name == "TimeStretcher")
                                                    {
                                                        UnSpawnItemLauncher();
                                                        gameMain.TimeStretch();
                                                    }
                                                    else
                                                    {
                                                        // Camera switching by touch waits until the quick
                                                        // menu reports ready, the same condition SwitchCam
                                                        // checks itself.
                                                        if (obj.name == "SwitchCam" && GuiQuickMenu.quickMenuReady)
                                                        {
                                                            this.SwitchCam(0, true);
                                                            UnSpawnItemLauncher();
                                                        }
                                                        else
                                                        {
                                                            if (obj.name == "TabShifter")
                                                            {
                                                                (obj.GetComponent(typeof(TabShifter)) as TabShifter).Spawn();
                                                                instance = obj.transform;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Clearing obj here keeps touch hits from reaching the click dispatch
                            // at the end of Update.
                            obj = null;
                        }
                    }
                    cnt++;
                }
                // A lock is released once no touch holds its button, so the next touch shifts
                // again. Since only one side can be locked at a time, the else-if still clears
                // whichever lock is set.
                if (!leftPressed && leftLocked)
                {
                    leftLocked = false;
                }
                else
                {
                    if (!rightPressed && rightLocked)
                    {
                        rightLocked = false;
                    }
                }
            }
        }
        else
        {
            if (inputType == 2)
            {
                // Joystick scheme: every 3 seconds of accumulated frame time GameMain rechecks the
                // joystick, even while paused.
                this.joyTimer += Time.deltaTime;
                if (!(this.joyTimer <= 3))
                {
                    this.joyTimer = 0;
                    gameMain.CheckJoyStick2();
                }
                if (!GameMain.gamePaused)
                {
                    // A shift happens once per button press; releasing the button only clears
                    // shiftLocked.
                    if (SInput.GetButtonDown("Joystick_ShiftLeft"))
                    {
                        mineCartEngine.Shift(-1);
                        mineCartEngine.shiftLocked = false;
                    }
                    else
                    {
                        if (SInput.GetButtonUp("Joystick_ShiftLeft"))
                        {
                            mineCartEngine.shiftLocked = false;
                        }
                    }
                    if (SInput.GetButtonDown("Joystick_ShiftRight"))
                    {
                        mineCartEngine.Shift(1);
                        mineCartEngine.shiftLocked = false;
                    }
                    else
                    {
                        if (SInput.GetButtonUp("Joystick_ShiftRight"))
                        {
                            mineCartEngine.shiftLocked = false;
                        }
                    }
                    // Throttle scales linearly to power: an axis of 0.6 gives 9, -1 gives -15.
                    // With the booster active and the axis at 0.5 or more, power is fixed at 30;
                    // at -0.5 or below the speed limit is set to 12, and nothing in this branch
                    // raises it again.
                    if (SInput.GetAxis("Joystick_Throttle") != 0)
                    {
                        MineCartEngine.enginePower = SInput.GetAxis("Joystick_Throttle") * 15;
                        if (GameMain.booster && !(SInput.GetAxis("Joystick_Throttle") < 0.5f))
                        {
                            MineCartEngine.enginePower = 30;
                        }
                        if (!(SInput.GetAxis("Joystick_Throttle") > -0.5f))
                        {
                            MineCartEngine.speedLimit = 12;
                        }
                    }
                    else
                    {
                        MineCartEngine.enginePower = 0;
                    }
                    // At most one item or camera action is taken per frame, checked in this order.
                    if (SInput.GetButtonDown("Joystick_Booster"))
                    {
                        UnSpawnItemLauncher();
                        gameMain.Booster();
                    }
                    else
                    {
                        if (SInput.GetButtonDown("Joystick_TimeStretcher"))
                        {
                            UnSpawnItemLauncher();
                            gameMain.TimeStretch();
                        }
                        else
                        {
                            if (SInput.GetButtonDown("Joystick_GoldMagnet"))
                            {
                                UnSpawnItemLauncher();
                                gameMain.StartGoldMagnet();
                            }
                            else
                            {
                                // The camera switches on release, stepping to the next position
                                // and saving it.
                                if (SInput.GetButtonUp("Joystick_Camera"))
                                {
                                    UnSpawnItemLauncher();
                                    this.SwitchCam(0, true);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Keyboard scheme, active only while unpaused.
                if (inputType == 0 && !GameMain.gamePaused)
                {
                    if (Input.GetKeyDown("left"))
                    {
                        mineCartEngine.Shift(-1);
                        mineCartEngine.shiftLocked = false;
                    }
                    else
                    {
                        if (Input.GetKeyDown("right"))
                        {
                            mineCartEngine.Shift(1);
                            mineCartEngine.shiftLocked = false;
                        }
                        else
                        {
                            // Holding up raises power by 40 per second until it reaches 15. The
                            // check comes before the add, so at 60 frames per second a value of
                            // 14.9 ends near 15.57. Releasing up leaves power unchanged, while
                            // down sets full reverse and releasing down returns it to zero. A
                            // frame where left or right goes down skips the throttle keys.
                            if (Input.GetKey("up"))
                            {
                                if (MineCartEngine.enginePower < 15)
                                {
                                    MineCartEngine.enginePower += Time.deltaTime * 40;
                                }
                            }
                            else
                            {
                                if (Input.GetKey("down"))
                                {
                                    MineCartEngine.enginePower = -15;
                                }
                                else
                                {
                                    if (Input.GetKeyUp("down"))
                                    {
                                        MineCartEngine.enginePower = 0;
                                    }
                                }
                            }
                        }
                    }
                    // Keyboard item keys do not call UnSpawnItemLauncher, unlike the touch and
                    // joystick paths.
                    if (Input.GetKeyDown("t"))
                    {
                        gameMain.TimeStretch();
                    }
                    else
                    {
                        if (Input.GetKeyDown("b"))
                        {
                            gameMain.Booster();
                        }
                        else
                        {
                            if (Input.GetKeyDown("g"))
                            {
                                gameMain.StartGoldMagnet();
                            }
                            else
                            {
                                if (Input.GetKeyDown("c"))
                                {
                                    this.SwitchCam(0, true);
                                }
                            }
                        }
                    }
                    // W/S set pitch and A/D set roll at full strength, and the vector goes to Roll
                    // every frame, zero when no key is held. A later Roll call in the tilt block
                    // can replace it in the same frame.
                    Vector3 keyRoll = Vector3.zero;
                    if (Input.GetKey("w"))
                        keyRoll.x = 1;
                    else if (Input.GetKey("s"))
                        keyRoll.x = -1;
                    if (Input.GetKey("a"))
                        keyRoll.z = 1;
                    else if (Input.GetKey("d"))
                        keyRoll.z = -1;
                    mineCartEngine.Roll(keyRoll);
                }
            }
        }
        // Escape or the start button is ignored in tutorial mode.
        if (!GameMain.tutorialMode)
        {
            if ((Input.GetKeyUp("escape") || SInput.GetButtonUp("Joystick_StartButton")))
            {
                // An open exit confirmation is removed first and the screen fade undone; otherwise
                // an open radio remote is closed. The quick menu is called in either case.
                if (GameObject.Find("ConfirmExit(Clone)"))
                {
                    Destroy(GameObject.Find("ConfirmExit(Clone)"));
                    (GameObject.Find("ScreenFader").GetComponent(typeof(FadeInOut)) as FadeInOut).Half(false);
                }
                else
                {
                    if (GameObject.Find("RadioRemote(Clone)"))
                    {
                        Destroy(GameObject.Find("RadioRemote(Clone)"));
                    }
                }
                CallQuickMenu();
            }
            else
            {
                if (SInput.GetButtonUp("Joystick_InventoryButton"))
                {
                    gameMain.PopInventory();
                }
            }
        }
        // Tilt handling runs under every input scheme. The analog axes win when either leaves the
        // 0.05 dead zone; otherwise the accelerometer is used if it is enabled.
        if (!lockRoll)
        {
            if (Input.GetAxis("Horizontal") > 0.05f || Input.GetAxis("Vertical") > 0.05f || Input.GetAxis("Horizontal") < -0.05f || !(Input.GetAxis("Vertical") >= -0.05f))
            {
                mineCartEngine.Roll(new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")));
            }
            else
            {
                if (accEnabled)
                {
                    // Readings with a squared magnitude of 0.1 or less are ignored. For
                    // acceleration (0.2, -0.5, -0.8), the squared magnitude is 0.93, the pitch is
                    // -0.5 + 0.5 = 0, and the roll is -0.2 in the air or -0.26 on the ground,
                    // where the 1.3 factor applies.
                    if (!(Input.acceleration.sqrMagnitude <= 0.1f))
                    {
                        Vector3 accInput = Input.acceleration;
                        if (!MineCartEngine.grounded)
                        {
                            mineCartEngine.Roll(new Vector3(accInput.y + forwardPitch, 0, -accInput.x));
                        }
                        else
                        {
                            mineCartEngine.Roll(new Vector3(accInput.y + forwardPitch, 0, 1.3f * -accInput.x));
                        }
                    }
                }
                else
                {
                    // With the accelerometer off, touch and joystick modes get a zero roll, but
                    // keyboard mode keeps the key roll sent earlier this frame.
                    if (inputType != 0)
                    {
                        mineCartEngine.Roll(Vector3.zero);
                    }
                }
            }
        }
        // Clicks are collected into obj for the dispatch below; while paused, the Submit button
        // also clicks at the screen position of GuiPointer.
        if (GameMain.gamePaused)
        {
            if (Input.GetButtonUp("Submit"))
            {
                Transform guiPointer = GameObject.Find("GuiPointer").transform;
                Vector2 pos = Camera.main.WorldToScreenPoint(guiPointer.position);
                obj = Interface.ObjectFromHitUp(pos);
                pos = new Vector2(-1, -1);
            }
            else
            {
                if (Input.GetMouseButtonUp(0))
                {
                    obj = Interface.ObjectFromHitUp(Input.mousePosition);
                }
            }
        }
        else
        {
            if (Input.GetMouseButtonUp(0))
            {
                obj = Interface.ObjectFromHitUp(Input.mousePosition);
            }
        }
        // Most menu actions require the quick menu to be ready. CallQuickMenu is dispatched here
        // without that check, because it checks readiness itself.
        if ((bool) obj)
        {
            if (obj.name == "Retry" && GuiQuickMenu.quickMenuReady)
            {
                // Retry needs at least one life across player and level: 0 plus 1 proceeds, while
                // 0 plus 0 only plays a sound.
                if (playerMain.currentPlayer.lifes + playerMain.currentLevel.lifes > 0)
                {
                    CallQuickMenu();
                    mineCartEngine.PlayerDead();
                }
                else
                {
                    SoundFX.io(21, 1);
                }
            }
            else
            {
                if (obj.name == "ExitGame" && GuiQuickMenu.quickMenuReady)
                {
                    if (!GameObject.Find("ConfirmExit(Clone)"))
                    {
                        // Setting inputType to -1 stops all three input schemes while the exit
                        // coroutine runs. A second ExitGame click is ignored while the
                        // confirmation object exists.
                        inputType = -1;
                        StartCoroutine(gameMain.AskExit());
                    }
                }
                else
                {
                    if (obj.name == "Exit" && GuiQuickMenu.quickMenuReady)
                    {
                        // Exit also blocks input, then animates the button and starts
                        // GameMain.LoadMain.
                        inputType = -1;
                        (obj.GetComponent(typeof(ButtonTouchAnimation)) as ButtonTouchAnimation).Wobble();
                        StartCoroutine(gameMain.LoadMain());
                    }
                    else
                    {
                        if (obj.name == "CancelExit" && GuiQuickMenu.quickMenuReady)
                        {
                            // Cancel closes the confirmation, undoes the half fade and calls the
                            // quick menu again.
                            if (GameObject.Find("ConfirmExit(Clone)"))
                            {
                                Destroy(GameObject.Find("ConfirmExit(Clone)").gameObject);
                                (GameObject.Find("SYSTEM/CamPositioner/Main Camera/ScreenFader").GetComponent(typeof(FadeInOut)) as FadeInOut).Half(false);
                                this.CallQuickMenu();
                            }
                        }
                        else
                        {
                            if (obj.name == "CallRadio" && GuiQuickMenu.quickMenuReady)
                            {
                                // Only one radio remote is spawned at a time.
                                if (!GameObject.Find("RadioRemote(Clone)"))
                                {
                                    this.CallRadio();
                                }
                            }
                            else
                            {
                                if (obj.name == "CallPannel" && GuiQuickMenu.quickMenuReady)
                                {
                                    this.CallPannel();
                                }
                                else
                                {
                                    if (obj.name == "CallInventory" && GuiQuickMenu.quickMenuReady)
                                    {
                                        gameMain.PopInventory();
                                    }
                                    else
                                    {
                                        if (obj.name == "CallQuickMenu")
                                        {
                                            CallQuickMenu();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // obj is cleared after dispatch so a click acts only once.
            obj = null;
        }
    }

    /// <summary>
    /// Unspawns the CenterMenu clone if one is present, then the TabShifter at its fixed scene path
    /// in every case.
    /// </summary>
    public virtual void UnSpawnItemLauncher()
    {
        if (GameObject.Find("CenterMenu(Clone)"))
        {
            (GameObject.Find("CenterMenu(Clone)").GetComponent(typeof(CenterMenu)) as CenterMenu).UnSpawn();
        }
        (GameObject.Find("SYSTEM/TimersAndTabButtons/TabShifter").GetComponent(typeof(TabShifter)) as TabShifter).UnSpawn();
    }

    /// <summary>
    /// Starts the quick menu coroutine only when the menu reports ready, so calls made while it is
    /// busy are dropped.
    /// </summary>
    public virtual void CallQuickMenu()
    {
        if (GuiQuickMenu.quickMenuReady)
        {
            StartCoroutine(quickMenu.CallQuickMenu());
        }
    }

    /// <summary>
    /// Spawns the settings panel at a fixed position with no ready check of its own, and runs the
    /// quick menu coroutine as well if that menu is activated.
    /// </summary>
    public virtual void CallPannel()
    {
        Instantiate(settingsPannel, new Vector3(0.29f, 32.395f, 0), new Quaternion(0, 0, 0, 0));
        if (GuiQuickMenu.activated)
        {
            StartCoroutine(quickMenu.CallQuickMenu());
        }
    }

    /// <summary>
    /// The radio remote spawns at this object's position, and GameMain.GuiPosition is then called
    /// with Radio and false.
    /// </summary>
    public virtual void CallRadio()
    {
        if (GuiQuickMenu.quickMenuReady)
        {
            Instantiate(radioRemote, transform.position, new Quaternion(0, 0, 0, 0));
            gameMain.GuiPosition("Radio", false);
            if (GuiQuickMenu.activated)
            {
                StartCoroutine(quickMenu.CallQuickMenu());
            }
        }
    }

    /// <summary>
    /// number 0 means step to the next camera: the saved position plus one, wrapping from 3 back to
    /// 1. For example, saved 3 gives 1. The step result is stored only when save is true.
    /// </summary>
    public virtual void SwitchCam(int number, bool save)
    {
        // Nothing happens, not even the stepping in the summary, until the quick menu is ready.
        // Saving comes before the chase-mode check, so in chase mode the stored preference can
        // change while no camera is switched.
        if (GuiQuickMenu.quickMenuReady)
        {
            if (number == 0)
            {
                number = playerMain.currentPlayer.playerSystemSettings.preferedCamPos;
                number++;
                if (number > 3)
                {
                    number = 1;
                }
                if (save)
                {
                    playerMain.currentPlayer.playerSystemSettings.preferedCamPos = number;
                }
            }
            // In chase mode no camera is toggled. Otherwise exactly one of the three is enabled,
            // either as Camera components or, with VR on, as Dive_Camera objects; a number outside
            // 1 to 3 changes none.
            if (!GameMain.chaseMode)
            {
                if (number == 1)
                {
                    if (GameMain.VrMode == VR.Disabled)
                    {
                        cam1.enabled = true;
                        cam2.enabled = false;
                        cam3.enabled = false;
                    }
                    else
                    {
                        CB1cam.SetActive(true);
                        CB2cam.SetActive(false);
                        CB3cam.SetActive(false);
                    }
                }
                else
                {
                    if (number == 2)
                    {
                        if (GameMain.VrMode == VR.Disabled)
                        {
                            cam1.enabled = false;
                            cam2.enabled = true;
                            cam3.enabled = false;
                        }
                        else
                        {
                            CB1cam.SetActive(false);
                            CB2cam.SetActive(true);
                            CB3cam.SetActive(false);
                        }
                    }
                    else
                    {
                        if (number == 3)
                        {
                            if (GameMain.VrMode == VR.Disabled)
                            {
                                cam1.enabled = false;
                                cam2.enabled = false;
                                cam3.enabled = true;
                            }
                            else
                            {
                                CB1cam.SetActive(false);
                                CB2cam.SetActive(false);
                                CB3cam.SetActive(true);
                            }
                        }
                    }
                }
                // When the quick menu is activated, its coroutine runs after a switch.
                if (GuiQuickMenu.activated)
                {
                    StartCoroutine(quickMenu.CallQuickMenu());
                }
            }
        }
    }

    /// <summary>
    /// Same result as ObjectFromPosition for the given screen point.
    /// </summary>
    public virtual GameObject ObjectFromHitUp(Vector2 inputPos)
    {
        return ObjectFromPosition(inputPos);
    }

    /// <summary>
    /// Casts a ray from the main camera through the screen position and returns the GameObject of
    /// the closest collider hit, or null when the ray hits nothing.
    /// </summary>
    public virtual GameObject ObjectFromPosition(Vector2 position)
    {
        GameObject obj = null;
        RaycastHit hit = new RaycastHit();
        Ray ray = cam.ScreenPointToRay(position);
        if (Physics.Raycast(ray, out hit))
        {
            obj = hit.collider.gameObject;
        }
        return obj;
    }

    /// <summary>
    /// Returns the first touch, else the mouse position while the left button is held, else the
    /// zero vector.
    /// </summary>
    public virtual Vector2 HitDetect()
    {
        Vector2 hit = new Vector2();
        if (Input.touchCount > 0)
        {
            hit = Input.GetTouch(0).position;
        }
        else
        {
            if (Input.GetMouseButton(0))
            {
                hit = Input.mousePosition;
            }
        }
        return hit;
    }

    /// <summary>
    /// Same as HitDetect but for a given touch index. In Update's loop the index is always below
    /// touchCount, so the mouse fallback is not reached there.
    /// </summary>
    public virtual Vector2 HitDetect(int touch)
    {
        Vector2 hit = new Vector2();
        if (Input.touchCount > touch)
        {
            hit = Input.GetTouch(touch).position;
        }
        else
        {
            if (Input.GetMouseButton(0))
            {
                hit = Input.mousePosition;
            }
        }
        return hit;
    }

    public virtual void Main()
    {
    }
}
