/*
 * Plays the game through the Play base class, one [Fact] to a job. Each test feeds scripted steps
 * to Run (click, tap, swipe, wait, focus) and then checks gold, texts, active objects, playing
 * sounds and the Data tables. Restart, and Program.Quit followed by Program.Start on the same
 * folder, start the game again from its save, so a test can check what persists. Until waits for a
 * condition up to the limit in its second argument, for events whose timing the test does not
 * control. Some tests switch GMHZ_Show.IncentivizedAvailable or CultureInfo.CurrentCulture partway
 * through to reach the refused-ad path and culture-dependent number and date formats.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TalroDor.VSRATE;
using UnityEngine;
using UnityEngine.UI;
using VALRABEX.Plugins.RewardSpin;
using VALRABEX.Utils;
using Xunit;

// One test a job of JOBS.md, played through the scene as a person would.
public class JobTests : Play
{
    [Fact]
    public void FirstStartLoadsTheDefaultsAndALaterStartReadsTheSave()
    {
        Assert.Equal("500", Text("Gold"));
        Assert.Equal((24, 20, 10, 17), (Data.houseSet.Length, Data.managersData.Length, Data.achivmentsSetings.Length, Data.bustersSetings.Length));
        Assert.True(Data.houseSet[0].own && Data.houseSet[1].own && !Data.houseSet[2].own);
        Assert.True(File.Exists(Path.Combine(folder, "playerDatav0_2.dat")));
        Assert.NotNull(Data.time);

        // Upgrade0 costs 50 here (500 becomes 450), and both that gold and upgradeLVL 1 must come
        // back after Restart; deleting the save file before starting again must bring back the
        // defaults of 500 gold and 24 houses.
        Run("click Home0", "click Upgrade0");
        Restart();

        Assert.Equal(450, Gold);
        Assert.Equal(1, Data.houseSet[0].upgradeLVL);
        Program.Quit();
        File.Delete(Path.Combine(folder, "playerDatav0_2.dat"));
        Program.Start(folder);
        Assert.Equal((500L, 24), (Gold, Data.houseSet.Length));
    }

    [Fact]
    public void TappingTheMainHousePaysTheDistrictWithTextsSpritesPulseAndSound()
    {
        Run("click MainHome");

        // Two owned houses each pay, so two rent texts and two sprites appear; the gain must be
        // one of the four listed sums.
        Assert.Contains(Gold - 500, new long[] { 14, 18, 24, 28 });
        TextManager texts = Get<TextManager>("TextManager");
        Assert.Equal((2, 2), (texts.AliverentTexts.Count, texts.aliveRentSprite.Count));
        Assert.True(Playing("TapSound"));
        Assert.False(Active("TapArrow"));
        // 0.04 s in, the owned house is mid-pulse with its scale above 1; TapArrow is hidden by
        // the tap and must be back after 3.1 s.
        Run("wait 0.04");
        Assert.True(Find("OwnHouse0").transform.localScale.x > 1);
        Run("wait 3.1");
        Assert.True(Active("TapArrow"));
    }

    [Fact]
    public void EverySecondAllThreeDistrictsPay()
    {
        Data.houseSet[8].own = true;

        // Houses 0, 1 and 8 are owned, so one second pays 4 + 10 + 840 = 854, which is both the
        // gold gained (500 becomes 1354) and the per-second text.
        Run("wait 1.1");

        Assert.Equal(500 + 4 + 10 + 840, Gold);
        Assert.Equal("854/SEC", Text("PerSec"));
        Assert.True(Get<Scrollbar>("Fill0").size > 0);
        Assert.Equal(0, Get<Scrollbar>("Fill2").size);
    }

    [Fact]
    public void UpgradingAndBuyingAHouseChangesPricesRentsAndButtons()
    {
        Run("click Home0", "click Upgrade0");

        // After the upgrade, house 0's next price reads 100 and its rent 5/SEC.
        Assert.Equal(450, Gold);
        Assert.Equal(("100", "5/SEC", 1f), (Text("Price0"), Text("Rent0"), Get<Slider>("Progress0").value));
        Assert.True(Playing("BuySound"));

        // House 2 costs 1200 and only 450 gold is left, so its button is disabled and the click
        // buys nothing.
        Run("click Home2", "click Upgrade2");
        Assert.False(Get<Button>("Upgrade2").interactable);
        Assert.False(Data.houseSet[2].own);

        Gold = 5000;
        // One second pays 5 + 10, then the purchase takes 1200: 5000 + 15 - 1200 = 3815.
        Run("wait 1.1", "click Upgrade2");
        Assert.True(Data.houseSet[2].own);
        Assert.Equal(5000 + 5 + 10 - 1200, Gold);
        Assert.Equal("35/SEC", Text("Rent2"));
    }

    [Fact]
    public void AHouseButtonShowsAndHidesItsPanel()
    {
        Run("click Home3");
        Assert.True(Active("HomePanel3"));
        Run("click Home3");
        Assert.False(Active("HomePanel3"));
    }

    [Fact]
    public void ASwipeMovesTheCameraToTheNextDistrictAndBack()
    {
        Run("swipe down", "wait 0.6");

        // District 1 sits at camera z 255 (checked to one decimal place). The first slot now shows
        // that district's unowned house, priced 2000K and renting 0/SEC, behind a lock.
        Assert.Equal(1, GameManager.instance.curretDistrict);
        Assert.Equal(255, Find("CameraHolder").transform.position.z, 1);
        Assert.Equal(("2000K", "0/SEC"), (Text("Price0"), Text("Rent0")));
        Assert.True(Active("Lock"));

        Run("swipe up", "wait 0.6");
        Assert.Equal(0, GameManager.instance.curretDistrict);
        Assert.Equal(0, Find("CameraHolder").transform.position.z, 1);
        Assert.False(Active("Lock"));
    }

    [Fact]
    public void AWatchedAdGivesTheOfferedBonusForSixtySeconds()
    {
        Run("wait 10.1");
        Assert.Equal("BONUS", Text("BonusText"));
        Run("click BonusButton");
        Assert.True(Active("BonusCanvas"));
        // The offer is either double rent or double tap, and the test reads which one from the
        // offer text.
        bool rent = Text("BonusOffer").StartsWith("Double");

        Run("click Earn", "wait 1.1");

        // One second into the sixty, 58sec is shown. A doubled rent turns the base 4 + 10 = 14 per
        // second into 28.
        Assert.Equal("58sec", Text("BonusText"));
        Assert.Equal(2, rent ? int.Parse(GameManager.instance.rentBonus.ToString()) : GameManager.instance.tapBonus);
        if (rent)
        {
            Assert.Equal("28/SEC", Text("PerSec"));
        }
        Run("wait 59");
        Assert.False(GameManager.instance.bonusGive);
        Assert.False(Active("BonusButton"));
    }

    [Fact]
    public void TheTimeAwayPaysHalfItsSecondsOfRentWhenTheGameComesBack()
    {
        // The save is written under German number and date formats and read back under US ones, so
        // loading must not depend on the current culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Program.Quit();
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        Program.Start(folder);
        Run("focus off");
        // Setting the saved time 100 s back means half of it, 50 s, times 14 per second gives the
        // 700 offered.
        Data.time = DateTime.UtcNow.ToLocalTime().AddSeconds(-100).ToString(CultureInfo.InvariantCulture);
        Data.SaveData();

        Run("focus on");

        Assert.True(Active("RewardCanvas"));
        Assert.Equal("700", Text("RewardText"));
        long before = Gold;
        Run("click RewardClose");
        Assert.Equal(before + 700, Gold);
        Assert.False(Active("RewardCanvas"));
        Assert.Contains("Interstitial ad", Output);
    }

    [Fact]
    public void AManagerIsBoughtAssignedToAPlaceAndRaisesThatDistrictsIncome()
    {
        Run("click ManagersButton");
        Assert.Equal(("500", "Marc Quben", "+1% TO INCOME"), (Text("ManagerPrice0"), Text("ManagerName1"), Text("ManagerSpec1")));
        // Each ManagersDown moves the list 900 up: one page gives 900, and six pages give 5400.
        Run("click ManagersDown", "wait 1.1");
        Assert.Equal(900, Get<RectTransform>("ManagersHolder").localPosition.y, 1);
        for (int page = 2; page <= 6; page++) Run("click ManagersDown", "wait 1.1");
        Assert.Equal(5400, Get<RectTransform>("ManagersHolder").localPosition.y, 1);

        // Manager 1 costs 32000, so 40000 becomes 8000 and its button then reads ACTIVATE.
        Gold = 40000;
        Run("click Manager1");
        Assert.Equal(("ACTIVATE", 8000L), (Text("ManagerPrice1"), Gold));
        Run("click ManagersClose", "click Place0", "click Manager1", "click ManagersClose");

        Assert.Equal((0, 0), (Data.managersData[1].curretDistrict, Data.managersData[1].curretPlace));
        Assert.Same(GameManager.instance.managersSprines[5], Get<Image>("Place0").sprite);
        // After leaving the district and coming back, the assigned manager lifts the per-second
        // income from 14 to 28.
        Run("swipe down", "wait 0.6", "swipe up", "wait 0.6", "wait 1.1");
        Assert.Equal("28/SEC", Text("PerSec"));

        Restart();
        Assert.Equal(0, Data.managersData[1].curretDistrict);
    }

    [Fact]
    public void BoughtBoostersLeaveTheListAndAddMoneyOrIncome()
    {
        Gold = 300000;
        Run("click BoostersButton");
        Assert.Equal(("1000", "Incubator.", "+100000 To money"), (Text("BoosterPrice0"), Text("BoosterName0"), Text("BoosterSpec0")));

        // Booster 0 costs 1000 and adds 100000, and booster 1 costs 200000: 300000 - 1000 + 100000
        // - 200000 = 199000. Booster 1 doubles the income to 28/SEC.
        Run("click Booster0", "click Booster1", "click BoostersClose");

        Assert.Equal(300000 - 1000 + 100000 - 200000, Gold);
        Assert.False(Find("Booster0").activeSelf);
        Run("wait 1.1");
        Assert.Equal("28/SEC", Text("PerSec"));
    }

    [Fact]
    public void AnAchievementIsWonOnAPurchaseAndShownInTheList()
    {
        Run("click Home0", "click Upgrade0", "click AchievementsButton");

        Assert.True(Data.achivmentsSetings[0].have);
        Assert.Equal(("Starting up", "Own 1 business"), (Text("AchievementName0"), Text("AchievementSpec0")));
        // A won achievement's image is tinted to red 0.1, while one not yet won keeps red 1.
        Assert.Equal((0.1f, 1f), (Get<Image>("AchievementImage0").color.r, Get<Image>("AchievementImage1").color.r));
        Assert.True(Active("AchievementsDown"));
    }

    [Fact]
    public void RaidClownsTakeGoldStopWhenTappedAndGiveTheHouseCanvasBack()
    {
        Until(() => Enumerable.Range(0, 6).Any(i => Active("Cloun" + i)), 2000);
        Assert.True(Playing("AlertSound"));
        Assert.False(Active("HomesCanvas"));
        Gold = 10000;

        // While the clowns are out, a second must take gold; a tapped clown is hidden, and when
        // the raid ends all six are back in OffClouns.
        Run("wait 1.1");
        Assert.True(Gold < 10000);
        string clown = Enumerable.Range(0, 6).Select(i => "Cloun" + i).First(Active);
        Run("tap " + clown);
        Assert.False(Active(clown));

        Until(() => Active("HomesCanvas"), 11);
        Assert.Equal(6, Get<KarnavalManager>("Karnaval").OffClouns.Count);
    }

    [Fact]
    public void TappingTheChartUpWinsATenthOfTheGold()
    {
        Until(() => Active("Chart"), 2000);
        Gold = 100000;

        // Each half-second round sends 12 taps at screen point (540, 500) until the chart closes,
        // for at most 11 rounds.
        for (int second = 0; second < 11 && Active("Chart"); second++)
        {
            Run(Enumerable.Repeat("tap 540 500", 12).Append("wait 0.5").ToArray());
        }

        Assert.False(Active("Chart"));
        // The win is a tenth of 100000, giving 110000, with up to 2000 more allowed for rent paid
        // while tapping.
        Assert.InRange(Gold, 110000, 112000);
    }

    [Fact]
    public void AThiefIsStoppedByItsButtonElseTakesATenthOfTheGold()
    {
        // With house 3 owned, thief 0 is expected within 15 s.
        Get<KarnavalManager>("Karnaval").timeToKarnaval = 1000;
        Data.houseSet[3].own = true;
        Until(() => Active("StopThief0"), 15);
        Assert.True(Playing("ThiefSound"));
        Gold = 10000;
        Run("wait 5.1");
        // Left alone, the thief takes a tenth, 1000, so 10000 drops to 9000 plus at most 500 of
        // rent, and a floating text 1K with green 0 appears.
        Assert.InRange(Gold, 9000, 9500);
        Assert.Contains(Get<TextManager>("TextManager").AliverentTexts, t => t.selfText.color.g == 0 && t.selfText.text == "1K");

        Until(() => Active("StopThief0"), 15);
        long before = Gold;
        Run("click StopThief0", "wait 5.1");
        Assert.True(Gold > before);
        Assert.DoesNotContain(Get<PredatorsManager>("Thieves").predators, p => p.gameObject.activeSelf);

        // Owning house 11 and moving to district 1 checks that a thief also appears there.
        Data.houseSet[11].own = true;
        Run("swipe down", "wait 0.6");
        Until(() => Active("StopThief0"), 15);
    }

    [Fact]
    public void CarsDriveDownTheirLinesAndComeBackToThePool()
    {
        Run("wait 2.1");
        // Exactly one of the six pooled cars must be active after 2.1 s, and it must move more
        // than 10 units along x in half a second.
        CarMover car = Enumerable.Range(0, 6).Select(i => Get<CarMover>("Car" + i)).Single(c => c.gameObject.activeSelf);
        float x = car.transform.position.x;
        Run("wait 0.5");
        Assert.True(car.transform.position.x > x + 10);

        Until(() => !car.gameObject.activeSelf, 9);
        Assert.Contains(car, Get<CarManager>("Traffic").offCars);
    }

    [Fact]
    public void ATouchMakesAnExplosionAndTreesAndArrowsPulse()
    {
        float tree = Find("Tree0").transform.localScale.x, arrow = Find("TapArrow").transform.localScale.x;

        Run("tap 300 400");

        GameObject explosion = Enumerable.Range(0, 5).Select(i => Find("Explosion" + i)).Single(e => e.activeSelf);
        // The explosion is placed at the touch's screen coordinates (300, 400) used directly as x
        // and y, and is hidden again within 1.1 s.
        Assert.Equal((300f, 400f), (explosion.transform.position.x, explosion.transform.position.y));
        Run("wait 0.5");
        Assert.NotEqual(arrow, Find("TapArrow").transform.localScale.x);
        Run("wait 0.6");
        Assert.False(explosion.activeSelf);
        Assert.NotEqual(tree, Find("Tree0").transform.localScale.x);
    }

    [Fact]
    public void TheDefaultMusicGivesWayToTheBonusMusicWhileABonusRuns()
    {
        Assert.True(Playing("DefaultMusic") && !Playing("BonusMusic"));

        Run("wait 10.1", "click BonusButton", "click Earn");
        Assert.True(Playing("BonusMusic") && !Playing("DefaultMusic"));

        Run("wait 60.1");
        Assert.True(Playing("DefaultMusic") && !Playing("BonusMusic"));
    }

    [Fact]
    public void TheRateWindowOpensTheStoreAndMailAndCloses()
    {
        Run("click RateButton");
        Assert.True(Active("RateUsWindow"));
        Assert.Equal("Hide Rating Windows", Text("ToggleRatingText"));

        Run("click RateUsRate", "click RateUsEmail", "click RateUsStars", "click RateUsClose");

        Assert.Contains("OpenURL: https://example.com/store/this-game", Output);
        Assert.Contains("OpenURL: mailto:support@example.com", Output);
        Assert.Contains("RateUsStars: the touch passes through", Output);
        Assert.False(Active("RateUsWindow"));
        Run("click ToggleRating");
        Assert.True(RateUsManager.RateUsIsVisible());
    }

    [Fact]
    public void AWatchedAdSpinsTheWheelToADrawnCellAndPaysIt()
    {
        // With no house owned, no rent is paid, so gold changes only by the prize and 500 + count
        // holds exactly.
        Data.houseSet[0].own = Data.houseSet[1].own = false;
        Run("click WheelButton", "wait 1.1");
        Assert.True(Active("WheelPanel"));
        // The first spin is made while the ad is refused; the wheel's close button must stay
        // usable after that and after the bonus ad that follows.
        GMHZ_Show.IncentivizedAvailable = false;
        Run("click SpinButton");
        GMHZ_Show.IncentivizedAvailable = true;
        Run("wait 9", "click BonusButton", "click Earn");
        Assert.True(Get<Button>("WheelClose").interactable);

        Run("click SpinButton");
        Assert.False(Get<Button>("WheelClose").interactable);
        Until(() => Active("WinPopup") || Active("LosePopup"), 11);

        // The wheel stops on a multiple of 45 degrees, and angle / 45 gives the cell: at 135
        // degrees the prize is rewardsList[3]. A count of 0 must show the lose popup.
        float angle = Find("Wheel").transform.eulerAngles.z % 360;
        int count = RewardSpinScript.instance.spinWheelSetup.rewardsList[(int)Math.Round(angle / 45)].count;
        Assert.Equal(0, angle % 45, 1);
        Assert.Equal(500 + count, Gold);
        Assert.Equal(count == 0, Active("LosePopup"));
        Run("click WheelClose", "click WheelClose");
        Assert.False(Active("WheelPanel"));
        Restart();
        Assert.Equal(500 + count, Gold);
    }

    [Fact]
    public void TheFreeBuildShowsTheFreeObjectsAndThePaidSwitchTurnsThem()
    {
        Assert.True(Active("FreeVersion") && !Active("PaidVersion"));

        Get<SettingsForPaidVersion>("PaidSettings").TornOnOnjects(true);

        Assert.True(Active("PaidVersion") && !Active("FreeVersion"));
    }

    [Fact]
    public void TypedSettingsStoreTheirDefaultOnFirstReadAndKeepAcrossStarts()
    {
        // SetDateTime is called under German formats and GetDateTime under US ones after Restart,
        // so the stored day must come back equal whatever the culture.
        DateTime day = new DateTime(2026, 12, 14, 10, 30, 0);
        // The default 7 passed on this first read is expected to be stored, since after Restart
        // GetInt("level") without a default still returns 7.
        Assert.Equal(7, PlayerPrefsEx.GetInt("level", 7));
        PlayerPrefsEx.SetFloat("volume", 0.5f);
        PlayerPrefsEx.SetString("name", "Ann");
        PlayerPrefsEx.SetBool("music", true);
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        PlayerPrefsEx.SetDateTime("day", day);

        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        Restart();

        Assert.Equal((7, 0.5f, "Ann", true, day),
            (PlayerPrefsEx.GetInt("level"), PlayerPrefsEx.GetFloat("volume"), PlayerPrefsEx.GetString("name"), PlayerPrefsEx.GetBool("music"), PlayerPrefsEx.GetDateTime("day", DateTime.MinValue)));
    }

    [Fact]
    public void ClearDataForgetsTheSaveSoTheNextLoadHasTheDefaults()
    {
        Run("click Home0", "click Upgrade0");

        // After ClearData, LoadData must give the first-start values again: 500 gold and upgrade
        // level 0, even though the house was upgraded.
        Data.ClearData();
        Data.LoadData();

        Assert.Equal((500L, 0), (Gold, Data.houseSet[0].upgradeLVL));
    }
}
