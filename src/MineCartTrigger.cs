/*
 * Reacts to whatever the cart's trigger touches, dispatching on the other collider's tag, or the
 * start sign's name, to collect gold, break barriers with pickaxes or dynamite, kill the player,
 * switch lighting, skybox and camera state, store checkpoints, launch jumps and finish the round.
 * Barrier branches call HandleStuff, which alternates the popup side through the shared
 * GameMain.iconLeft flag, plays a sound, spawns particles and runs the inventory warning check.
 * Gold pickups call BurstGold, which turns emission on and enables this component so Update can
 * count particleTimer down and switch both emitters and itself off again.
 */
using System;
using UnityEngine;

[Serializable]
public partial class MineCartTrigger : MonoBehaviour
{
    private PlayerMain playerMain;
    private MineCartEngine minecartEngine;
    private Transform instance;
    private bool iconLeft;
    private WorldLight lightObject;
    private ParticleSystem singleGoldParticle;
    private ParticleSystem multipleGoldParticle;
    /// <summary>
    /// Seconds of gold emission remaining: BurstGold sets it to 0.5 and Update subtracts frame time
    /// until it drops below zero.
    /// </summary>
    private float particleTimer;
    private bool pickaxeWarning;
    private bool dynamiteWarning;
    private bool safetyHatWarning;
    /// <summary>
    /// dropTimer is public, so the value set in the inspector replaces the initializer.
    /// </summary>
    public float dropTimer = 0;
    public Transform gold;
    public Transform woodparticle;
    public Transform stoneparticle;
    public Transform steelparticle;
    public Transform explosionparticle;
    public Transform dynamiteicon;
    public Transform pickaxeicon;
    public bool setup;
    public Camera[] vrCams;

    #region Methods

    /// <summary>
    /// Start caches scene lookups by path. Each named object must exist, or the GetComponent call
    /// that follows throws.
    /// </summary>
    public void Start()
    {
        playerMain = (PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain));
        lightObject = (WorldLight)GameObject.Find("Directional light").GetComponent(typeof(WorldLight));
        minecartEngine = (MineCartEngine)GetComponent(typeof(MineCartEngine));
        singleGoldParticle = (ParticleSystem)GameObject.Find("SYSTEM/FXCam/GoldParticleSingle").GetComponent(typeof(ParticleSystem));
        multipleGoldParticle = (ParticleSystem)GameObject.Find("SYSTEM/FXCam/GoldParticleMultiple").GetComponent(typeof(ParticleSystem));

