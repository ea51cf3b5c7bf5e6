/*
 * Serializable record pairing a level name with a float time.
 */
using System;

[Serializable]
public class levelTimes {
    public float levelTime;
    public string levelName;

    public levelTimes() {
    }
}
