/*
 * Runs a shop panel that lists the boosters the player does not own, sells them for gold and
 * scrolls the list three rows per page. ManagerButton charges for a purchase, then calls
 * SetUPBusters to rebuild the list before telling GameManager to activate the bonus. SetUPBusters
 * stacks the unowned rows, formats their prices and texts, and works out the last page index. Up,
 * the swipe check in Update and the moveHolder coroutine share the moving flag, so only one page
 * scroll runs at a time. Every UI array is indexed by the same booster id as
 * PlayerData.instance.bustersSetings.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using Vector3 = UnityEngine.Vector3;
using UnityEngine.Analytics;

public class BustersManager : MonoBehaviour
{    
    public GameManager gameManager;

    public RectTransform Holder;



    public GameObject[] busters;
    public RectTransform[] managersRT;
    public Text[] prises, names, spec;
    public Image[] priseImage;
    public Image[] avatars;
    public Text[] trueBoosterName;
    public Sprite[] avatarsSprite;

    int curretNumbers;
    int curretlist;
    int maxLixt;

    public GameObject managerCanvasGO, upButton, downButton;

    /// <summary>
    /// Price suffixes, one per extra factor of 1000, used by SetUPBusters.
    /// </summary>
    char[] prefikses = { 'K', 'M', 'B', 'T', 'q', 'Q', 's', 'S', 'O', 'N', 'd', 'U', 'D' };


    void Start()
    {
        gameManager = GameManager.instance;
    }
    public void ManagerButton(int id)
    {  
       
        // The price is kept as a string and parsed each time; the ownership check stops a second
        // tap from charging again for the same booster.
        if (new BigInteger(PlayerData.instance.bustersSetings[id].prise) <= PlayerData.instance.gold && !PlayerData.instance.bustersSetings[id].own)
        {
            PlayerData.instance.gold = PlayerData.instance.gold - new BigInteger(PlayerData.instance.bustersSetings[id].prise);
            PlayerData.instance.bustersSetings[id].own = true;
            // Rebuilding first saves the new gold and ownership and hides the bought row before
            // the bonus is activated.
            SetUPBusters();
            gameManager.ActivateBonys(id);
        }
        
    }
    public void SetUPBusters()
    {
        curretlist = 0;
        // Stopping a running scroll keeps it from shifting the holder after it is reset to y 0
        // below; moving is cleared at the end of this method.
        StopAllCoroutines();
        Holder.localPosition = new Vector3(Holder.localPosition.x, 0, Holder.localPosition.z);
        // Rows are laid out 365 units apart from the top, so the first three unowned boosters sit
        // at 365, 0 and -365.
        float newY = 365;
        curretNumbers = 0;
        // Saving before loading makes the reload read back the current values, including a
        // purchase just made.
        PlayerData.instance.SaveData();
        PlayerData.instance.LoadData();
        for (int i = 0; i < PlayerData.instance.bustersSetings.Length; ++i)
        {
            if (!PlayerData.instance.bustersSetings[i].own)
            {
                busters[i].SetActive(true);
                managersRT[i].localPosition = new Vector3(0, newY, 0);
                newY = newY - (365);
                curretNumbers++;
                
                // The price image is greyed out while the player cannot afford the booster.
                if (new BigInteger(PlayerData.instance.bustersSetings[i].prise) > PlayerData.instance.gold)
                {
                    priseImage[i].color= new Color(0.5f, 0.5f, 0.5f);
                }
                else
                {
                    priseImage[i].color = new Color(1, 1, 1);
                }

                BigInteger prise = new BigInteger( PlayerData.instance.bustersSetings[i].prise);
                // Prices are divided by 1000 until below a million: 2,500,000 becomes 2500 with
                // prefix index 0, shown as "2500 K", while 999,999 is shown in full.
                if (prise >= 1000000)
                {
                    BigInteger shortPrise = prise;
                    int prefix = -1;
                    while (shortPrise >= 1000000)
                    {
                        shortPrise /= 1000;
                        prefix++;
                    }
                    prises[i].text = shortPrise.ToString() + ' ' + prefikses[prefix];
                }
                else
                {
                    prises[i].text = prise.ToString();
                }
                avatars[i].sprite = avatarsSprite[i];
                names[i].text = PlayerData.instance.bustersSetings[i].message;
                trueBoosterName[i].text = PlayerData.instance.bustersSetings[i].name;
                // Classes without a case leave the spec text unchanged.
                switch (PlayerData.instance.bustersSetings[i].busterClass)
                {
                    case BustersSetings.BusterClass.PlusMoney:
                        spec[i].text = "+" + GameManager.instance.AbbreviationGold(new BigInteger(PlayerData.instance.bustersSetings[i].rewardBig), 6) + " To money";
                        break;
                    case BustersSetings.BusterClass.ProfitPlus:
                        spec[i].text = "+" + PlayerData.instance.bustersSetings[i].reward.ToString() + "% TO INCOME";
                        break;
                    case BustersSetings.BusterClass.ResetAll:
                        spec[i].text = "+" + PlayerData.instance.bustersSetings[i].reward.ToString() + " TO tap income";
                        break;
                    case BustersSetings.BusterClass.TapPlus:
                        spec[i].text = "+" + PlayerData.instance.bustersSetings[i].reward.ToString() + "% TO tap INCOME";
                        break;
                }
            }
            else
            {
                busters[i].SetActive(false);
            }
        }
        // Pages hold three rows each. For example, 7 unowned boosters give page indexes 0 to 2,
        // and 6 give 0 and 1.
        maxLixt = (curretNumbers + 2) / 3 - 1;
        ButtonControll();
        moving = false;
        // moveHolder waits with WaitForSeconds, which uses scaled time, so a time scale of zero
        // would stall the scroll.
        Time.timeScale = 1;
    }

    /// <summary>
    /// Passing true goes back one page and false goes forward one; either call is ignored during a
    /// scroll or at the first or last page.
    /// </summary>
    public void Up(bool up)
    {
        if (!moving)
        {
            if (up)
            {
                if (curretlist > 0)
                {
                    curretlist--;
                    moving = true;
                    StartCoroutine(moveHolder(-1));
                    
                }
            }
            else
            {
                if (curretlist < maxLixt)
                {
                    curretlist++;
                    moving = true;
                    StartCoroutine(moveHolder(1));
                   
                }
            }
        }
    }

    /// <summary>
    /// With no unowned boosters, maxLixt is (0 + 2) / 3 - 1 = -1, so both buttons are hidden.
    /// </summary>
    void ButtonControll()
    {
        if (curretlist <= 0)
        {
            upButton.SetActive(false);
        }
        else
        {
            upButton.SetActive(true);
        }
        if (curretlist >= maxLixt)
        {
            downButton.SetActive(false);
        }
        else
        {
            downButton.SetActive(true);
        }
    }
    /// <summary>
    /// Twenty-five steps of 43.8 units add up to 1095, which is three rows of 365, so one call
    /// moves exactly one page in about one second.
    /// </summary>
    IEnumerator moveHolder(int up)
    {
        int i = 0;
        while (i < 25)
        {
            Holder.localPosition = new Vector3(Holder.localPosition.x, Holder.localPosition.y + (43.8f * up), Holder.localPosition.z);
            yield return new WaitForSeconds(0.04f);
            i++;
        }
        moving = false;
        ButtonControll();
    }

    bool moving;
    private void Update()
    {
        // A swipe counts only with exactly one touch and while no scroll is running.
        if (!moving && Input.touchCount == 1)
        {
           
           

            if (Input.GetMouseButtonDown(0))
            {
                startTouchPosition = Input.mousePosition;
            }

            if (Input.GetMouseButtonUp(0))
            {
                // Screen y grows upward, so a finger moved more than 150 pixels down goes to the
                // previous page and one moved up goes to the next.
                if(startTouchPosition.y - Input.mousePosition.y>150)
                {
                    Up(true);
                }
                if (startTouchPosition.y - Input.mousePosition.y < -150)
                {
                    Up(false);
                }
            }
        }
    }

    /// <summary>
    /// Set when the press starts and compared with the release position in Update.
    /// </summary>
    Vector3 startTouchPosition;
   

}
