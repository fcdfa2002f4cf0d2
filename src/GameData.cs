/*
 * Serializable snapshot that PlayerData fills and writes with BinaryFormatter and reads back on
 * load; gold is kept as a decimal string.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class GameData
{
    public string gold;
    public string time;
    public HouseSetings[] houseSet;
    public ManagersData[] managersData;
    public AchivmentsSetings[] achivmentsSetings;
    public BustersSetings[] bustersSetings;
    public int profitModifier;
    public int tapModifier;
}
