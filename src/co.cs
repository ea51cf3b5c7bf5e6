/*
 * Runs a scripted mine cart tutorial. Start places the cart and stocks the current player, and
 * each trigger item the cart reaches starts the Tutorial coroutine with that step's data: a pause,
 * a message, a pointer, a roll, a shift, a menu power-up and a time scale target. Update shares
 * state with these steps through pause, wait, unPause, grow, ungrow and switchDir. Time slows to a
 * pause, holds until the player confirms, then ramps back to targetTimeScale and applies the
 * stored shift. A crash, escape, the exit button or the finish trigger fades out and loads the
 * main scene.
 */
using System.Collections;
using UnityEngine;
[System.Serializable] public class co : MonoBehaviour
{
    public co() {}
    [HideInInspector]
    private Transform myTransform;
    [HideInInspector]
    private Transform mineCart;
    [HideInInspector]
    private GameMain gameMain;
    [HideInInspector]
    private PlayerMain playerMain;
    [HideInInspector]
    private MineCartEngine mineCartEngine;
    [HideInInspector]
    private Transform showItem;
    [HideInInspector]
    private bool next;
    [HideInInspector]
    private bool pause;
    [HideInInspector]
    private bool grow;
    [HideInInspector]
    private bool ungrow;
    [HideInInspector]
    private float size;
    [HideInInspector]
    private string switchDir;
    [HideInInspector]
    private bool crashed;
    [HideInInspector]
    private float targetTimeScale = 1.0f;
    [HideInInspector]
    private bool accCache;
    public float pauseTime = 0;
    public bool unPause = false;
    public bool wait = false;
    public bool pro = false;
    public int startwithCam = 0;
    public float rollTimer = 0;
    public Vector3 rollForce;
    public Vector3 preSetPos = Vector3.zero;
    public Transform messageText;
    public Transform pointer;
    public Controller controller;
    public Transform centerMenuSpawn;
    private TabShifter leftMenuSpawn;
    /// <summary>
    /// Runs as a coroutine: it places the cart and caches the SYSTEM components at once, then one
    /// second later gives the current player 10 lives, 1000 gold and ten of each item, and sets the
    /// physics level from pro.
    /// </summary>
    public virtual IEnumerator Start()
    {
        myTransform = transform;
        Controller.inputType = -1;
        mineCart = GameObject.Find("MineCart").transform;
        if ((bool)(messageText))
        {
            messageText.localScale = Vector3.zero;
        }
        // A zero vector means no preset, so a preset exactly at the world origin falls back to
        // this object's position.
        if (preSetPos != Vector3.zero)
        {
            mineCart.position = preSetPos;
            mineCart.rotation = transform.rotation;
        }
        else
        {
            mineCart.position = myTransform.position;
            mineCart.rotation = transform.rotation;
        }
        mineCartEngine = (MineCartEngine)mineCart.GetComponent(typeof(MineCartEngine));
        controller = (Controller)GameObject.Find("SYSTEM").GetComponent(typeof(Controller));
        gameMain = (GameMain)GameObject.Find("SYSTEM").GetComponent(typeof(GameMain));
        playerMain = (PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain));
        // Also reset every frame in Update, so tilt input stays off for the whole tutorial.
        Controller.accEnabled = false;
        leftMenuSpawn = (TabShifter)GameObject.Find("SYSTEM/TimersAndTabButtons/TabShifter").GetComponent(typeof(TabShifter));
        playerMain.currentPlayer.playerSystemSettings.preferedCamPos = startwithCam;
        yield return new WaitForSeconds(1);
        playerMain.currentPlayer.playerSystemSettings.airControl = 7;
        playerMain.currentPlayer.lifes = 10;
        playerMain.currentPlayer.gold = 1000;
        playerMain.currentPlayer.inventory.pickaxe = 10;
        playerMain.currentPlayer.inventory.dynamite = 10;
        playerMain.currentPlayer.inventory.booster = 10;
        playerMain.currentPlayer.inventory.levelhint = 10;
        playerMain.currentPlayer.inventory.radio = 10;
        playerMain.currentPlayer.inventory.timeStretch = 10;
        controller.SwitchCam(startwithCam, false);
        if (GameMain.demoMode)
        {
            GameObject.Find("SYSTEM/GuiButtons/arrowkeys").transform.localScale = Vector3.zero;
        }
        if (pro)
        {
            playerMain.currentPlayer.playerSystemSettings.physicsLevel = 1;
        }
        else
        {
            playerMain.currentPlayer.playerSystemSettings.physicsLevel = 0;
        }
        // Called only after physicsLevel is written, since it is given no level of its own.
        mineCartEngine.SetPhysicsLevel();
        yield return new WaitForSeconds(1);
        // Set two seconds after start, and only outside demo mode.
        if (!GameMain.demoMode)
        {
            GameMain.returnfromplaying = "Tutorial";
        }
    }

    public virtual void Update()
    {
        // Keeps this object on the cart, so OnTriggerEnter fires as the cart reaches each tutorial
        // item.
        myTransform.position = mineCart.position;
        Controller.accEnabled = false;
        // Scales the physics step with time scale, keeping 50 steps per real second: at scale 1
        // the step is 0.02, at 0.1 it is 0.002, so slow motion stays smooth.
        Time.fixedDeltaTime = Time.timeScale / 50;
        if (pause)
        {
            // Time scale falls by 3 per scaled second. Once it is no longer above 0.1, it is reset
            // to 1 and the game itself is paused, and wait holds everything until next is set.
            Time.timeScale -= 3 * Time.deltaTime;
            if (!(Time.timeScale > 0.1f))
            {
                Time.timeScale = 1;
                GameMain.gamePaused = true;
                pause = false;
                wait = true;
            }
        }
        else if (!wait)
        {

// Next sets time scale to 0.1, and this branch raises it by 2 per scaled second until it reaches
// targetTimeScale. For example, with a target of 1 it climbs from 0.1 and is then clamped to
// exactly 1.
if (unPause)
            {
                Time.timeScale += 2 * Time.deltaTime;
                if ((bool)(pointer))
                {
                    pointer.renderer.enabled = false;
                }
                ungrow = true;
                if (!(Time.timeScale < targetTimeScale))
                {
                    Time.timeScale = targetTimeScale;
                    unPause = false;
                    // A shift stored by a pausing step is applied only here, once the cart is back
                    // to full speed.
                    SwitchDir(switchDir);
                }
            }
        }

// The message grows at 4 per scaled second from 0 and clamps at 0.73, taking about 0.18 s. It
// shrinks at 8 per second and ends at 0.001 rather than zero.
if (grow)
        {
            size += 4 * Time.deltaTime;
            messageText.localScale = new Vector3(size, size, size);
            if (!(size < 0.73f))
            {
                grow = false;
                messageText.localScale = new Vector3(0.73f, 0.73f, 0.73f);
            }
        }
        else if (ungrow)
        {
            size -= 8 * Time.deltaTime;
            messageText.localScale = new Vector3(size, size, size);
            if (!(size > 0.1f))
            {
                ungrow = false;
                messageText.localScale = new Vector3(0.001f, 0.001f, 0.001f);
            }
        }
        // Crashed limits CrashTutorial to one call per run.
        if (GameMain.playerDead && !crashed)
        {
            crashed = true;
            CrashTutorial();
        }

if (Input.GetKeyUp("escape") || Input.GetButtonUp("Cancel"))
        {
            enabled = false;
            EndTutorial();
        }
        // While the timer runs the cart is rolled every frame. In the last 0.1 s the force is
        // zeroed, so Roll is still called but gets no push.
        if (!(rollTimer <= 0))
        {
            rollTimer -= Time.deltaTime;
            if (!(rollTimer > 0.1f))
            {
                rollForce = Vector3.zero;
            }
            mineCartEngine.Roll(rollForce);
        }
        // A hit on TutorialOK has the same effect as Submit, and ExitTutorial has the same effect
        // as escape.
        GameObject item = Interface.ObjectFromHit() ;
        if ((bool)item)
        {
            if (item.name == "TutorialOK")
            {
                next = true;
            }
            if (item.name == "ExitTutorial")
            {
                enabled = false;
                EndTutorial();
            }
            item = null;
        }
        else if (wait && Input.GetButton("Submit") && !GameMain.demoMode)
        {
            next = true;
        }
        // Resuming starts from 0.1 rather than from the target, so the unPause ramp eases the game
        // back up.
        if (next)
        {
            next = false;
            Time.timeScale = 0.1f;
            unPause = true;
            wait = false;
            GameMain.gamePaused = false;
        }
    }
    /// <summary>
    /// Restores normal timing, shows the crash message through Tutorial, then fades out and loads
    /// the main scene.
    /// </summary>
    public virtual void CrashTutorial()
    {
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
        // A zero pause length makes Tutorial call SwitchDir at once. With an empty direction, that
        // only clears switchDir, and power 0 leaves the speed limit at 56.
        StartCoroutine_Auto(Tutorial(0, "OOPS!..  CRASHED!\nTutorial not completed!"  , new Vector3(0.3f, 32.5f, 0) , Vector3.zero  , Vector3.zero  , 0  , string.Empty  , -1  , -1  , Vector3.zero  , 0  , -1  , null  , Vector3.zero));
        ((FadeInOut)GameObject.Find("SYSTEM/CamPositioner/Main Camera/ScreenFader").GetComponent(typeof(FadeInOut))).FadeOut(1);
        GameMain.gamePaused = true;
        StartCoroutine_Auto(gameMain.LoadMain());
    }
    public virtual void EndTutorial()
    {
        // After a crash CrashTutorial already returns; disabled so Update cannot end it again.
        if (crashed) return;
        // Restores a scale of 1 and a step of 0.02, the same values Update's formula gives at
        // scale 1.
        enabled = false;
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
        ((FadeInOut)GameObject.Find("SYSTEM/CamPositioner/Main Camera/ScreenFader").GetComponent(typeof(FadeInOut))).FadeOut(1);
        GameMain.gamePaused = true;
        StartCoroutine_Auto(gameMain.LoadMain());
    }
    public virtual void OnTriggerEnter(Collider hit)
    {
        // Items named exactly tutorial, or with names that do not start with tutorial, use their
        // own message. Other names take the text from ReadLine, where asterisks become line
        // breaks. Each item is destroyed so it fires once.
        if (hit.tag == "TutorialInfoItem")
        {
            tutorialInfo info = ((TutorialTrigger)hit.transform.GetComponent(typeof(TutorialTrigger))).info;
            string message = gameMain.ReadLine(info.tutorialName);
            if (info.tutorialName == "tutorial")
            {
                message = string.Empty;
            }
            else
            {
                if (!info.tutorialName.StartsWith("tutorial"))
                {
                    Debug.Log("Tutorial item setup error");
                    message = string.Empty;
                }
            }
            if (message != string.Empty)
            {
                message = message.Replace("*", "\n\r");
            }
            else
            {
                message = info.message;
            }
            StartCoroutine_Auto(Tutorial(info.pauseLength, message, info.messagePos, info.pointerPos, info.pointerRot, info.power, info.switchDir, info.centerMenu, info.sideMenu, info.roll, info.rollTime, info.ttScale, info.spawnObject, info.spawnPos));
            Destroy(hit.gameObject);
        }
        if (hit.tag == "Finish")
        {
            Destroy(hit.gameObject);
            EndTutorial();
        }
    }
    public virtual IEnumerator Tutorial(float pauseLength, string message, Vector3 messagePos, Vector3 pointerPos, Vector3 pointerRot, int power, string sDir, int centerMenu, int sideMenu, Vector3 roll, float rollTime, float ttScale, Transform spawnObject, Vector3 spawnPos)
    {
        // Stored so that Update can apply it after a pause, or it is applied at once below when
        // there is no pause.
        switchDir = sDir;
        // Only one spawned item is shown at a time; the previous one is destroyed first.
        if ((bool)(showItem))
        {
            Destroy(showItem.gameObject);
        }
        if ((bool)(spawnObject))
        {
            // Parented under the message, so it grows and shrinks with it.
            spawnObject.parent = messageText;
            spawnObject.localScale = new Vector3(1, 1, 1);
            spawnObject.localPosition = spawnPos;
            showItem = spawnObject;
        }
        MineCartEngine.enginePower = power;
        // A negative power caps speed at 12; zero or above caps it at 56.
        if (power < 0)
        {
            MineCartEngine.speedLimit = 12;
        }
        else
        {
            MineCartEngine.speedLimit = 56;
        }
        // A positive pause length starts the slow-down in Update. Otherwise the shift happens
        // immediately.
        if (!(pauseLength <= 0) && !GameMain.demoMode)
        {
            pause = true;
            pauseTime = pauseLength;
        }
        else
        {
            SwitchDir(switchDir);
        }
        // Resets size to 0 so the message grows in from nothing, then places it and turns it 90
        // degrees about Y.
        if (!string.IsNullOrEmpty(message) && !GameMain.demoMode)
        {
            size = 0;
            grow = true;
            ((TextMesh)messageText.GetComponentInChildren(typeof(TextMesh))).text = message;
            messageText.localPosition = messagePos;
            Quaternion q = messageText.localRotation;
            q.eulerAngles = new Vector3(0, 90, 0);
            messageText.localRotation = q;
        }
        // A zero pointer position means the step has no pointer.
        if (pointerPos != Vector3.zero && !GameMain.demoMode)
        {
            if ((bool)(pointer))
            {
                pointer.localPosition = pointerPos;
                Quaternion q0 = pointer.localRotation;
                q0.eulerAngles = pointerRot;
                pointer.localRotation = q0;
            }
            StartCoroutine_Auto(BlinkPointer(0.15f, 6));
        }
        if (roll != Vector3.zero)
        {
            rollTimer = rollTime;
            rollForce = roll;
        }
        // Menu codes are 0 gold magnet, 1 time stretch, 2 booster and 3 camera 0, with -1 meaning
        // none. The center menu wins if both are set, and it stays up for 2 scaled seconds before
        // its action runs.
        if (centerMenu != -1)
        {
            Transform instance = (Transform)Instantiate(centerMenuSpawn, new Vector3(0.37f, 32.39f, 0), Quaternion.Euler(0, 0, 0));
            yield return new WaitForSeconds(2);
            ((CenterMenu)instance.GetComponent(typeof(CenterMenu))).UnSpawn();
            if (centerMenu == 0)
            {
                ((GameMain)GameObject.Find("SYSTEM").GetComponent(typeof(GameMain))).StartGoldMagnet();
            }
            else
            {
                if (centerMenu == 1)
                {
                    ((GameMain)GameObject.Find("SYSTEM").GetComponent(typeof(GameMain))).TimeStretch();
                }
                else
                {
                    if (centerMenu == 2)
                    {
                        ((GameMain)GameObject.Find("SYSTEM").GetComponent(typeof(GameMain))).Booster();
                    }
                    else
                    {
                        if (centerMenu == 3)
                        {
                            ((Controller)GameObject.Find("SYSTEM").GetComponent(typeof(Controller))).SwitchCam(0, false);
                        }
                    }
                }
            }
        }
        else if (sideMenu != -1)
        {
            leftMenuSpawn.Spawn();
            // The side menu stays up for 1.5 scaled seconds before its action runs.
            yield return new WaitForSeconds(1.5f);
            leftMenuSpawn.UnSpawn();
            if (sideMenu == 0)
            {
                ((GameMain)GameObject.Find("SYSTEM").GetComponent(typeof(GameMain))).StartGoldMagnet();
            }
            else
            {
                if (sideMenu == 1)
                {
                    ((GameMain)GameObject.Find("SYSTEM").GetComponent(typeof(GameMain))).TimeStretch();
                }
                else
                {
                    if (sideMenu == 2)
                    {
                        ((GameMain)GameObject.Find("SYSTEM").GetComponent(typeof(GameMain))).Booster();
                    }
                    else
                    {
                        if (sideMenu == 3)
                        {
                            ((Controller)GameObject.Find("SYSTEM").GetComponent(typeof(Controller))).SwitchCam(0, false);
                        }
                    }
                }
            }
        }
        // A value of -1 keeps the current target. Since this comes after any menu wait, a step
        // with a menu sets its target 1.5 or 2 seconds late.
        if (ttScale != -1)
        {
            targetTimeScale = ttScale;
        }
    }

/// <summary>
/// Each cycle shows the pointer and then hides it for one interval each. With 0.15 and 6 cycles it
/// runs 1.8 scaled seconds and ends hidden.
/// </summary>
public virtual IEnumerator BlinkPointer(float interval, int count)
    {
        if ((bool)(pointer))
        {
            int i = 0;
            while (i < count)
            {
                pointer.renderer.enabled = true;
                yield return new WaitForSeconds(interval);
                pointer.renderer.enabled = false;
                yield return new WaitForSeconds(interval);
                i++;
            }
        }
        else
        {
            Debug.Log("tutorial: no pointer attached");
        }
    }
    public virtual void SwitchDir(string switchDir)
    {
        // Only L and R shift the cart, by -1 and 1; any other value shifts nothing.
        if (switchDir == "L")
        {
            mineCartEngine.Shift(-1);
        }
        else
        {
            if (switchDir == "R")
            {
                mineCartEngine.Shift(1);
            }
        }
        // Clears the stored shift so a later resume ramp does not shift again.
        this.switchDir = null;
    }
}
