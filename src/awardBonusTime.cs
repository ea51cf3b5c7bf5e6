/*
 * Serializable holder for bronze, silver and gold time thresholds as whole numbers.
 */
using System;

[Serializable]
public class awardBonusTime {
    public int bronzeTime;
    public int silverTime;
    public int goldTime;

    public awardBonusTime() {
    }
}
