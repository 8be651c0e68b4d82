using UnityEngine;
using Xunit;

/// <summary>The two mended slips: hovering an effect's button, and what a new game keeps.</summary>
public class SlipTests : GameTest
{
    [Fact]
    public void HoveringAnActiveEffectsButtonShowsTheCancelButtonAndTheEffectRunsUntilItIsClicked()
    {
        NewGame("ProngedU");
        Battle.ButtonPressed(1);
        Battle.OnButton(1);
        Assert.True(Battle.CancelB.interactable);
        Assert.Equal(1, Battle.CancelB.transform.localScale.x);
        Assert.True(Battle.ProngedA);
        Battle.OnButton(0);
        Assert.True(Battle.ProngedA);
        Assert.False(Battle.CancelB.interactable);

        Battle.OnButton(1);
        Battle.CancelUpgrade();
        Assert.False(Battle.ProngedA);
        Assert.False(Battle.CancelB.interactable);
    }

    [Fact]
    public void ANewGameAfterALoadedGameStartsWithNoUpgradesAndTheFirstLevelSpan()
    {
        GameManagerScript.Wave = 5;
        GameManagerScript.LevelUpXp = 2645;
        GameManagerScript.PrevLevelUpXp = 1150;
        UpgradeMenuScript.StoneWallU = UpgradeMenuScript.OilU = UpgradeMenuScript.ObsidianArrowU = true;
        Manager.SaveGame2();
        Manager.LoadGame2();
        Loaded();
        Assert.Equal(1000, Battle.HealthBar.maxValue);
        Manager.PauseGame();
        Manager.PauseM(4);
        Loaded();

        NewGame();
        Assert.Equal(500, Battle.HealthBar.maxValue);
        Assert.NotNull(GameObject.Find("WoodenWall"));
        Assert.False(UpgradeMenuScript.OilU || UpgradeMenuScript.ObsidianArrowU);
        Manager.OkPressed();
        Loaded();
        Assert.Equal("0/500", Upgrades.LevelXpTx.text);
    }
}
