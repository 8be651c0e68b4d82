/*
 * Plays through the steps after a round: the ad panel, the level bar counting in round XP, the
 * level-up roulette, buying upgrades and going on to the next wave. AfterARound sets the round's
 * XP and bonus on a new game, then presses Ok to load the upgrade menu.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The ad step and the upgrade menu.</summary>
public class UpgradeMenuTests : GameTest
{
    /// <summary>A new game's round ends with the given XP to count and bonus to bank, then Ok.</summary>
    static void AfterARound(int roundXp, int bonus = 0)
    {
        NewGame();
        GameManagerScript.PlayerRoundXp = roundXp;
        // The bonus goes in TotalRoundXp, which the ad tests show is paid a second time for a
        // finished ad.
        GameManagerScript.TotalRoundXp = bonus;
        Manager.OkPressed();
        Loaded();
    }

    [Fact]
    public void WithNoAdTheRoundXpCountsIntoTheLevelBarThenContinueShowsAndTheGameIsSaved()
    {
        // With no ad made ready, the menu goes straight to the upgrades.
        Assert.True(Advertisement.isInitialized);
        AfterARound(300);
        Assert.True(Upgrades.UpgradesCanvas.activeSelf);
        Assert.False(Upgrades.AdCanvas.activeSelf);
        Wait(1);
        // After one second the bar is only partway, and the buttons stay locked until it finishes
        // counting.
        Assert.InRange(GameManagerScript.PlayerXP, 1, 299);
        Assert.False(Upgrades.StoneArrowB.interactable);
        Assert.False(Upgrades.ContB.interactable);

        Wait(6);
        Assert.Equal(300, GameManagerScript.PlayerXP);
        Assert.Equal("300/500", Upgrades.LevelXpTx.text);
        Assert.True(Upgrades.StoneArrowB.interactable);
        Assert.True(Upgrades.ContB.interactable);
        // Once counting is done, PlayerXP is saved to PlayerPrefs.
        Assert.Equal(300, PlayerPrefs.GetInt("PlayerXP"));
    }

    [Fact]
    public void AFinishedAdPaysTheBonusAgainAndItsOkOpensTheUpgrades()
    {
        Advertisement.MakeReady(ShowResult.Finished);
        AfterARound(0, 120);
        Assert.True(Upgrades.AdCanvas.activeSelf);
        Assert.Equal("You earned an extra 120XP for watching that ad!", Upgrades.AdTx.text);
        // 240 is the 120 bonus banked plus the same 120 again for the finished ad.
        Assert.Equal(240, GameManagerScript.TotalXp);

        Upgrades.OkPressed();
        Assert.True(Upgrades.UpgradesCanvas.activeSelf);
        Assert.False(Upgrades.AdCanvas.activeSelf);
    }

    [Fact]
    public void ASkippedAdPaysNothing()
    {
        Advertisement.MakeReady(ShowResult.Skipped);
        AfterARound(0, 120);
        Assert.True(Upgrades.UpgradesCanvas.activeSelf);
        // A skipped ad leaves only the banked 120.
        Assert.Equal(120, GameManagerScript.TotalXp);
    }

    [Fact]
    public void ReachingTheLevelsXpRunsTheRouletteAndAwardsOneBonusByItsTier()
    {
        Script<MainMenuScript>().PlayGame(2);
        GameManagerScript.DamageBonus = GameManagerScript.HealthBonus = GameManagerScript.ReloadBonus = 30;
        GameManagerScript.AbilityRecoverBonus = GameManagerScript.StyleRecoverBonus = 45;
        GameManagerScript.XpInterest = 9;
        // XpInterest is multiplied by 10 and divided by 1.5 before it joins the other bonuses in
        // the sum check.
        float[] Bonuses() => new[] { GameManagerScript.DamageBonus, GameManagerScript.HealthBonus, GameManagerScript.ReloadBonus,
            GameManagerScript.AbilityRecoverBonus, GameManagerScript.StyleRecoverBonus, GameManagerScript.XpInterest * 10 / 1.5f };
        float[] before = Bonuses();
        // 600 round XP passes the first level's 500, leaving 100 toward level 2, whose span ends
        // at 1150.
        GameManagerScript.PlayerRoundXp = 600;
        Manager.OkPressed();
        Loaded();

        Wait(10.2f);
        Assert.True(Upgrades.LevelUpCanvas.activeSelf);
        Assert.Equal(2, GameManagerScript.PlayerLevel);
        Assert.Equal(1150, GameManagerScript.LevelUpXp);
        // Done stays locked while the roulette runs, about eight seconds.
        Assert.False(Upgrades.DoneB.interactable);
        Wait(8);
        Assert.True(Upgrades.DoneB.interactable);
        float[] after = Bonuses();
        // Exactly one of the six bonuses changes, and their sum rises by 10.
        Assert.Equal(1, after.Length - after.Zip(before, (a, b) => a == b).Count(same => same));
        Assert.Equal(before.Sum() + 10, after.Sum(), 3);

        Upgrades.Done();
        Wait(3);
        // The bar shows the 100 left over against the 650 span from 500 to 1150.
        Assert.Equal("100/650", Upgrades.LevelXpTx.text);
        // LevelCheck shows the level panel again, still at level 2.
        Upgrades.LevelCheck();
        Assert.True(Upgrades.LevelUpCanvas.activeSelf);
        Assert.Equal("Level: 2", Upgrades.LevelTx2.text);
    }

    [Fact]
    public void BuyingNeedsMoreXpThanTheCostUnlocksTheNextUpgradeAndSaves()
    {
        AfterARound(0);
        Engine.Step(Frame);
        GameManagerScript.TotalXp = 3500;
        Upgrades.UpgradeInfo(1);
        Upgrades.Click(1);
        Assert.True(Upgrades.InfoCanvas.activeSelf);
        Assert.Equal("Stone Arrows:", Upgrades.NameTx.text);
        Assert.Equal("- Increased Damage", Upgrades.DescTx.text);
        // Buy shows green at exactly the cost, yet the purchase below fails and XpTx turns red:
        // buying needs more than 3500.
        Assert.Equal("Cost: 3500", Upgrades.CostTx.text);
        Assert.Equal(Color.green, Upgrades.Buy.color);
        Upgrades.BuyUpgrade();
        Assert.False(UpgradeMenuScript.StoneArrowU);
        Assert.Equal(Color.red, Upgrades.XpTx.color);
        Assert.False(Upgrades.BoneArrowB.interactable);

        GameManagerScript.TotalXp = 4000;
        Upgrades.UpgradeInfo(1);
        Upgrades.Click(1);
        Upgrades.BuyUpgrade();
        // At 4000 the purchase goes through, leaving 500, unlocking bone arrows and saving the
        // flag.
        Assert.True(UpgradeMenuScript.StoneArrowU);
        Assert.Equal(500, GameManagerScript.TotalXp);
        Assert.True(Upgrades.BoneArrowB.interactable);
        Assert.False(Upgrades.InfoCanvas.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("StoneArrowU"));

        GameManagerScript.TotalXp = 8000;
        Upgrades.UpgradeInfo(5);
        Upgrades.Click(5);
        // Hovering other upgrades after clicking 5 keeps the stone wall selected for BuyUpgrade.
        Upgrades.UpgradeInfo(6);
        Upgrades.UpgradeInfo(0);
        Upgrades.BuyUpgrade();
        Assert.True(UpgradeMenuScript.StoneWallU);
        // The stone wall also costs 3500, leaving 4500 of the 8000.
        Assert.Equal(4500, GameManagerScript.TotalXp);

        Upgrades.Click(2);
        Upgrades.Cancel();
        Assert.False(Upgrades.InfoCanvas.activeSelf);
    }

    [Fact]
    public void ContinueOpensTheNextWaveWithTheUpgradesInForce()
    {
        AfterARound(0);
        UpgradeMenuScript.StoneWallU = UpgradeMenuScript.ProngedU = true;
        Upgrades.Continue();
        Loaded();
        Assert.Equal("Scene", Application.loadedLevelName);
        // Continue loads the battle with the stone wall in place of the wooden one, 1000 health
        // and pronged arrows unlocked.
        Assert.Equal(1000, Battle.HealthBar.maxValue);
        Assert.Null(GameObject.Find("WoodenWall"));
        Assert.NotNull(GameObject.Find("StoneWall"));
        Assert.True(Battle.ProngedB.interactable);
    }
}
