/*
 * Shows the manager list used both to buy managers and to seat them in a slot of the current
 * district. SetUPManagers opens the list for a slot, or -1 to only buy, frees whatever manager sat
 * in that slot, then lays out every manager whose district is -1 in a column of 300-unit rows.
 * ManagerButton buys or seats the tapped manager and rebuilds the list with -1, so after one seat
 * further taps only buy. curretPlace is shared by these methods; the UI arrays are indexed in step
 * with PlayerData.instance.managersData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ManagerCanvas : MonoBehaviour
{

    public GameManager gameManager;

    public RectTransform Holder;

    public GameObject[] managers;
    public RectTransform[] managersRT;

    public Text[] prises;
    public Text[] names;
    public Text[] spec;
    public Image[] avatars;

    public Image[] priseImage;

    public Sprite[] avatarsSprite;

    int curretNumbers;
    int curretlist;
    int maxLixt;

    public GameObject managerCanvasGO;

    public GameObject upButton;
    public GameObject downButton;

    /// <summary>
    /// Suffixes for each factor of 1000 past the first, used by the price formatting in
    /// SetUPManagers.
    /// </summary>
    char[] prefikses = new char[] { 'K', 'M', 'B', 'T', 'q', 'Q', 's', 'S', 'O', 'N', 'd', 'U', 'D' };

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameManager.instance;
        avatarsSprite = gameManager.managersSprines;
    }

    int curretPlace = -1;


    /// <summary>
    /// Unseats the manager sitting in curretPlace of the current district by setting both of its
    /// fields to -1, then recomputes bonuses and avatars.
    /// </summary>
    void DelManager()
    {
        for (int i = 0; i < PlayerData.instance.managersData.Length; i++)
        {
            if (PlayerData.instance.managersData[i].curretDistrict == gameManager.curretDistrict &&
                PlayerData.instance.managersData[i].curretPlace == curretPlace)
            {
                PlayerData.instance.managersData[i].curretDistrict = -1;
                PlayerData.instance.managersData[i].curretPlace = -1;
            }
        }
        gameManager.SetManagerBonuses();
        gameManager.SetMangersAvatars();
    }


    public void ManagerButton(int id)
    {
        // Place -1 is buy-only: an affordable, unowned manager is paid for and marked owned, and
        // the method returns before the bonus refresh.
        if (curretPlace == -1)
        {
            if(new BigInteger(PlayerData.instance.managersData[id].prise) <= PlayerData.instance.gold)
            {
                if (!PlayerData.instance.managersData[id].own)
                {
                    PlayerData.instance.gold -= new BigInteger(PlayerData.instance.managersData[id].prise);
                    PlayerData.instance.managersData[id].own = true;

                    SetUPManagers(-1);
                }
            }
            return;
        }


        if (PlayerData.instance.managersData[id].own)
        {
            PlayerData.instance.managersData[id].curretDistrict = gameManager.curretDistrict;
            PlayerData.instance.managersData[id].curretPlace = curretPlace;

            PlayerData.instance.SaveData();
            SetUPManagers(-1);
        }
        else
        {
            if(new BigInteger(PlayerData.instance.managersData[id].prise) <= PlayerData.instance.gold)
            {
                PlayerData.instance.gold -= new BigInteger(PlayerData.instance.managersData[id].prise);
                PlayerData.instance.managersData[id].own = true;

                PlayerData.instance.managersData[id].curretDistrict = gameManager.curretDistrict;
                PlayerData.instance.managersData[id].curretPlace = curretPlace;
                PlayerData.instance.SaveData();
                SetUPManagers(-1);
            }

        }

        gameManager.SetManagerBonuses();
        gameManager.SetMangersAvatars();
    }

    public void SetUPManagers(int place)
    {
        curretPlace = place;
        // Clears the slot first, so its old manager gets district -1 and shows up in the list
        // built below.
        DelManager();



        curretlist = 0;

        Holder.localPosition = new Vector3(Holder.localPosition.x, 0, Holder.localPosition.z);
        float newY = 300;

        curretNumbers = 0;
        PlayerData.instance.SaveData();
        PlayerData.instance.LoadData();
        for (int i = 0; i < PlayerData.instance.managersData.Length; i++)
        {
            if(PlayerData.instance.managersData[i].curretDistrict == -1)
            {
                managers[i].SetActive(true);
                managersRT[i].localPosition = new Vector3(0, newY, 0);
                newY -= 300;
                curretNumbers += 1;

                if (!PlayerData.instance.managersData[i].own)
                {
                    if (new BigInteger(PlayerData.instance.managersData[i].prise) > PlayerData.instance.gold)
                    {
                        priseImage[i].color = new Color(0.5f, 0.5f, 0.5f);
                    }
                    else
                    {
                        priseImage[i].color = new Color(1, 1, 1);
                    }

                    BigInteger prise = new BigInteger(PlayerData.instance.managersData[i].prise);

                    // Prices of a million or more lose three digits per step until below a
                    // million: 2,500,000 becomes 2500 with prefix 0, shown as "2500 K", and
                    // 3,000,000,000 becomes 3000 with prefix 1, "3000 M".
                    if (prise >= 1000000)
                    {
                        BigInteger shortPrise = prise;
                        int prefix = -1;

                        while (shortPrise >= 1000000)
                        {
                            shortPrise /= 1000;
                            prefix++;
                        }

                        prises[i].text = shortPrise.ToString() + " " + prefikses[prefix];
                    }
                    else
                    {
                        prises[i].text = prise.ToString();
                    }

                    
                }
                else
                {
                    // Owned but unseated managers show ACTIVATE, as tapping one while a slot is
                    // open seats it at no cost.
                    prises[i].text = "ACTIVATE";
                }
                names[i].text = PlayerData.instance.managersData[i].name;
                avatars[i].sprite = gameManager.managersSprines[PlayerData.instance.managersData[i].portret];

                // spech 0 is an income bonus and any other value a major upgrade discount; only
                // speschPlus modulo 100 is shown, so 125 reads as 25%.
                if(PlayerData.instance.managersData[i].spech == 0)
                {
                    spec[i].text = "+" + (PlayerData.instance.managersData[i].speschPlus % 100).ToString() + "% TO INCOME";
                }
                else
                {
                    spec[i].text = "-" + (PlayerData.instance.managersData[i].speschPlus % 100).ToString() + "% TO MAJOR UPGRADE COST";
                }
                
            }
            else
            {
                managers[i].SetActive(false);
            }
        }

        // Pages of three rows. Seven listed managers give 9/3 - 1 = 2, so pages 0 to 2.
        maxLixt = (curretNumbers + 2) / 3 - 1;

        ButtonControll();

        moveNow = false;

        Time.timeScale = 1;
    }

    bool moveNow;

    /// <summary>
    /// true goes one page back and false one page forward; moveNow drops taps and swipes while a
    /// move runs, and the page number changes before the move starts.
    /// </summary>
    public void Up(bool up)
    {
        if (!moveNow)
        {
            if (up)
            {
                if(curretlist > 0)
                {
                    curretlist -= 1;
                    moveNow = true;
                    StartCoroutine(moveHolder(-1));
                }
            }
            else
            {
                if(curretlist < maxLixt)
                {
                    curretlist += 1;
                    moveNow = true;
                    StartCoroutine(moveHolder(1));
                }
            }
        }
    }

    /// <summary>
    /// Called after a list is built and after each move ends, so the buttons match the page just
    /// reached.
    /// </summary>
    void ButtonControll()
    {
        if(curretlist <= 0)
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

    Vector3 startTouchPosition;

    /// <summary>
    /// Moves the holder 36 units per step for 25 steps, 900 units or three 300-unit rows, over
    /// about a second; up -1 lowers it to show the page above.
    /// </summary>
    IEnumerator moveHolder(int up)
    {
        for (int i = 0; i < 25; i++)
        {
            Holder.localPosition = new Vector3(Holder.localPosition.x, Holder.localPosition.y + (36 * up), Holder.localPosition.z);
            yield return new WaitForSeconds(0.04f);
        }

        moveNow = false;

        ButtonControll();
    }

    /// <summary>
    /// Reads mouse button events, which Unity also raises for a single touch by default; the check
    /// runs only with exactly one touch down.
    /// </summary>
    private void Update()
    {
        if (!moveNow && Input.touchCount == 1)
        {
            if (Input.GetMouseButtonDown(0))
            {
                startTouchPosition = Input.mousePosition;
            }

            if (Input.GetMouseButtonUp(0))
            {
                // Screen y grows upward, so a finger that moved down more than 150 pixels goes
                // back a page and one that moved up more than 150 goes forward.
                if (startTouchPosition.y - Input.mousePosition.y > 150)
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
}
