/*
 * Serializable record of one achievement goal: its type, target count and message; the constructor
 * leaves nowCount and have at their defaults, zero and false.
 */
using UnityEngine;

[System.Serializable]
public class AchivmentsSetings
{
    public enum AchivmentType { ownHouses, housesUpgrades, ownManagers, ownBusters, goldCount};

    public AchivmentType achivmentType;

    public int count;

    public int nowCount;
    public string message;

    public bool have;

    public AchivmentsSetings(AchivmentType achivmentType,int count, string message)
    {
        this.achivmentType = achivmentType;

        this.count = count;
        this.message = message;
    }
}
