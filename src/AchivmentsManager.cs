/*
 * Shows achievement rows as pages of three and scrolls between pages by buttons or vertical
 * swipes. SetUPBusters saves and reloads player data, lays each achievement's row 300 units apart
 * under Holder, colours achieved ones green, fills in their name and goal text, and works out the
 * last page index. Up and Update ask for page changes. A coroutine then slides Holder one page at
 * a time; moveNow blocks new requests until it ends, and ButtonControll hides the arrows at the
 * first and last page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class AchivmentsManager : MonoBehaviour {
    // Use this for initialization
    void Start () {
        gameManager = GameManager.instance;
       
    }
    public GameManager gameManager;
    char[] prefikses = new char[] {
       'K','M','B','T',
   'q','Q','s','S','O','N','d','U','D'};
    public RectTransform Holder;
    public GameObject[] busters;
    public RectTransform[] managersRT;
    public Image[] ImageAchive;
    public Text[] names;
    public Text[] spec;
    /// <summary>
    /// busters, managersRT, ImageAchive, names and spec must each hold at least as many elements as
    /// achivmentsSetings, since the loop indexes all of them with the same i.
    /// </summary>
    public void SetUPBusters(){
        curretlist= 0;
// Puts the scroll back at the first page, matching curretlist = 0 above.
Holder.localPosition = new Vector3(Holder.localPosition.x, 0, Holder.localPosition.z);
        // Rows sit at y = 300, 0, -300 and so on, so three rows span 900 units, the distance one
        // page slide covers.
        float y = 300;
        curretNumbers = 0;
        PlayerData.instance.SaveData();
          PlayerData.instance.LoadData();
        for (int i = 0; i < PlayerData.instance.achivmentsSetings.Length; i++)
        {
            
            busters[i].SetActive(true);
            managersRT[i].localPosition = new Vector3(0, y, 0);
            y -= 300;
            curretNumbers++;
          
                if (PlayerData.instance.achivmentsSetings[i].have)
                {
                    ImageAchive[i].color = new Color(0.1f, 1f, 0.1f);
                }
                else
                {
                    ImageAchive[i].color = new Color(1, 1, 1);
                }
                names[i].text = PlayerData.instance.achivmentsSetings[i].message;
                switch (PlayerData.instance.achivmentsSetings[i].achivmentType)
                {
                    case AchivmentsSetings.AchivmentType.goldCount :
                        spec[i].text = "accumulate "+  PlayerData.instance.achivmentsSetings[i].count.ToString() + " money";
                        break;
                     case AchivmentsSetings.AchivmentType.housesUpgrades :
                        spec[i].text =  "upgrade " +  PlayerData.instance.achivmentsSetings[i].count.ToString() +" houses";
                        break;
                        case AchivmentsSetings.AchivmentType.ownBusters :
                        spec[i].text =  "Own " +  PlayerData.instance.achivmentsSetings[i].count.ToString() + " booster";
                        break;
                        case AchivmentsSetings.AchivmentType.ownHouses :
                        spec[i].text =  "Own " +  PlayerData.instance.achivmentsSetings[i].count.ToString() + " business";
                        break;
                        case AchivmentsSetings.AchivmentType.ownManagers :
                        spec[i].text =  "Own " +  PlayerData.instance.achivmentsSetings[i].count.ToString() + " managers";
                        break;
                }
            
          
        }
        // Pages of three rows: 7 rows give pages 0 to 2, and 6 rows pages 0 and 1.
        maxLixt = (curretNumbers + 2) / 3 - 1;
        ButtonControll();
        // WaitForSeconds in moveHolder runs on scaled time, so with a time scale of zero the page
        // slide would never finish.
        Time.timeScale = 1;
        moveNow = false;
    }
    int curretNumbers;
    int curretlist;
    int maxLixt;
    bool moveNow;
    public GameObject managerCanvasGO;
    public void Up (bool up)
    {
        if (!moveNow)
        {
            if (up)
            {
                if (curretlist > 0)
                {
                    curretlist--;
                    moveNow = true;
                    // A direction of -1 lowers Holder, bringing the rows above back into view.
                    StartCoroutine( moveHolder(-1));
                }
            }
            else
            {
                if (curretlist < maxLixt)
                {
                    curretlist++;
                    moveNow = true;
                    StartCoroutine(moveHolder(1));
                }
            }
        }
    }
    public GameObject upButton;
    public GameObject downButton;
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
    IEnumerator moveHolder(int up)
    {
        // 25 steps of 36 units move Holder 900 units, exactly one page of three 300-unit rows, in
        // about one second (25 × 0.04 s).
        for (int i = 0; i < 25; i++)
        {
            Holder.localPosition = new Vector3(Holder.localPosition.x, Holder.localPosition.y + (36 * up), Holder.localPosition.z);
            yield return new WaitForSeconds(0.04f);
        }
        // moveNow is cleared only here, so page requests during a slide are ignored and the page
        // index stays in step with Holder's position.
        moveNow = false;
        ButtonControll();
    }
    Vector3 startTouchPosition;
    void Update () {
        if (!moveNow)
        {
            // A swipe counts only with exactly one touch, and it is read through the mouse-button
            // calls that Unity also raises for the first touch.
            if (Input.touchCount == 1)
            {
                if(Input.GetMouseButtonDown(0))
                {
                    startTouchPosition = Input.mousePosition;
                }
                if (Input.GetMouseButtonUp(0))
                {
                    // Screen y grows upward, so a positive difference means the finger moved down
                    // more than 150 pixels, which goes back a page; a move up of more than 150
                    // pixels goes forward a page.
                    if (startTouchPosition.y - Input.mousePosition.y > 150)
                    {
                        Up(true);
                    }
                    if(startTouchPosition.y - Input.mousePosition.y < -150)
                    {
                        Up(false);
                    }
                }
            }
        }
	}
}
