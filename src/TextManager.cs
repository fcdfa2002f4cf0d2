/*
 * Pools the floating rent labels and the coin sprites. Each show call moves the last free item
 * into the alive list and starts it. When its lifetime ends, the item calls RemoveFromList or
 * RemoveFromListGoldSprite, which moves it back, so an item sits in only one list as long as only
 * these methods move it. An empty free list drops the request.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextManager : MonoBehaviour
{
    [SerializeField]
    public List<RentText> oFFrentTexts = new List<RentText>();
    public List<RentText> AliverentTexts = new List<RentText>();

    public List<RentGoldSprite> offRentSprite = new List<RentGoldSprite>();
    public List<RentGoldSprite> aliveRentSprite = new List<RentGoldSprite>();

    /// <summary>
    /// Per-house direction offsets read by RentGoldSprite.StartSprite for house ids 0, 2, 3, 5, 6,
    /// 8 and -1.
    /// </summary>
    public Vector3 offset0;
    public Vector3 offset2;
    public Vector3 offset3;
    public Vector3 offset5;
    public Vector3 offset6;
    public Vector3 offset8;
    public Vector3 offset_1;
    public Camera mainCamera;

    public void ShowRentText(Vector3 homePoz, string text, bool crit, bool minus )
    {
        if (oFFrentTexts.Count > 0)
        {
            RentText item = oFFrentTexts[oFFrentTexts.Count - 1];
            oFFrentTexts.Remove(item);
            AliverentTexts.Add(item);
            // Negative amounts stay on screen longer: 1 to 1.2 seconds, against 0.6 to 0.8
            // otherwise.
            if(minus==false)
                item.StartText(text, homePoz, Random.Range(0.6f, 0.8f), crit, minus);
            else
                item.StartText(text, homePoz, Random.Range(1f, 1.2f), crit, minus);
        }
    }

    public void RemoveFromList(RentText rt)
    {
        AliverentTexts.Remove(rt);
        oFFrentTexts.Add(rt);
    }

    public void ShowRentGoldSprite(Vector3 homePoz, int houseID)
    {
        if (offRentSprite.Count > 0)
        {
            RentGoldSprite item = offRentSprite[offRentSprite.Count - 1];
            offRentSprite.Remove(item);
            aliveRentSprite.Add(item);
            item.StartSprite(homePoz, Random.Range(1f, 2f), houseID);
        }
    }

    public void ShowCarnavalGoldSprite(Vector3 homePoz, Vector3 clounTransform)
    {
        if (offRentSprite.Count > 0)
        {
            RentGoldSprite item = offRentSprite[offRentSprite.Count - 1];
            offRentSprite.Remove(item);
            aliveRentSprite.Add(item);
            // Starts one unit above the house and lives 0.5 to 0.6 seconds.
            item.StartSpriteCarnaval(homePoz + Vector3.up, Random.Range(0.5f, 0.6f), clounTransform);
        }
    }

    public void RemoveFromListGoldSprite(RentGoldSprite rt)
    {
        aliveRentSprite.Remove(rt);
        offRentSprite.Add(rt);
    }
}
