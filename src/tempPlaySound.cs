/*
 * Plays the attached AudioSource once, hold seconds after the object starts.
 */
using System.Collections;
using UnityEngine;
[System.Serializable] [RequireComponent(typeof(AudioSource))] public class tempPlaySound : MonoBehaviour
{
    public tempPlaySound() {}
    public float hold;
    public virtual IEnumerator Start()
    {
        // The delay is in scaled time.
        yield return new WaitForSeconds(hold);
        audio.Play();
    }

}
