using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Written through GameData with BinaryFormatter, so renaming or retyping fields breaks existing
/// save files.
/// </summary>
[Serializable]
public class HouseSetings  {

    public bool own;
    public int district; //district number
    public int number; //house number in the district list
    /// <summary>
    /// Money fields hold BigInteger decimal strings, e.g. "7500", as built in
    /// PlayerData.LoadDefault.
    /// </summary>
    public string prise; //current house prise
    public string priseUp;//house prise up-prise
    public string rent; //current house rent
    public int upgradeLVL;//current house lvl

    public HouseSetings(bool own, int district, int number, string prise, string priseUp, string rent, int upgradeLVL)
    {
        this.own = own;
        this.district = district;
        this.number = number;
        this.prise = prise;
        this.priseUp = priseUp;
        this.rent = rent;
        this.upgradeLVL = upgradeLVL;
    }
}

/// <summary>
/// Serialized inside GameData like HouseSetings; the same save-compatibility rule applies.
/// </summary>
[Serializable]
public class ManagersData
{
    public bool own;
    /// <summary>
    /// Defaults use -1 here and in curretPlace while own is false.
    /// </summary>
    public int curretDistrict;//district number
    public int portret;//0-9 number of portrait picture
    public string name;//name of manager
    public string prise; //prise
    public PlayerData.mangersEnum spech; //special buff//0-plusRents; 1-mainys; 
    public int speschPlus;
    public int curretPlace; //place in manager list

    public ManagersData(bool own, int curretDistrict, int portret, string name, string prise, PlayerData.mangersEnum spech, int speschPlus, int curretPlace)
    {
        this.own = own;
        this.curretDistrict = curretDistrict;
        this.portret = portret;
        this.name = name;
        this.prise = prise;
        this.spech = spech;
        this.speschPlus = speschPlus;
        this.curretPlace = curretPlace;
    }
}