        // With setup false the component disables itself at once. Unity still sends trigger
        // callbacks to a disabled MonoBehaviour, so pickups keep working while Update waits for
        // BurstGold.
        if (setup)
            ((BoxCollider)GetComponentInChildren(typeof(BoxCollider))).transform.collider.enabled = false;
        else
            enabled = false;
    }

    /// <summary>
    /// The branches are tested in order and only the first match runs, so one collider triggers at
    /// most one reaction.
    /// </summary>
    public void OnTriggerEnter(Collider hit)
    {
        if (hit.tag == "Gold")
        {
            playerMain.currentLevel.gold += 1;
            SoundFX.io(0, 1);
            BurstGold(false);
            Destroy(hit.gameObject);
        }
        else if (hit.tag == "GoldPile")
        {
            // Integer Random.Range excludes its upper bound, so a pile adds between 10 and 49
            // gold.
            int goldAmount = UnityEngine.Random.Range(10, 50);
            playerMain.currentLevel.gold += goldAmount;
            SoundFX.io(1, 1);
            BurstGold(true);
            Destroy(hit.gameObject);
        }
        else if (hit.tag == "PickUpCrate")
        {
            ((PickUpCrate)hit.GetComponent(typeof(PickUpCrate))).CollectContent();
        }
        else if (hit.tag == "BoxCollider")
        {
            // Above speed 40 the cart is first moved 2 units back along its local z, then the
            // death call runs in either case.
            if (MineCartEngine.speed > 40)
                transform.Translate(new Vector3(0, 0, -2));
            minecartEngine.PlayerDead();
        }
        else if (hit.tag == "WoodBarier")
        {
            // Wood takes one pickaxe before any dynamite, drawing on the level inventory before
            // the player's own. The popup shows the combined count left, for example level 0 and
            // player 3 pickaxes leaves 0 + 2 = 2 shown.
            if (playerMain.currentLevel.inventory.pickaxe >= 1)
            {
                playerMain.currentLevel.inventory.pickaxe -= 1;
                Destroy(hit.gameObject);
                HandleStuff(1, 2, 1, 0, playerMain.currentLevel.inventory.pickaxe + playerMain.currentPlayer.inventory.pickaxe);
            }
            else if (playerMain.currentPlayer.inventory.pickaxe >= 1)
            {
                playerMain.currentPlayer.inventory.pickaxe -= 1;
                Destroy(hit.gameObject);
                HandleStuff(1, 2, 1, 0, playerMain.currentLevel.inventory.pickaxe + playerMain.currentPlayer.inventory.pickaxe);
            }
            else if (playerMain.currentLevel.inventory.dynamite >= 1)
            {
                playerMain.currentLevel.inventory.dynamite -= 1;
                Destroy(hit.gameObject);
                HandleStuff(2, 3, 1, 1, playerMain.currentLevel.inventory.dynamite + playerMain.currentPlayer.inventory.dynamite);
            }
            else if (playerMain.currentPlayer.inventory.dynamite >= 1)
            {
                playerMain.currentPlayer.inventory.dynamite -= 1;
                Destroy(hit.gameObject);
                HandleStuff(2, 3, 1, 1, playerMain.currentLevel.inventory.dynamite + playerMain.currentPlayer.inventory.dynamite);
            }
            else
                minecartEngine.PlayerDead();
        }
        else if (hit.tag == "StoneBarier")
        {
            // Stone prefers one dynamite and otherwise needs two pickaxes from a single inventory.
            // With one pickaxe in the level inventory and one in the player's, no branch matches
            // and the cart dies.
            if (playerMain.currentLevel.inventory.dynamite > 0)
            {
                playerMain.currentLevel.inventory.dynamite -= 1;
                Destroy(hit.gameObject);
                HandleStuff(2, 3, 2, 1, playerMain.currentLevel.inventory.dynamite + playerMain.currentPlayer.inventory.dynamite);
            }
            else if (playerMain.currentPlayer.inventory.dynamite > 0)
            {
                playerMain.currentPlayer.inventory.dynamite -= 1;
                Destroy(hit.gameObject);
                HandleStuff(2, 3, 2, 1, playerMain.currentLevel.inventory.dynamite + playerMain.currentPlayer.inventory.dynamite);
            }
            else if (playerMain.currentLevel.inventory.pickaxe >= 2)
            {
                playerMain.currentLevel.inventory.pickaxe -= 2;
                Destroy(hit.gameObject);
                HandleStuff(1, 2, 2, 0, playerMain.currentLevel.inventory.pickaxe + playerMain.currentPlayer.inventory.pickaxe);
            }
            else if (playerMain.currentPlayer.inventory.pickaxe >= 2)
            {
                playerMain.currentPlayer.inventory.pickaxe -= 2;
                Destroy(hit.gameObject);
                HandleStuff(1, 2, 2, 0, playerMain.currentLevel.inventory.pickaxe + playerMain.currentPlayer.inventory.pickaxe);
            }
            else
                minecartEngine.PlayerDead();
        }
        else if (hit.tag == "SteelBarier")
        {
            // Steel accepts only dynamite, two at a time from a single inventory. Pickaxes never
            // break it.
            if (playerMain.currentLevel.inventory.dynamite >= 2)
            {
                playerMain.currentLevel.inventory.dynamite -= 2;
                Destroy(hit.gameObject);
                HandleStuff(2, 3, 3, 1, playerMain.currentLevel.inventory.dynamite + playerMain.currentPlayer.inventory.dynamite);
            }
            else if (playerMain.currentPlayer.inventory.dynamite >= 2)
            {
                playerMain.currentPlayer.inventory.dynamite -= 2;
                Destroy(hit.gameObject);
                HandleStuff(2, 3, 3, 1, playerMain.currentLevel.inventory.dynamite + playerMain.currentPlayer.inventory.dynamite);
            }
            else
                minecartEngine.PlayerDead();
        }
        else if (hit.tag == "LevelHint")
            ((LevelHint)hit.GetComponent(typeof(LevelHint))).CollectHint();
        else if (hit.tag == "LightSwitch")
        {
            LightSwitch ls = (LightSwitch)hit.GetComponent(typeof(LightSwitch));
            // The switch object's own rotation becomes the new light rotation, and its colour and
            // intensity settings are passed along unchanged.
            lightObject.SetLight(ls.transform.rotation, 0.005f, ls.lightColor, ls.lightIntensity, ls.ambientLightColor, ls.fogColor);
        }
        else if (hit.tag == "SkyBoxSwitch")
        {
            SkyBoxSwitch ss = (SkyBoxSwitch)hit.GetComponent(typeof(SkyBoxSwitch));
            // The three cart cameras and every entry in vrCams get the same clear flags. A camera
            // outside these would keep its old setting when the skybox changes.
            if (ss.skyBoxOn)
            {
                ((Camera)GameObject.Find("CartCam1").GetComponent(typeof(Camera))).camera.clearFlags = CameraClearFlags.Skybox;
                ((Camera)GameObject.Find("CartCam2").GetComponent(typeof(Camera))).camera.clearFlags = CameraClearFlags.Skybox;
                ((Camera)GameObject.Find("CartCam3").GetComponent(typeof(Camera))).camera.clearFlags = CameraClearFlags.Skybox;
                
                for (int i = 0; i < vrCams.Length; i++)
                    vrCams[i].clearFlags = CameraClearFlags.Skybox;
            }
            else
            {
                Camera cam1 = (Camera)GameObject.Find("CartCam1").GetComponent(typeof(Camera));
                Camera cam2 = (Camera)GameObject.Find("CartCam2").GetComponent(typeof(Camera));
                Camera cam3 = (Camera)GameObject.Find("CartCam3").GetComponent(typeof(Camera));

                cam1.clearFlags = CameraClearFlags.SolidColor;
                cam2.clearFlags = CameraClearFlags.SolidColor;
                cam3.clearFlags = CameraClearFlags.SolidColor;

                for (int i = 0; i < vrCams.Length; i++)
                    vrCams[i].clearFlags = CameraClearFlags.SolidColor;

                // Background colour is copied only when the switch asks for it, otherwise the
                // cameras keep their current colour.
                if (ss.setBackgroundColor)
                {
                    cam1.backgroundColor = ss.backgroundColor;
                    cam2.backgroundColor = ss.backgroundColor;
                    cam3.backgroundColor = ss.backgroundColor;

                    for (int i = 0; i < vrCams.Length; i++)
                        vrCams[i].backgroundColor = ss.backgroundColor;
                }
            }

            // The skybox material is replaced only when the switch has one assigned, otherwise the
            // current skybox stays.
            if (ss.newSkybox)
                RenderSettings.skybox = ss.newSkybox;
        }
        else if (hit.tag == "CheckPoint")
        {
            GameMain gameMain = (GameMain)GameObject.Find("SYSTEM").GetComponent(typeof(GameMain));
            // Overwrites the level's start pose and checkpoint time, so passing a later checkpoint
            // replaces the earlier one.
            gameMain.currentLevelSettings.playerStartPoint = hit.transform.position;
            gameMain.currentLevelSettings.playerSpawnRotation = hit.transform.rotation;
            gameMain.currentLevelSettings.checkpointTime = GameMain.mainTimer;

            ((CheckPoint)hit.GetComponent(typeof(CheckPoint))).SpawnText();
        }
        else if (hit.tag == "Jump")
        {
            GameMain.springJumping = true;
            Time.fixedDeltaTime = 0.02f;

            JumpPad jp = (JumpPad)hit.GetComponent(typeof(JumpPad));
            // The pad is given the cart transform before its StartJump coroutine begins.
            jp.mineCart = transform;

            StartCoroutine(jp.StartJump());
            // With icon 0 the popup side is not flipped and no icon or particles spawn. Only sound
            // 12 plays, and the warning check runs with icon 0 and an amount of 0.
            HandleStuff(0, 12, 0, 0, 0);
            jp = null;

            minecartEngine.miner.animation.Play("BumpDown");
            minecartEngine.shiftCount = 3;
            minecartEngine.CountShifts();
        }
        else if (hit.tag == "ElectricSwitch")
            StartCoroutine(((ElectricFenceTrigger)hit.GetComponent(typeof(ElectricFenceTrigger))).ExecuteSwitch());
        else if (hit.tag == "BonusSpawn")
            StartCoroutine(((BonusSpawn)hit.GetComponent(typeof(BonusSpawn))).SpawnBonus());
        else if (hit.tag == "Finish")
        {
            Camera cam1 = (Camera)GameObject.Find("CartCam1").GetComponent(typeof(Camera));
            Camera cam2 = (Camera)GameObject.Find("CartCam2").GetComponent(typeof(Camera));
            Camera cam3 = (Camera)GameObject.Find("CartCam3").GetComponent(typeof(Camera));

            // Only CartCam1 stays on, and disabling its FollowCam stops that script's per-frame
            // updates before RoundFinish starts.
            cam1.enabled = true;
            cam2.enabled = false;
            cam3.enabled = false;
            ((FollowCam)cam1.GetComponent(typeof(FollowCam))).enabled = false;

            StartCoroutine(((GameMain)GameObject.Find("SYSTEM").GetComponent(typeof(GameMain))).RoundFinish());
        }
        else if (hit.gameObject.name == "StartSign")
        {
            GameMain.runMainTimer = true;

            AudioSource aSrc = (AudioSource)hit.GetComponent(typeof(AudioSource));
            // Pitch follows Time.timeScale, so the start sound slows or speeds up along with game
            // time.
            aSrc.audio.pitch = Time.timeScale;
            aSrc.audio.volume =  playerMain.currentPlayer.playerSystemSettings.soundfxVolume;
            aSrc.audio.Play();
        }
        else if (hit.tag == "Teleport")
            ((Teleporter)hit.GetComponent(typeof(Teleporter))).Teleport(transform);
    }

    /// <summary>
    /// icon picks the popup (0 none, 1 pickaxe, 2 dynamite). sound is a SoundFX index, where 0
    /// stays silent. effect spawns wood, stone or steel debris for 1 to 3. effect2 of 1 adds an
    /// explosion. leftamount is the count shown on the popup.
    /// </summary>
    public void HandleStuff(int icon, int sound, int effect, int effect2, int leftamount)
    {
        Vector3 popUpPos = new Vector3();

        // The flag flips before the position is chosen, so consecutive popups land at z +0.15 and
        // -0.15 in turn.
        if (icon > 0)
            GameMain.iconLeft = !GameMain.iconLeft;

        if (sound != 0)
            SoundFX.io(sound, 1);

        if (GameMain.iconLeft)
            popUpPos = new Vector3(0.5f, 32.55f, 0.15f);
        else
            popUpPos = new Vector3(0.5f, 32.55f, -0.15f);

        // The SetText call below reads instance, so callers pass icon as 0, 1 or 2.
        if (icon == 1)
            instance = (Transform)Instantiate(pickaxeicon, popUpPos, Quaternion.Euler(0, 0, 0));
        else if (icon == 2)
            instance = (Transform)Instantiate(dynamiteicon, popUpPos, Quaternion.Euler(0, 0, 0));

        if (icon > 0)
            ((InventoryIconPopUp)instance.GetComponent(typeof(InventoryIconPopUp))).SetText(string.Empty + leftamount + " " + GameMain._left);

        // Debris and explosion prefabs spawn at a fixed point (0, 350, 0), whatever the cart's
        // position.
        if (effect == 1)
            Instantiate(woodparticle, new Vector3(0, 350, 0), Quaternion.Euler(0, 0, 0));
        else if (effect == 2)
            Instantiate(stoneparticle, new Vector3(0, 350, 0), Quaternion.Euler(0, 0, 0));
        else if (effect == 3)
            Instantiate(steelparticle, new Vector3(0, 350, 0), Quaternion.Euler(0, 0, 0));

        if (effect2 == 1)
            Instantiate(explosionparticle, new Vector3(0, 350, 0), Quaternion.Euler(0, 0, 0));

        InventoryWarningCheck(icon, leftamount);
    }

    public void BurstGold(bool multiple)
    {
        // Both branches restart the same 0.5 second timer, so a pickup during a burst extends the
        // emission rather than adding a second countdown.
        if (multiple)
        {
            enabled = true;
            particleTimer = 0.5f;
            multipleGoldParticle.enableEmission = true;
        }
        else
        {
            enabled = true;
            particleTimer = 0.5f;
            singleGoldParticle.enableEmission = true;
        }
    }

    public void Update()
    {
        // Update runs only after BurstGold has enabled the component. Once the timer goes
        // negative, both emitters stop, whichever one was started.
        particleTimer -= Time.deltaTime;

        if (particleTimer >= 0)
        {
        }
        else
        {
            multipleGoldParticle.enableEmission = false;
            singleGoldParticle.enableEmission = false;

            enabled = false;
        }
    }
    #endregion Methods
}
