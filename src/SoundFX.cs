/*
 * Plays sound effects by index from soundList through a single instance that Start stores in a
 * static field, so the static io calls work only after that Start has run. Pitch-sensitive sounds
 * enable Update, which keeps the pitch matched to Time.timeScale. Other sounds set the pitch back
 * to 1 and disable Update.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(AudioSource))]
public class SoundFX : MonoBehaviour
{
    [NonSerialized]
    public static float soundfxVol;
    [NonSerialized]
    private static SoundFX _this;
    public Type clip = typeof(AudioClip);
    public AudioClip[] soundList = new AudioClip[0];

    #region Methods

    public void Start()
    {
        _this = this;
        enabled = false;
    }

    public void Update()
    {
        audio.pitch = Time.timeScale;
    }

    public static void io(int nr, float vol)
    {
        _this._SoundFX(nr, vol, true);
    }

    public static void io(int nr, float vol, bool pitchSensitive)
    {
        _this._SoundFX(nr, vol, pitchSensitive);
    }

    public void _SoundFX(int nr, float vol, bool pitchSensitive)
    {
        // soundfxVol sets the source volume, and vol then scales each one-shot on top of it.
        audio.volume = soundfxVol;
        if (pitchSensitive)
        {
            audio.PlayOneShot(soundList[nr], vol);
            enabled = true;
        }
        else
        {
            audio.pitch = 1;
            enabled = false;
            audio.PlayOneShot(soundList[nr], vol);
        }
    }

    /// <summary>
    /// After the delay, the coroutine either plays the chosen clip at vol times soundfxVol or, when
    /// stop is true, stops the source.
    /// </summary>
    public IEnumerator _SoundPlay(int nr, float vol, float delay, bool stop)
    {
        if (!stop)
        {
            audio.volume = soundfxVol;
            yield return new WaitForSeconds(delay);
            audio.clip = soundList[nr];
            audio.volume = vol * soundfxVol;
            audio.Play();
        }
        else
        {
            yield return new WaitForSeconds(delay);
            audio.Stop();
        }

        yield break;
    }
    #endregion
}
