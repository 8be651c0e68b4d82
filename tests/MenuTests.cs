/*
 * Works the main menu's buttons and checks what each shows or loads: the overwrite prompt, the
 * no-save message, the help pages, hover colours, and a new game resetting a loaded one.
 */
using UnityEngine;
using Xunit;

/// <summary>The main menu.</summary>
public class MenuTests : GameTest
{
    [Fact]
    public void NewGameAsksBeforeOverwritingThenStartsWaveOne()
    {
        var menu = Script<MainMenuScript>();
        // PlayGame(0) asks first, 1 dismisses the prompt, and 2 starts wave one with the 500
        // health castle.
        menu.PlayGame(0);
        Assert.True(menu.Message.activeSelf);
        Assert.Equal("Are you sure? \n This will overwrite your previous save.", menu.MessageTx.text);
        menu.PlayGame(1);
        Assert.False(menu.Message.activeSelf);

        menu.PlayGame(2);
        Loaded();
        Assert.Equal("Scene", Application.loadedLevelName);
        Assert.Equal(1, GameManagerScript.Wave);
        Assert.Equal(500, Battle.HealthBar.maxValue);
    }

    [Fact]
    public void LoadGameShowsTheOkMessageWithoutASaveAndOpensTheSavedWaveWithOne()
    {
        var menu = Script<MainMenuScript>();
        menu.LoadGame();
        Assert.True(menu.Message.activeSelf);
        Assert.Equal("No previous save could be found!", menu.MessageTx.text);
        Assert.True(menu.OkTx.gameObject.activeSelf);
        Assert.False(menu.YesTx.gameObject.activeSelf);

        // Once SaveGame2 stores wave 3, LoadGame finds the save and opens the battle at that wave.
        GameManagerScript.Wave = 3;
        Manager.SaveGame2();
        menu.LoadGame();
        Loaded();
        Assert.Equal("Scene", Application.loadedLevelName);
        Assert.Equal("Wave: 3", Battle.WaveT.text);
    }

    [Fact]
    public void HelpPagesGoForwardAndBackAndReturnToTheMenu()
    {
        var menu = Script<MainMenuScript>();
        // Six forward steps reach page 6, and two back steps reach page 4 with page 5 hidden.
        for (int i = 0; i < 6; i++) menu.Help(true);
        Assert.True(menu.HelpCanvas6.activeSelf);
        menu.Help(false);
        menu.Help(false);
        Assert.True(menu.HelpCanvas4.activeSelf);
        Assert.False(menu.HelpCanvas5.activeSelf);
        menu.MainMenu();
        Assert.True(menu.MainCanvas.activeSelf);
        Assert.False(menu.HelpCanvas4.activeSelf);
        // From the main menu a back step opens page 1.
        menu.Help(false);
        Assert.True(menu.HelpCanvas1.activeSelf);
    }

    [Fact]
    public void HoverColoursTitlePulseAndEnemiesWalkingBy()
    {
        var menu = Script<MainMenuScript>();
        menu.MouseOver(1);
        Assert.Equal(Color.green, menu.NewGameTx.color);
        menu.MouseOver(0);
        Assert.Equal(Color.black, menu.NewGameTx.color);
        menu.PlayGame(0);
        // MouseOver(9) clears the Ok text's colour while the prompt is open.
        menu.MouseOver(9);
        Assert.Equal(Color.clear, menu.OkTx.color);

        Wait(3);
        // After 3 seconds the title's green matches the halfway point from white to red, to one
        // decimal place.
        Assert.Equal(Color.Lerp(Color.white, Color.red, 0.5f).g, menu.Title.color.g, 1);
        GameObject enemy = GameObject.FindGameObjectsWithTag("Enemy")[0];
        float x = enemy.transform.position.x;
        Wait(1);
        Assert.True(enemy.transform.position.x > x);
    }

    [Fact]
    public void ANewGameAfterALoadedGameStartsWithNoUpgradesAndTheFirstLevelSpan()
    {
        // A saved game at wave 5 with a later level span and a stone wall loads with 1000 castle
        // health.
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

        // NewGame must clear the flags and level span, going back to the wooden wall, 500 health
        // and a 0/500 level bar.
        NewGame();
        Assert.Equal(500, Battle.HealthBar.maxValue);
        Assert.NotNull(GameObject.Find("WoodenWall"));
        Assert.False(UpgradeMenuScript.OilU || UpgradeMenuScript.ObsidianArrowU);
        Manager.OkPressed();
        Loaded();
        Assert.Equal("0/500", Upgrades.LevelXpTx.text);
    }
}
