/*
 * Drives the game through typed commands from the Play base, often setting gold or player data
 * directly first, then checks player data, label text and widget state. Each test plays a fresh
 * game in its own folder, which Play's constructor starts and Dispose quits. The last test uses
 * the wheel setup alone, without the game.
 */
using System.Linq;
using UnityEngine.UI;
using VALRABEX.Plugins.RewardSpin;
using Xunit;

// The rules that the jobs rest on, and their error paths.
public class RuleTests : Play
{
    [Fact]
    public void UpgradePricesDoubleJumpAtTheNinthLevelAndDropAtTheTenthWhileRentGrowsAThird()
    {
        Gold = 10000000;
        Run("wait 1.1", "click Home0");

        // Each of the eleven clicks records the price and rent left after that click.
        var steps = Enumerable.Range(0, 11).Select(_ =>
        {
            Run("click Upgrade0");
            return (Data.houseSet[0].priseUp, Data.houseSet[0].rent);
        }).ToArray();

        // The price doubles from 100 to 25600, the next entry is ten times that (256000), and the
        // one after is 51200, twice 25600. Rent grows roughly a third each time, as 29 to 37 to
        // 48.
        Assert.Equal(new[] { "100", "200", "400", "800", "1600", "3200", "6400", "12800", "25600", "256000", "51200" }, steps.Select(s => s.priseUp));
        Assert.Equal(new[] { "5", "6", "7", "9", "11", "14", "18", "23", "29", "37", "48" }, steps.Select(s => s.rent));
        Assert.Equal(1, Get<Slider>("Progress0").value);
    }

    [Fact]
    public void AManagerForMajorUpgradesInTheDistrictLowersTheNinthLevelJump()
    {
        Run("click Place0", "click Manager0", "click ManagersClose");
        Gold = 1000000;
        // Level and price are set so that a single click reaches the ninth-level jump. With the
        // manager the expected price is 25600 * 1000 / 210 in integer division, which is 121904.
        Data.houseSet[0].upgradeLVL = 9;
        Data.houseSet[0].priseUp = "25600";

        Run("wait 1.1", "click Home0", "click Upgrade0");

        Assert.Equal((25600 * 1000 / 210).ToString(), Data.houseSet[0].priseUp);
    }

    [Fact]
    public void GoldLabelsKeepFourDigitsAndShortenByThousands()
    {
        GameManager game = GameManager.instance;

        // 9999 stays whole, 10000 becomes 10K and 1234567890 keeps four digits as 1234M.
        Assert.Equal(("9999", "10K", "1234M"), (game.AbbreviationGold(9999, 4), game.AbbreviationGold(10000, 4), game.AbbreviationGold(1234567890, 4)));
        // The number here is 10 to the 43rd power.
        Assert.Equal("10DK", game.AbbreviationGold(new BigInteger("1" + new string('0', 43)), 4));
    }

    [Fact]
    public void OwnedBoostersAndManagersCountTowardsTheirAchievements()
    {
        Gold = 2000;

        Run("click BoostersButton", "click Booster0", "click BoostersClose", "click ManagersButton", "click Manager0", "click ManagersClose", "click Home0", "click Upgrade0");

        Assert.True(Data.achivmentsSetings[5].have);
        Assert.True(Data.achivmentsSetings[3].have);
    }

    [Fact]
    public void TheIpoBoosterResetsTheProgressAndRaisesTapIncome()
    {
        Gold = 10000000000000;

        Run("click Place0", "click Manager1", "click ManagersClose", "click Home0", "click Upgrade0", "click BoostersButton", "click Booster16", "click BoostersClose");

        Assert.Equal((500L, 0, 11), (Gold, Data.houseSet[0].upgradeLVL, Data.tapModifier));
        Assert.Equal(("500", "50", "4/SEC"), (Text("Gold"), Text("Price0"), Text("Rent0")));
        Run("click MainHome");
        // One tap gives one of these base amounts times the tap modifier of 11.
        Assert.Contains(Gold - 500, new long[] { 14 * 11, 18 * 11, 24 * 11, 28 * 11 });
    }

    [Fact]
    public void AChartLeftAloneFallsAndLosesATenthOfTheGold()
    {
        Until(() => Active("Chart"), 2000);
        Gold = 100000;

        Until(() => !Active("Chart"), 11);

        // Losing a tenth leaves 90000. The range allows up to 1000 more.
        Assert.InRange(Gold, 90000, 91000);
        Until(() => Active("Chart"), 2000);
        Assert.Equal((true, "10"), (GameManager.instance.pause, Text("ChartTimer")));
    }

    [Fact]
    public void WithNoAdReadyTheEarnAndWheelButtonsAreOff()
    {
        // The flag is set before Restart so that the restarted game starts with it off. Dispose
        // sets it back to true.
        GMHZ_Show.IncentivizedAvailable = false;
        Restart();
        Assert.False(Get<Button>("WheelButton").interactable);

        Run("wait 10.1", "click BonusButton", "click Earn");

        Assert.True(Active("EarnOff"));
        Assert.Contains("Earn: nothing to click", Output);
        Assert.False(GameManager.instance.bonusGive);
    }

    [Fact]
    public void TheWheelDrawsOnlyCellsWithAChanceUnlessChancesAreOff()
    {
        SpinWheelSetup setup = new SpinWheelSetup
        {
            rewardsList = new[] { 0, 3, 0 }.Select(chance => new RewardItem { count = 10, chance = chance }).ToArray()
        };
        // Only the middle cell has a nonzero chance, so every draw returns 1.
        Assert.All(Enumerable.Range(0, 100).Select(_ => setup.GetRandItem()), cell => Assert.Equal(1, cell));

        setup.useChances = false;
        // With chances off, 300 draws reach all three cells, including the two with zero chance.
        Assert.Equal(new[] { 0, 1, 2 }, Enumerable.Range(0, 300).Select(_ => setup.GetRandItem()).Distinct().OrderBy(c => c));
    }
}
