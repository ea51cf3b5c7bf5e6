/*
 * Turns off the first child Light after flashTime seconds, then destroys the whole object seven
 * seconds later.
 */
using UnityEngine;

using System;

using System.Collections;

[Serializable]
public class FireWorksExploder : MonoBehaviour
{
    public float flashTime;
    public FireWorksExploder()
    {
    }

    public virtual new IEnumerator Start()
    {
        Light light = (Light)GetComponentInChildren(typeof(Light));
        yield return new WaitForSeconds(flashTime);
        light.enabled = false;
        yield return new WaitForSeconds(7f);
        UnityEngine.Object.Destroy(gameObject);
    }

    public virtual new void Main()
    {
    }
}
