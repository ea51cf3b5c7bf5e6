/*
 * Starts an attract-mode demo after the player leaves the game idle with the camera at z 0. Once
 * the timer runs out it hides the settings panel, fades the screen and loads a demo scene chosen
 * at random, different from the one shown last.
 */
using UnityEngine;

using System;

using System.Collections;

using UnityScript.Lang;

[Serializable]
public class DemoTimer : MonoBehaviour
{
    public float timer;
    [NonSerialized]
    public static string lastDemo = "Tutorial1";
    private string[] demoScenes;
    private UnityEngine.Random myRnd;
    public DemoTimer()
    {
        timer = 30;
        demoScenes = new string[] { "Tutorial1", "Tutorial2", "I9", "M5", "I5", "T2", "M10", "M10" };
    }

    public virtual new void Start()
    {
        GameMain.demoMode = false;
    }

    public virtual new void Update()
    {
        // Any key refills the timer to 15 seconds, not the initial 30.
        if (Input.anyKey)
            timer = 15;
        else if (Camera.main.transform.position.z == 0)
        {
            timer -= Time.deltaTime;
            if (!(timer > 0))
            {
                GameMain.demoMode = true;
                Controller.menuInput = false;
                enabled = false;
                StartCoroutine_Auto(LoadDemo());
            }
        }
    }

    public virtual new IEnumerator LoadDemo()
    {
        ShowMessage.DisplayText("Loading Demo...", 2, true, new Vector3(0, 0.006f, 0.378f), 0.015f);
        ((MainSettings)GameObject.Find("SettingsPannel").GetComponent(typeof(MainSettings))).enabled = false;
        ((FadeInOut)GameObject.Find("SYSTEM/CamPositioner/Main Camera/ScreenFader").GetComponent(typeof(FadeInOut))).FadeOut(1);
        // Seeds from the clock so each load draws a different order.
        UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
        yield return new WaitForSeconds(1);
        string newDemo = lastDemo;
        // newDemo starts equal to lastDemo, so at least one draw is made and drawing repeats until
        // a different scene name comes up.
        for (; lastDemo == newDemo; newDemo = GetNewDemo())
            Debug.Log("Demo played: " + newDemo);
        lastDemo = newDemo;
        Application.LoadLevel(newDemo);
    }

    public virtual new string GetNewDemo()
    {
        string name = null;
        // The integer Range excludes its upper bound, so with eight names the index runs 0 through
        // 6.
        name = demoScenes[UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(demoScenes) - 1)];
        return name;
    }

    public virtual new void Main()
    {
    }
}
