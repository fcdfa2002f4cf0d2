/*
 * Serializable description of one purchasable booster, with its class, name, message, price and
 * two reward values.
 */
using UnityEngine;

[System.Serializable]
public class BustersSetings {

    public enum BusterClass { PlusMoney, ProfitPlus, TapPlus, ResetAll }

    public BusterClass busterClass;

    public bool own;

    public float reward;
    public string rewardBig;

    public string prise;

    public string name;

    public string message;

    public BustersSetings(BusterClass busterClass, string name, string message, BigInteger prise, float reward, BigInteger rewardBig)
    {
        this.busterClass = busterClass;
        this.name = name;
        this.message = message;
        // Price and the big reward are stored as BigInteger text; ManagerCanvas reads manager
        // prices back the same way, with new BigInteger(string).
        this.prise = prise.ToString();
        this.reward = reward;
        this.rewardBig = rewardBig.ToString();
    }
}
