/*
 * Plays music on the attached AudioSource and counts each song's length down in Update. Outside
 * the main menu, songs alternate with silent gaps of one to three minutes. Start waits a second,
 * then either sets looping in the main menu or starts song 1 in scenes with an index below 2, and
 * applies the stored music volume. NewSong draws unplayed songs through SelectSong and the played
 * flags, and SetVolume pauses everything at near-zero volume.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(AudioSource))]
public class Radio : MonoBehaviour
{
    public AudioClip clip;
    public bool[] played;
    private int playedCount;
    public AudioClip[] songList;
    public AudioClip[] addedList;
    public int selectedSong = 0;
    public int[] songLengths;
    public float songTime;
    private bool runSong = true;
    private UnityEngine.Random myRnd;
    public bool playAllways = false;
    private bool pausedLast = true;

    #region Methods

    public IEnumerator Start()
    {
        audio.loop = false;
        runSong = false;
        songTime = 1;
        enabled = false;

        yield return new WaitForSeconds(1);

        if (Application.loadedLevelName == "MainMenu")
        {
            playAllways = true;
            audio.loop = true;
        }
        else if (Application.loadedLevel < 2)
            NewSong(1);

        SetVolume(((PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain))).currentPlayer.playerSystemSettings.musicVolume);
        yield break;
    }

    public void Update()
    {
        // A looping clip, as in the main menu, never ends, so it is not counted down.
        if (runSong && !audio.loop)
        {
            // Dividing by timeScale counts real seconds, so slow motion does not stretch a song.
            // At timeScale 0.5, each frame removes twice its scaled delta.
            songTime -= Time.deltaTime * (1 / Time.timeScale);

            if (songTime < 0)
            {
                runSong = false;
                audio.Stop();
                NewSong(0);
            }
        }
    }

    public void NewSong(int number)
    {
        enabled = true;
        ((GameMain)GameObject.Find("SYSTEM").GetComponent(typeof(GameMain))).UnLoadTest();

        if (number == 0)
        {
            if (!playAllways)
            {
                // pausedLast alternates the output. After a song, the clip is cleared and a 60 to
                // 180 second silence is timed instead. After a silence, this flag resets and a
                // song plays.
                if (!pausedLast)
                {
                    audio.clip = null;
                    songTime = UnityEngine.Random.Range(60f, 180f);
                    runSong = true;
                    pausedLast = true;
                    return;
                }
                else
                    pausedLast = false;
            }

            selectedSong = SelectSong();
            audio.clip = clip = songList[selectedSong];

            // Once playedCount reaches Length - 1, every played flag is cleared and the count
            // restarts at 1, before the newly chosen song is marked.
            if (playedCount >= songLengths.Length - 1)
            {
                for (int i = 0; i < songLengths.Length; i++)
                {
                    played[i] = false;
                    playedCount = 1;
                }
            }

            played[selectedSong] = true;
            // songLengths holds each song's length in whole seconds, indexed in the same order as
            // songList.
            songTime = (float)songLengths[selectedSong];
        }
        else
        {
            audio.clip = clip = songList[number];
            songTime = (float)songLengths[number];
        }

        runSong = true;
        audio.Play();
    }

    public int SelectSong()
    {
        int song = 0;

        // The clock ticks are cast to int, which keeps only their low 32 bits as the seed.
        UnityEngine.Random.seed = (int)(DateTime.Now.Ticks);
        // Up to Length + 1 draws are tried. If all of them land on played songs, the last draw is
        // returned anyway and playedCount is not raised.
        for (int i = 0; i <= songLengths.Length; i++)
        {
            // The exclusive upper bound keeps song within 1 to Length-1.
            song = UnityEngine.Random.Range(1, songLengths.Length);
            if (!played[song])
            {
                playedCount += 1;
                return song;
            }
        }
        return song;
    }

    public void SetVolume(float newVolume)
    {
        audio.volume = newVolume;
        ((PlayerMain)GameObject.Find("SYSTEM").GetComponent(typeof(PlayerMain))).currentPlayer.playerSystemSettings.musicVolume = newVolume;
        // Volumes of 0.099 or less count as muted, so playback pauses and Update stops. Raising
        // the volume again resumes playback only if runSong was false.
        if (newVolume <= 0.099f)
        {
            runSong = false;
            audio.Pause();
            enabled = false;
        }
        else if (!runSong)
        {
            runSong = true;
            audio.Play();
            enabled = true;
        }
    }

    public void StopRadio()
    {
        audio.Pause();
        enabled = false;
    }

    public void StartRadio()
    {
        audio.Play();
        enabled = true;
    }

    #endregion
}
