/*
 * Runs whole battles with Wait and checks each wave's enemy counts, castle damage and health bar,
 * the lost-round summary and ad step, and pausing. Tests read the counts and UI from Manager and
 * Battle after stepping time.
 */
using UnityEngine;
using Xunit;

/// <summary>The battle's waves, pause and round end.</summary>
public class BattleTests : GameTest
{
    [Fact]
    public void AWaveOneEnemyWalksToTheWallAndHitsIt()
    {
        NewGame();
        // Some of the wave's enemies may not have spawned yet, so the count adds the queued ones
        // and the live ones.
        Assert.Equal(1, Manager.Enemy1Count + Manager.LiveEnemies);
        Wait(3);
        GameObject enemy = GameObject.FindGameObjectsWithTag("Enemy")[0];
        Assert.Equal(1, Manager.LiveEnemies);
        Wait(20);
        // After 23 seconds the enemy stands at the wall, between x 5 and 6.
        Assert.InRange(enemy.transform.position.x, 5, 6);
        Assert.True(Battle.CastleDamage > 0);
        // The health bar may trail the castle damage by up to 0.1.
        Assert.InRange(Battle.HealthBar.value, Battle.CastleDamage - 0.1f, Battle.CastleDamage);
        Assert.Equal(1, Battle.GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void EnemyCountsGrowWithTheWave()
    {
        Script<MainMenuScript>().PlayGame(2);
        GameManagerScript.Wave = 11;
        Loaded();
        // By wave 11 each enemy type brings between 11 and 21.
        Assert.InRange(Manager.Enemy1Count + Manager.LiveEnemies, 11, 21);
        Assert.InRange(Manager.Enemy2Count, 11, 21);
        Assert.InRange(Manager.Enemy3Count, 11, 21);
    }

    [Fact]
    public void ALostRoundShowsItsSummaryThenTheAdPanelThenTheUpgradeMenu()
    {
        NewGame();
        Enemy1Script enemy = Spawn(5.6f, 0);
        Manager.Normal = true;
        // With 495 of the wave-one 500 health gone, the enemy at the wall ends the round within
        // two seconds.
        Battle.CastleDamage = 495;
        Wait(2);

        Assert.Equal("Round Summary: Lost!", Manager.WinLoseT.text);
        Assert.Equal("1 = +0XP", Manager.WaveT.text);
        Assert.Equal("0.0% = +0XP", Manager.CastleT.text);
        Assert.Equal("1 = +50XP", Manager.VarietyT.text);
        Assert.Equal("Total Bonus: 50XP", Manager.BonusT.text);
        // The summary holds time at zero until the player moves on.
        Assert.Equal(0, Time.timeScale);

        // Continue goes to the ad panel first, and Ok from there loads the upgrade menu, keeping
        // the 50 bonus XP and wave one.
        Manager.ContinuePressed();
        Assert.True(Manager.AdCanvas.activeSelf);
        Assert.False(Manager.WaveOverC.activeSelf);
        Manager.OkPressed();
        Loaded();
        Assert.Equal("UpgradeMenu", Application.loadedLevelName);
        Assert.Equal(50, GameManagerScript.TotalXp);
        Assert.Equal(1, GameManagerScript.Wave);
    }

    [Fact]
    public void PauseStopsTimeThenResumesAndQuitLeavesForTheMenu()
    {
        NewGame();
        Enemy1Script enemy = Spawn(-5, 0);
        enemy.Speed = 1.25f;
        var spawner = Script<EnemySpawnerScript>();
        // This Enemy3 is created by hand, so it needs the spawner's camera and canvas set the way
        // spawned ones get them.
        GameObject root = Object.Instantiate(spawner.EnemyPrefab3, new Vector3(5.6f, 0, 0), Quaternion.identity);
        var attacker = root.transform.GetChild(0).GetComponent<Enemy3Script>();
        attacker.MainCam = spawner.MainCam;
        attacker.Canvas = spawner.Canvas;
        AudioSource attack = attacker.GetComponent<AudioSource>();
        Wait(1);
        Assert.True(attack.isPlaying);
        Manager.PauseGame();
        Assert.True(Manager.PauseMenu.activeSelf);
        float x = enemy.transform.position.x;
        Wait(1);
        // While paused the walker does not move and the attack sound stops.
        Assert.Equal(x, enemy.transform.position.x);
        Assert.False(attack.isPlaying);

        Manager.PauseGame();
        Assert.False(Manager.PauseMenu.activeSelf);
        Wait(1);
        Assert.True(enemy.transform.position.x > x);
        Assert.True(attack.isPlaying);

        Manager.GameVolumeS.value = 0.3f;
        Manager.ChangeVolume();
        Assert.Equal(0.3f, AudioListener.volume);
        Manager.PauseGame();
        // PauseM(4) quits to the main menu, and time runs at normal speed again.
        Manager.PauseM(4);
        Loaded();
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }
}
