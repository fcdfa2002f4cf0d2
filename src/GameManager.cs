/*
 * Runs the core loop of an idle property game. Every second, Update credits rent from the owned
 * houses of all three districts to PlayerData.instance.gold. Taps on the main home add rent with a
 * random critical, and buying or upgrading a house spends gold and rewrites its price and rent
 * strings. Houses sit in one flat PlayerData array with eight slots per district, so the global
 * index is district * 8 + slot, while the eight-entry UI arrays show only curretDistrict. Losing
 * focus or quitting stores the local time, and the next start or return of focus pays offline
 * income from it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;

public class GameManager : MonoBehaviour {
    
    /// <summary>
    /// Singleton reference, assigned in Awake.
    /// </summary>
    public static GameManager instance;
    public GameObject CameraGO;
    public TextManager textManager;
    public CarManager carManager;
    public PredatorsManager predatorManager;
    public MusicManager musicManager;
    public TapEffectManager tapEffectManagerScript;
    /// <summary>
    /// moveDistrict keeps curretDistrict within 0..maxDistrict, and the three-entry manager bonus
    /// arrays are indexed by district, so both must agree.
    /// </summary>
    public int maxDistrict = 2;
    /// <summary>
    /// Indexed by global house index (district * 8 + slot) in Rent, while ownHouse is indexed by
    /// district.
    /// </summary>
    public HouseSceneHolder[] homesGO;
    public HouseSceneHolder[] ownHouse;
    public int[] lvlHouseForNextViw;
    public GameObject cameraHolder;
    /// <summary>
    /// Selects which eight houses the UI shows; moveDistrict changes it as soon as the camera move
    /// starts.
    /// </summary>
    public int curretDistrict = 0;
    public GameObject[] homesButton;
    public Text[] homesButtonPriseText;
    public Text[] homesButtonRentText;
    public Button[] upgradesButton;
    public Scrollbar[] homesScrolbars;
    public Slider[] homesSliderProgerss;
    public Text PlayerGoldText;
    public Text PlayerGoldText1;
    public Text PlayerGoldText2;
    public GameObject HomesButtonsCanvas;
    public GameObject BonusButton;
    public GameObject BonusCanvas;
    public Text bonusCanvasText;
    /// <summary>
    /// tapBonus is the number of Rent calls per tap in MainHomeButton, and rentBonus multiplies
    /// every rent formula; both are 1 normally and 2 during a running bonus.
    /// </summary>
    public int tapBonus = 1;
    public BigInteger rentBonus = 1;
    public Sprite[] managersSprines;
    Bonus bonus;
    public Button earnButton;
    public GameObject earnOfftext;
    public Text bonusText;
    float camSpeed = 1;
    /// <summary>
    /// Per-district percentages where 100 means x1; Awake and SetManagerBonuses replace these
    /// initial values.
    /// </summary>
    public BigInteger[] managerRentBonyses = { 10, 10, 10 };
    public BigInteger[] managerSaleBonyses = { 10, 10, 10 };
    /// <summary>
    /// Index 0 marks one division by 1000 and each later letter one more factor of 1000.
    /// </summary>
    char[] prefikses = { 'K', 'M', 'B', 'T', 'q', 'Q', 's', 'S', 'O', 'N', 'd', 'U', 'D' };
    /// <summary>
    /// Gold credited by ticks and taps since the last once-per-second tick; Update shows it, then
    /// resets it to zero.
    /// </summary>
    BigInteger secAgoGold = 0;
    /// <summary>
    /// Blocks new district moves while the Move coroutine runs.
    /// </summary>
    bool moveNow = false;
    public GameObject lockImage;
    /// <summary>
    /// True while the current district has no owned house; it keeps the tap hint arrow hidden.
    /// </summary>
    bool lockDictrict = false;
    public GameObject ArowsGO;
    public Image[] managersAvatars;
    public Sprite emtiSprite;
    /// <summary>
    /// Seconds since the last rent tick (0 to about 1); it also sets the fill of the house
    /// scrollbars.
    /// </summary>
    float secTimer = 0;
    /// <summary>
    /// Grows only while no bonus is active; every 10 seconds it triggers a new bonus offer.
    /// </summary>
    float bonusTimer = 0;
    Vector3 startTouchPosition;
    public bool pause = false;
    public bool bonusGive = false;
    public Text PlayerPerSecGoldText;
    public GameObject ToHomeTapArow;

    /// <summary>
    /// Seconds since the last main home tap; after 3 seconds Update shows the tap hint arrow.
    /// </summary>
    private float tapTimer = 0;

    public Text reverdText;
    public GameObject revardCanvas;

    public void RateUs()
    {
        TalroDor.VSRATE.RateUsManager.ShowRateUsMessage();
    }

    private void OnEnable()
    {
        // Clearing the listeners first keeps EarnButton from being registered twice when the
        // object is enabled again.
        earnButton.onClick.RemoveAllListeners();
        earnButton.onClick.AddListener(EarnButton);
        // Every subscription here is removed in OnDisable, so a disabled manager does not receive
        // completion events.
        GMHZ_Show.IncentivizedComplited += ActiveBonus;
    }

    private void OnDisable()
    {
        GMHZ_Show.IncentivizedComplited -= ActiveBonus;
    }

    public void EarnButton()
    {
        // A completed incentivized ad raises IncentivizedComplited, which runs ActiveBonus.
        GMHZ_Show.Instance.ShowIncentivized();
    }

    /// <summary>
    /// Applies whichever bonus GiveBonus last rolled; the field starts as tap_x2, the first enum
    /// member. While bonusGive is set, further calls are ignored, so a second completion neither
    /// stacks the multiplier nor starts a second countdown.
    /// </summary>
    public void ActiveBonus()
    {
        if (!bonusGive)
        {
            bonusGive = true;
            musicManager.SetUpMusic(true);
            BonusButton.SetActive(true);
            if (bonus == Bonus.rent_x2)
            {                
                rentBonus = 2;
                StartCoroutine(BonusCarutine(60));
            }
            else
            {
                tapBonus = 2;
                StartCoroutine(BonusCarutine(60));
            }
        }
    }

    

    /// <summary>
    /// The countdown decrements before displaying, so the first text is "59sec" for time 60. At the
    /// end both multipliers go back to 1, whichever one was doubled.
    /// </summary>
    IEnumerator BonusCarutine(int time)
    {

        while (time > 0)
        {
            time--;
            bonusText.text = time.ToString() + "sec";
            yield return new WaitForSeconds(1.0f);
        }
        rentBonus = 1;
        tapBonus = 1;
        bonusGive = false;
        musicManager.SetUpMusic(false);
        BonusButton.SetActive(false);
    }

    /// <summary>
    /// Only picks and advertises a bonus; nothing takes effect until ActiveBonus.
    /// </summary>
    void GiveBonus()
    {
        // Random.Range with float bounds returns a float in 0..10, so each bonus type has about an
        // even chance.
        if (UnityEngine.Random.Range(0, 10f) > 5f)
        {
            bonus = Bonus.rent_x2;
            bonusCanvasText.text = "Double the income for 60 seconds";
        }
        else
        {
            bonus = Bonus.tap_x2;
            bonusCanvasText.text = "Each tap brings 2 times more income for 60 seconds";
        }
        BonusButton.SetActive(true);
        bonusText.text = "BONUS";
    }

    /// <summary>
    /// The offer canvas opens only when no bonus is running.
    /// </summary>
    public void ClikBonusButton()
    {
        if (!bonusGive)
        {
            BonusCanvas.SetActive(true);
            BonusButton.SetActive(false);
        }
    }
    #region Home buttonControll

    public void HomeButton(int homeID)
    {
        if (homesButton[homeID].activeInHierarchy)
        {
            homesButton[homeID].SetActive(false);
        }
        else
        {
            homesButton[homeID].SetActive(true);
        }
    }

    /// <summary>
    /// id is the slot 0..7 in the current district and is converted to the global house index.
    /// Prices and rents are decimal strings that are parsed into BigInteger on every use.
    /// </summary>
    public void UpgradeButton(int id)
    {
        
        id = id + curretDistrict * 8;
        if (PlayerData.instance.houseSet[id].own)
        {
            //Upgrade
            if (PlayerData.instance.gold >= new BigInteger(PlayerData.instance.houseSet[id].priseUp))
            {
                PlayerData.instance.gold = PlayerData.instance.gold - new BigInteger(PlayerData.instance.houseSet[id].priseUp);
                // The branch is chosen from the level before the increment. Normally the price
                // doubles. The upgrade taken at level 9, 19 and so on multiplies it by 1000 /
                // saleBonus (x10 at 100%). The next one, at level 10, 20 and so on, divides it by
                // 5. Example: 100 at lvl 8 becomes 200, then 2000 at lvl 9, then 400 at lvl 10.
                if (PlayerData.instance.houseSet[id].upgradeLVL % 10 == 0 && PlayerData.instance.houseSet[id].upgradeLVL != 0)
                {
                    PlayerData.instance.houseSet[id].priseUp = (new BigInteger(PlayerData.instance.houseSet[id].priseUp) / 5).ToString();
                }
                else if ((PlayerData.instance.houseSet[id].upgradeLVL + 1) % 10 == 0)
                {
                    // The multiplication happens before the division, so with saleBonus 120 a
                    // price of 300 becomes 300000 / 120 = 2500.
                    PlayerData.instance.houseSet[id].priseUp = (new BigInteger(PlayerData.instance.houseSet[id].priseUp) * 10 * 100 / managerSaleBonyses[curretDistrict]).ToString();
                }
                else
                {
                    PlayerData.instance.houseSet[id].priseUp = (new BigInteger(PlayerData.instance.houseSet[id].priseUp) * 2).ToString();
                }
                
                // Rent grows 30% per upgrade with integer truncation: 10 becomes 13, then 16 (169
                // / 10).
                PlayerData.instance.houseSet[id].rent = (new BigInteger(PlayerData.instance.houseSet[id].rent) * 13 / 10).ToString();
                PlayerData.instance.houseSet[id].upgradeLVL++;
                // Saved before the UI refresh, so the purchase persists even if a later refresh
                // step fails.
                PlayerData.instance.SaveData();
                UpdatePlayerGoldText();
                SetPrises();
                SetRents();
                ProverkaAchivments();
                musicManager.PlayBuyMusic();
                SetUpProgressScrollHomes();
            }
        }
        else
        {
            //buy House
            if (PlayerData.instance.gold >= new BigInteger(PlayerData.instance.houseSet[id].prise))
            {
                PlayerData.instance.gold = PlayerData.instance.gold - new BigInteger(PlayerData.instance.houseSet[id].prise);
                PlayerData.instance.houseSet[id].own = true;
                PlayerData.instance.SaveData();
                UpdatePlayerGoldText();
                SetPrises();
                SetRents();
                ProverkaAchivments();
                musicManager.PlayBuyMusic();
                SetUpProgressScrollHomes();
            }
        }
        // The hint arrows stay visible while neither of the first district's first two houses is
        // owned.
        if (!PlayerData.instance.houseSet[0].own && !PlayerData.instance.houseSet[1].own)
        {
            ArowsGO.SetActive(true);
        }
        else
        {
            ArowsGO.SetActive(false);
        }
    }

    /// <summary>
    /// The three gold texts show the same four-digit abbreviation, and SetPrises runs because
    /// button interactability depends on gold.
    /// </summary>
    void UpdatePlayerGoldText()
    {
        PlayerGoldText.text = AbbreviationGold(PlayerData.instance.gold, 4);
        PlayerGoldText1.text = AbbreviationGold(PlayerData.instance.gold, 4);
        PlayerGoldText2.text = AbbreviationGold(PlayerData.instance.gold, 4);
        SetPrises();
    }

    void SetPrises()
    {
        // For each slot, the relevant price (priseUp if owned, prise otherwise) sets both the
        // price text and whether the button is interactable, that is, whether it is affordable.
        int firstHouse = curretDistrict * 8;
        for (int x = 0; x < 8; x++)
        {
            if (PlayerData.instance.houseSet[x + firstHouse].own)
            {
                if (new BigInteger(PlayerData.instance.houseSet[x + firstHouse].priseUp) <= PlayerData.instance.gold)
                {
                    upgradesButton[x].interactable = true;
                }
                else
                {
                    upgradesButton[x].interactable = false;
                }
                homesButtonPriseText[x].text = AbbreviationGold(new BigInteger(PlayerData.instance.houseSet[x + firstHouse].priseUp), 4);
            }
            else
            {
                if (new BigInteger(PlayerData.instance.houseSet[x + firstHouse].prise) <= PlayerData.instance.gold)
                {
                    upgradesButton[x].interactable = true;
                }
                else
                {
                    upgradesButton[x].interactable = false;
                }
                homesButtonPriseText[x].text = AbbreviationGold(new BigInteger(PlayerData.instance.houseSet[x + firstHouse].prise), 4);
            }
        }
        SetLock();
    }

    void SetRents()
    {
        int firstHouse = curretDistrict * 8;

        for (int x = 0; x < 8; x++)
        {

            if (PlayerData.instance.houseSet[x + firstHouse].own)
            {
                // Shown rent = rent * managerPct / 100 * rentBonus * profitModifier, computed left
                // to right in integers. Example: rent 50, pct 120, bonus 2, modifier 1 gives 6000
                // / 100 = 60, times 2 = 120.
                if (new BigInteger(PlayerData.instance.houseSet[x + firstHouse].rent)
                    * managerRentBonyses[curretDistrict]/100 * rentBonus * PlayerData.instance.profitModifier >= 1000)
                {

                    BigInteger shortRent = new BigInteger(PlayerData.instance.houseSet[x + firstHouse].rent)
                                    * managerRentBonyses[curretDistrict] / 100 * rentBonus * PlayerData.instance.profitModifier;                   
                    int prefix = -1;
                    // Divides by whole thousands down to one to three digits. Example: 1,234,567
                    // becomes 1234 (prefix 0), then 1 (prefix 1), shown as "1 M/SEC".
                    while (shortRent >= 1000)
                    {
                        shortRent /= 1000;
                        prefix++;
                    }
                    string rentText = shortRent.ToString() + " ";
                    if (prefix > prefikses.Length - 1)
                    {
                        rentText += prefikses[prefikses.Length - 1];
                        prefix = prefix - prefikses.Length;
                    }

                    rentText += prefikses[prefix];
                    homesButtonRentText[x].text = rentText + "/SEC";
                }
                else
                {
                    homesButtonRentText[x].text = 
                       (new BigInteger(PlayerData.instance.houseSet[x + firstHouse].rent)
                                    * managerRentBonyses[curretDistrict] / 100 * rentBonus * PlayerData.instance.profitModifier).ToString() + "/SEC";
                }

            }
            else
            {
                homesButtonRentText[x].text = "0/SEC";
            }
        }
    }

    /// <summary>
    ///  Устанавливает полоски прогресса для домов
    /// </summary>
    void SetUpProgressScrollHomes()
    {
        // Owned houses show their progress through the current block of ten upgrades; unowned ones
        // show an empty slider.
        int firstHouse = curretDistrict * 8;
        for(int x = 0;x<8;x++)
        {
            if (PlayerData.instance.houseSet[x + firstHouse].own)
            {
                HomeProgerssScroll(x + firstHouse, x);
            }
            else
            {
                homesSliderProgerss[x].value = 0;
            }
        }
    }


    void HomeProgerssScroll(int houseId,int scrollbarId)
    {

        // A level of 23 shows 3 of 10. At levels 10, 20 and so on the bar returns to 0, the same
        // point where UpgradeButton divides the price by 5.
        homesSliderProgerss[scrollbarId].maxValue = 10;
        homesSliderProgerss[scrollbarId].value = PlayerData.instance.houseSet[houseId].upgradeLVL % 10;
    }

    #endregion

    /// <summary>
    /// Sums the base rent of the district's owned houses. The tap modifier is applied to the sum on
    /// a tap. The manager percentage, rentBonus and profitModifier are then applied once to the
    /// total, which is credited to gold and secAgoGold. Floating texts appear only for the current
    /// district.
    /// </summary>
    void Rent(int district, bool tap)
    {
        int firstHouse = district * 8;
        BigInteger rentSum = 0;
        for (int x = firstHouse; x < firstHouse + 8; x++)
        {
            if (PlayerData.instance.houseSet[x].own)
            {
                rentSum += new BigInteger(PlayerData.instance.houseSet[x].rent);
                if(district == curretDistrict)
                {
                    if (tap)
                    {
                        // The roll is 0..99, so values 91..99 (9 in 100) count as a critical and
                        // add that house's rent to the sum a second time.
                        int roll = UnityEngine.Random.Range(0, 100);
                        //Critical Apper
                        if (roll > 90)
                        {
                            rentSum += new BigInteger(PlayerData.instance.houseSet[x].rent);
                            textManager.ShowRentText(homesGO[x].gameObject.transform.position,
                                     AbbreviationGold(new BigInteger(PlayerData.instance.houseSet[x].rent)
                                     * 2 * managerRentBonyses[district] / 100 * rentBonus * PlayerData.instance.profitModifier, 4), true, false);
                            textManager.ShowRentGoldSprite(homesGO[x].gameObject.transform.position, x - firstHouse);
                            homesGO[x].ScaleForm(true);
                        }
                        else
                        {
                            homesGO[x].ScaleForm(false);
                            textManager.ShowRentText(homesGO[x].gameObject.transform.position,
                                     AbbreviationGold(new BigInteger(PlayerData.instance.houseSet[x].rent)
                                     * managerRentBonyses[district] / 100 * rentBonus * PlayerData.instance.profitModifier, 4), false, false);
                            textManager.ShowRentGoldSprite(homesGO[x].gameObject.transform.position, x - firstHouse);
                        }
                    }
                    else
                    {
                        // On ticks, each owned house of the visible district shows its income text
                        // once per second.
                        textManager.ShowRentText(homesGO[x].gameObject.transform.position, 
                                 AbbreviationGold(new BigInteger(PlayerData.instance.houseSet[x].rent)
                                 * managerRentBonyses[district] / 100 * rentBonus, 4), false, false);
                    }
                }
            }
        }
        if (tap)
        {
            // tapModifier multiplies the whole tap sum, criticals included, before the
            // percentages.
            rentSum *= PlayerData.instance.tapModifier;
        }
        // Example: owned rents 10 and 20 on a tap with tapModifier 2, pct 100, rentBonus 1 and
        // profit 1 give 30 * 2 = 60 gold. Because integer division is applied to the total, the
        // result can differ from the sum of the per-house texts.
        PlayerData.instance.gold = PlayerData.instance.gold + rentSum * managerRentBonyses[district]/100 * rentBonus * PlayerData.instance.profitModifier;
        // Ticks and taps both add here, so the per-second text covers everything earned in the
        // last second.
        secAgoGold += rentSum * managerRentBonyses[district] / 100 * rentBonus * PlayerData.instance.profitModifier;
        UpdatePlayerGoldText();
    }

    #region District controll
    /// <summary>
    /// curretDistrict changes immediately, and the UI refresh waits for SetUPDistrict at the end of
    /// Move. Meanwhile moveNow rejects further swipes.
    /// </summary>
    public void moveDistrict(bool up)//true -up
        {
         
        if (!moveNow)
        {
            if (up)
            {
                if (curretDistrict < maxDistrict)
                {
                    moveNow = true;
                    StartCoroutine(Move(up));
                    curretDistrict++;
                }
            }
            else
            {
                if (curretDistrict > 0)
                {
                    moveNow = true;
                    StartCoroutine(Move(up));
                    curretDistrict--;
                }
            }
        }

    }

    /// <summary>
    /// Ten steps 0.05 s apart, each 25.5 * camSpeed along the holder's forward axis, move the
    /// camera 255 units in about half a second. The district spacing in the scene has to match this
    /// distance. The buttons canvas is hidden during the move.
    /// </summary>
    IEnumerator Move(bool up)
    {
        moveNow = true;
        HomesButtonsCanvas.SetActive(false);
        int a = 0;
        while (a < 10)
        {
            yield return new WaitForSeconds(0.05f);
            a++;
            if (up)
            {
                cameraHolder.transform.position = cameraHolder.transform.position + cameraHolder.transform.forward * camSpeed * 25.5f;
            }
            else
            {
                cameraHolder.transform.position = cameraHolder.transform.position + cameraHolder.transform.forward * camSpeed * -25.5f;
            }
        }
        HomesButtonsCanvas.SetActive(true);
        moveNow = false;
        SetUPDistrict();
    }

    void SetUPDistrict()
    {
        // Manager bonuses go first because SetRents reads managerRentBonyses.
        SetManagerBonuses();
        SetPrises();
        SetRents();
        SetMangersAvatars();
        SetLock();
        SetUpProgressScrollHomes();
    }

    #endregion

   void Awake()
    {
        // Replaces the field initializers with 100% per district before the bonuses are computed
        // from PlayerData.instance, which must already be set here.
        instance = this;
        managerRentBonyses = new BigInteger[] { 100, 100, 100 };
        managerSaleBonyses = new BigInteger[] { 100, 100, 100 };       
        SetManagerBonuses();
        SetMangersAvatars();        
     }

    /// <summary>
    /// A district counts as unlocked once any of its eight houses is owned.
    /// </summary>
    void SetLock()
    {
        bool nolock = false;
        int firstHouse = 8 * curretDistrict;
        for (int x = 0; x < 8; x++)
        {
            if (PlayerData.instance.houseSet[x + firstHouse].own)
            {
                nolock = true;

            }
        }
        if (nolock)
        {
            lockDictrict = false;
            lockImage.SetActive(false);
        }
        else
        {
            lockDictrict = true;
            lockImage.SetActive(true);
        }
    }

    void Start () {
        // Data is loaded before any UI refresh because every refresh reads PlayerData.
        PlayerData.instance.LoadData();
        musicManager.SetUpMusic(false);
        UpdatePlayerGoldText();
        SetPrises();
        SetRents();
        SetManagerBonuses();
        SetMangersAvatars();
        if (!PlayerData.instance.houseSet[0].own && !PlayerData.instance.houseSet[1].own)
        {
            ArowsGO.SetActive(true);
        }
        else
        {
            ArowsGO.SetActive(false);
        }

        SetUpProgressScrollHomes();
        //Revard PArt
        //Timeout
        int timeout = (int)(System.DateTime.UtcNow.ToLocalTime() - DateTime.Parse(PlayerData.instance.time, CultureInfo.InvariantCulture)).TotalSeconds;
        // timeout is the whole number of seconds since the stored local time, parsed with the
        // invariant culture that the focus-loss and quit handlers use to write it.
        GiveRevard(timeout);

	}

    /// <summary>
    /// Each district starts at 100. Every manager with a district of 0 or more adds speschPlus to
    /// rent if spech is 0 and to sale otherwise. Example: rent managers +20 and +15 in district 1
    /// give 135, which is rent x1.35. A higher sale value shrinks the x10 step in UpgradeButton.
    /// </summary>
    public void SetManagerBonuses()
    {
        managerRentBonyses = new BigInteger[] { 100, 100, 100 };
        managerSaleBonyses = new BigInteger[] { 100, 100, 100 };
        for(int x = 0;x < PlayerData.instance.managersData.Length; x++)
        {
            // Unassigned managers have district -1.
            if (PlayerData.instance.managersData[x].curretDistrict >= 0)
            {
                if (PlayerData.instance.managersData[x].spech == 0)
                {
                    managerRentBonyses[PlayerData.instance.managersData[x].curretDistrict] = managerRentBonyses[PlayerData.instance.managersData[x].curretDistrict] + PlayerData.instance.managersData[x].speschPlus;
                }
                else
                {
                    managerSaleBonyses[PlayerData.instance.managersData[x].curretDistrict] = managerSaleBonyses[PlayerData.instance.managersData[x].curretDistrict] + PlayerData.instance.managersData[x].speschPlus;
                }
            }
        }   
    }

    public void SetMangersAvatars()
    {
        // Three avatar places. A manager in the current district with a place of 0 or more shows
        // its portrait there, and if two share a place the later one in the array wins. Every
        // place left unfilled gets emtiSprite.
        bool[] emptyPlace = new bool[] { true, true, true };
        for (int x = 0; x < PlayerData.instance.managersData.Length; x++)
        {
            if (PlayerData.instance.managersData[x].curretDistrict == curretDistrict
                && PlayerData.instance.managersData[x].curretPlace >= 0)
            {
                managersAvatars[PlayerData.instance.managersData[x].curretPlace].sprite = managersSprines[PlayerData.instance.managersData[x].portret];
                emptyPlace[PlayerData.instance.managersData[x].curretPlace] = false;
            }
        }
        for (int place = 0; place < emptyPlace.Length; place++)
        {
            if (emptyPlace[place])
            {
                managersAvatars[place].sprite = emtiSprite;
            }
        }
    }

    /// <summary>
    /// While true, Update ignores touches, so neither tap effects nor swipes happen.
    /// </summary>
    public void Pause(bool pau)
    {
        pause = pau;
    }
    private void SetPerSecGold()
    {
        PlayerPerSecGoldText.text = AbbreviationGold(secAgoGold, 4) + "/SEC";
    }

    /// <summary>
    /// Every owned house's bar shows the same fill: the tick progress held in secTimer.
    /// </summary>
    void SetScrolbars(float timer)
    {
        int firstHouse = curretDistrict * 8;
        for(int x= 0; x < 8; x++)
        {
            if (PlayerData.instance.houseSet[x + firstHouse].own)
            {
                homesScrolbars[x].size = secTimer;
            }
            else
            {
                homesScrolbars[x].size = 0;
            }
        }
    }

    void Update()
    {
        // For 5 seconds after CloseRevardCanvas sets showAD, OnApplicationFocus skips the reload
        // and the offline reward.
        if (showAD)
        {
            showADTimer += Time.deltaTime;
            if (showADTimer > 5f)
            {
                showADTimer = 0;
                showAD = false;
            }
        }
        secTimer += Time.deltaTime;
        SetScrolbars(secTimer);
        tapTimer += Time.deltaTime;
        if(tapTimer > 3 && !lockDictrict)
        {
            ToHomeTapArow.SetActive(true);
        }
        // Ticks at most once per frame and resets to 0, so any time past one second is dropped.
        // All three districts earn every tick, whichever one is visible.
        if (secTimer > 1f)
        {
            secTimer = 0;
            Rent(0, false);
            Rent(1, false);
            Rent(2, false);
            PlayerData.instance.SaveData();
            SetPerSecGold();
            secAgoGold = 0;
        }

        // While no bonus runs, a new offer every 10 seconds replaces one that was not taken.
        if (!bonusGive)
        {
            bonusTimer += Time.deltaTime;
            if(bonusTimer > 10f)
            {
                bonusTimer = 0f;
                GiveBonus();
            }
        }

        // Both branches set interactable from availability; the off text is shown only when no ad
        // is available.
        if (GMHZ_Show.IncentivizedAvailable)
        {
            earnButton.interactable = GMHZ_Show.IncentivizedAvailable;
            earnOfftext.SetActive(false);
        }
        else
        {
            earnButton.interactable = GMHZ_Show.IncentivizedAvailable;
            earnOfftext.SetActive(true);
        }

        if (!pause)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    tapEffectManagerScript.CreateExplosion(touch.position);
                    musicManager.tapSource.Play();
                }

            }
            // A swipe is read through mouse button 0 while exactly one touch is down. Mouse y
            // grows upward, so a start-minus-end value above 150 pixels is a downward swipe and
            // moves up a district; below -150 moves down.
            if (Input.touchCount == 1)
            {                
               if(Input.GetMouseButtonDown(0))
               {
                     startTouchPosition = Input.mousePosition;
               }
               if(Input.GetMouseButtonUp(0))
               {
                        if((startTouchPosition.y-Input.mousePosition.y)>150)
                        {
                             moveDistrict(true);
                        }
                        if((startTouchPosition.y - Input.mousePosition.y) < -150)
                        {
                             moveDistrict(false);
                        }
               }                
            }
        }   
    }

    /// <summary>
    /// Resets the idle hint timer and runs Rent once, plus tapBonus - 1 more times; with tapBonus 2
    /// each of the two calls rolls its own critical.
    /// </summary>
    public void MainHomeButton()
    {
        tapTimer = 0;
        ToHomeTapArow.SetActive(false);
        Rent(curretDistrict,true);
        musicManager.PlayTapMusic();
        for (int x = 1; x < tapBonus; x++)
        {
            Rent(curretDistrict, true);
        }
        ownHouse[curretDistrict].ScaleForm(false);
    }
  

    void OnApplicationFocus(bool hasFocus)
    {
        Debug.Log("Focus" + hasFocus);
        // On regaining focus, the data is reloaded and offline income is paid. On losing focus,
        // the time is stored and saved so the next return can measure the absence.
        if (hasFocus)
        {            
            if (!showAD)
            {                
                PlayerData.instance.LoadData();
                int timeout = (int)(System.DateTime.UtcNow.ToLocalTime() - DateTime.Parse(PlayerData.instance.time, CultureInfo.InvariantCulture)).TotalSeconds;
                GiveRevard(timeout);
            }
        }
        else 
        {
            Debug.Log(System.DateTime.UtcNow.ToLocalTime());
            PlayerData.instance.time = System.DateTime.UtcNow.ToLocalTime().ToString(CultureInfo.InvariantCulture);
            PlayerData.instance.SaveData();
        }
    }
    /// <summary>
    /// Holds the computed offline reward until CloseRevardCanvas credits it.
    /// </summary>
    BigInteger revardOut = 0;
    /// <summary>
    /// Reward = the per-second income of each district times half the seconds away, halved with
    /// integers. Example: 30 gold/s and 101 s give 30 * 50 = 1500. A timeout of zero or less, such
    /// as after the clock went back, hides the canvas and pays nothing.
    /// </summary>
    void GiveRevard(int timeout)
    {
        revardCanvas.SetActive(true);
        BigInteger revardgold = 0;
        if (timeout > 0)
        {
            revardgold = RentInt(0)*(timeout/2) + RentInt(1)*(timeout / 2) + RentInt(2) * (timeout / 2);
        }
        else
        {
            revardCanvas.SetActive(false);
            return;
        }        
        reverdText.text = AbbreviationGold(revardgold, 4);
        revardOut = revardgold;
    }

    /// <summary>
    /// Applies the percentages per house and then sums, so the result can differ slightly from
    /// Rent, which applies them to the total. tapModifier is not included.
    /// </summary>
    BigInteger RentInt(int district)
    {
        int firstHouse = district * 8;
        BigInteger rentSum = 0;
        for (int x = firstHouse; x < firstHouse + 8; x++)
        {
            if (PlayerData.instance.houseSet[x].own)
            {
                rentSum += new BigInteger(PlayerData.instance.houseSet[x].rent) * managerRentBonyses[district] / 100 * rentBonus * PlayerData.instance.profitModifier;
            }
        }
        return rentSum;
    }

    /// <summary>
    /// Credits and saves the stored reward, then sets showAD before requesting the ad so the
    /// five-second window in Update covers the return from it.
    /// </summary>
    public void CloseRevardCanvas()
    {
        PlayerData.instance.gold = PlayerData.instance.gold + revardOut;
        PlayerData.instance.SaveData();
        UpdatePlayerGoldText();
        showAD = true;
        GMHZ_Show.Instance.ShowNow();
    }

    void OnApplicationQuit()
    {
        Debug.Log(System.DateTime.UtcNow.ToLocalTime());
        // Written in the same invariant format the time-away calculation parses.
        PlayerData.instance.time = System.DateTime.UtcNow.ToLocalTime().ToString(CultureInfo.InvariantCulture);
        PlayerData.instance.SaveData();
        Debug.Log("application out");
    }

    /// <summary>
    /// Меняет текст денег в удобочитаемый вид
    /// </summary>
    /// <param name="number">кол-во денег</param>
    /// <param name="charactersInNumber">кол-во символов вывода</param>
    public string AbbreviationGold(BigInteger number, int charactersInNumber)
    {
        // limit is 10^charactersInNumber. Smaller numbers print whole, and larger ones are divided
        // by 1000 until below limit. Example with 4: 9999 stays "9999", 10000 becomes "10K", and
        // 12,345,678 becomes 12345, then 12, shown as "12M".
        string _returner;
        BigInteger limit = 1;
        for (int x = 0; x < charactersInNumber; x++)
        {
            limit = limit * 10;
        }
        if (number >= limit)
        {
            BigInteger shortNumber = number;
            int prefix = -1;
            while (shortNumber >= limit)
            {
                shortNumber = shortNumber / 1000;
                prefix++;
            }
            _returner = shortNumber.ToString();
            if (prefix > prefikses.Length - 1)
            {
                _returner += prefikses[prefikses.Length -1];
                prefix = prefix - prefikses.Length;
            }
            _returner += prefikses[prefix];
        }
        else
        {            
            _returner = number.ToString();
        }

        return _returner;
    }
    #region Busters Canvas
    //BusterControll
    enum Bonus { tap_x2, rent_x2 };
    /// <summary>
    /// Applies the booster at index id according to its class, then saves in every case.
    /// </summary>
    public void ActivateBonys(int id)
    {
        switch (PlayerData.instance.bustersSetings[id].busterClass)
        {
            case BustersSetings.BusterClass.PlusMoney:
                PlayerData.instance.gold = PlayerData.instance.gold + new BigInteger(PlayerData.instance.bustersSetings[id].rewardBig);
                break;
            case BustersSetings.BusterClass.ProfitPlus:
                PlayerData.instance.profitModifier = PlayerData.instance.profitModifier + (int)PlayerData.instance.bustersSetings[id].reward;
                break;
            case BustersSetings.BusterClass.ResetAll:
                // The tap gain is added after ClearData and LoadData, so it carries over the reset
                // and is saved below.
                PlayerData.instance.ClearData();
                PlayerData.instance.LoadData();
                PlayerData.instance.tapModifier = PlayerData.instance.tapModifier + (int)PlayerData.instance.bustersSetings[id].reward;
                UpdatePlayerGoldText();
                SetUPDistrict();
                break;
            case BustersSetings.BusterClass.TapPlus:
                PlayerData.instance.tapModifier = PlayerData.instance.tapModifier + (int)PlayerData.instance.bustersSetings[id].reward;
                break;
        }
        PlayerData.instance.SaveData();
    }

    /// <summary>
    /// Takes 1% of gold with integer division, so a balance under 100 loses nothing. It shows that
    /// amount with a three-digit abbreviation and animates gold from slot id of the current
    /// district to clounPoz.
    /// </summary>
    public void CreateGoldCloun(Vector3 clounPoz,int id)
    {        
        textManager.ShowRentText(clounPoz,
                                     AbbreviationGold(PlayerData.instance.gold / 100, 3), false, true);
        PlayerData.instance.gold = PlayerData.instance.gold - PlayerData.instance.gold / 100;
        textManager.ShowCarnavalGoldSprite(homesGO[id + (curretDistrict * 8)].gameObject.transform.position, clounPoz);
    }
    #endregion

    //ACHIVMENTS

    public Canvas AchiveCanvas;
    public Text AchiveText;
    /// <summary>
    /// Checks each unearned achievement by type. Counts are rebuilt from zero each call, so they
    /// reflect the current state. housesUpgrades sums upgradeLVL over every house, so levels 10, 10
    /// and 5 meet a count of 25. Once have is true, an achievement is skipped.
    /// </summary>
    public void ProverkaAchivments()
    {
        for (int x = 0; x < PlayerData.instance.achivmentsSetings.Length; x++)
        {
            if (!PlayerData.instance.achivmentsSetings[x].have)
            {
                switch (PlayerData.instance.achivmentsSetings[x].achivmentType)
                {
                    case AchivmentsSetings.AchivmentType.goldCount:
                        if (PlayerData.instance.gold >= PlayerData.instance.achivmentsSetings[x].count)
                        {
                            PlayerData.instance.achivmentsSetings[x].have = true;
                            ShowAchive();
                        }
                        break;
                    case AchivmentsSetings.AchivmentType.housesUpgrades:
                        PlayerData.instance.achivmentsSetings[x].nowCount = 0;
                        for (int a = 0; a < PlayerData.instance.houseSet.Length; a++)
                        {
                            PlayerData.instance.achivmentsSetings[x].nowCount = PlayerData.instance.achivmentsSetings[x].nowCount + 
                                                                                PlayerData.instance.houseSet[a].upgradeLVL;
                        }
                        if (PlayerData.instance.achivmentsSetings[x].nowCount >= PlayerData.instance.achivmentsSetings[x].count)
                        {
                            ShowAchive();
                            PlayerData.instance.achivmentsSetings[x].have = true;
                        }
                        break;
                    case AchivmentsSetings.AchivmentType.ownBusters:
                        PlayerData.instance.achivmentsSetings[x].nowCount = 0;
                        for (int a = 0; a < PlayerData.instance.bustersSetings.Length; a++)
                        {
                            if (PlayerData.instance.bustersSetings[a].own)
                            {
                                PlayerData.instance.achivmentsSetings[x].nowCount = PlayerData.instance.achivmentsSetings[x].nowCount + 1;
                            }
                        }
                        if (PlayerData.instance.achivmentsSetings[x].nowCount >= PlayerData.instance.achivmentsSetings[x].count)
                        {
                            ShowAchive();
                            PlayerData.instance.achivmentsSetings[x].have = true;
                        }
                        break;
                    case AchivmentsSetings.AchivmentType.ownHouses:
                        PlayerData.instance.achivmentsSetings[x].nowCount = 0;
                        for (int a = 0; a < PlayerData.instance.houseSet.Length; a++)
                        {
                            if (PlayerData.instance.houseSet[a].own)
                            {
                                PlayerData.instance.achivmentsSetings[x].nowCount = PlayerData.instance.achivmentsSetings[x].nowCount + 1;
                            }
                        }
                        if (PlayerData.instance.achivmentsSetings[x].nowCount >= PlayerData.instance.achivmentsSetings[x].count)
                        {
                            ShowAchive();
                            PlayerData.instance.achivmentsSetings[x].have = true;
                        }
                        break;
                    case AchivmentsSetings.AchivmentType.ownManagers:
                        PlayerData.instance.achivmentsSetings[x].nowCount = 0;
                        for (int a = 0; a < PlayerData.instance.managersData.Length; a++)
                        {
                            if (PlayerData.instance.managersData[a].own)
                            {
                                PlayerData.instance.achivmentsSetings[x].nowCount = PlayerData.instance.achivmentsSetings[x].nowCount + 1;
                            }
                        }
                        if (PlayerData.instance.achivmentsSetings[x].nowCount >= PlayerData.instance.achivmentsSetings[x].count)
                        {
                            ShowAchive();
                            PlayerData.instance.achivmentsSetings[x].have = true;
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }

    bool showAD = false;
    float showADTimer = 0;
    /// <summary>
    /// Only writes a log line.
    /// </summary>
    void ShowAchive()
    {
        Debug.Log("Achive");
    }
}
