/*
 * Checks the Oil and Volley abilities by pressing their buttons, stepping game time with Wait and
 * reading the battle UI and enemy health; Reload and Triple shoot in BallistaTests.
 */
using UnityEngine;
using Xunit;

/// <summary>The Reload, Triple, Oil and Volley abilities (Reload and Triple shoot in BallistaTests).</summary>
public class AbilityTests : GameTest
{
    [Fact]
    public void OilBurnsAfterTwoAndAHalfSecondsHurtsTheEnemyInItAndEndsAfterFifteen()
    {
        NewGame("OilU");
        // With the ability recover bonus at 20, the oil button's cooldown text reads 47 right
        // after use.
        GameManagerScript.AbilityRecoverBonus = 20;
        Enemy1Script enemy = Spawn(4, -3);
        var oil = Script<OilScript>();
        Battle.ButtonPressed(6);
        Engine.Step(Frame);
        Assert.Equal("47", Battle.OilTx.text);
        Assert.False(Battle.OilB.interactable);

        // At 2.4 seconds the oil has not caught, so the enemy keeps its full 70 health; one more
        // second passes the 2.5 second mark.
        Wait(2.4f);
        Assert.False(oil.OilBurn.activeSelf);
        Assert.Equal(70, enemy.Health);
        Wait(1);
        Assert.True(oil.OilBurn.activeSelf);
        Assert.True(enemy.Health < 70);
        Assert.True(Manager.Oil);

        // Twelve more seconds put the run at 15.4 seconds, past the fifteen second end.
        Wait(12);
        Assert.False(oil.Active);
        Assert.False(oil.OilBurn.activeSelf);
    }

    [Fact]
    public void VolleyHitsEveryLiveEnemyOnceAndItsKillCountsInTheVariety()
    {
        NewGame("VolleyU");
        Enemy1Script walker = Spawn(-5, 0);
        Enemy1Script weak = Spawn(0, -4);
        walker.Speed = 1.25f;
        weak.Health = 10;
        // Volley fires one arrow per live enemy, so these two enemies give two arrows at once.
        Battle.ButtonPressed(8);
        Assert.Equal(2, Arrows());
        Assert.False(Battle.VolleyB.interactable);

        Wait(1.5f);
        Assert.Equal(70 - 30, walker.Health);
        Assert.Equal(0, Arrows());
        walker.Health = 0;
        Wait(7);
        Assert.Equal("2 = +100XP", Manager.VarietyT.text);
    }

    [Fact]
    public void ALockedAbilityDoesNothing()
    {
        NewGame();
        Spawn(0, 0);
        Battle.ButtonPressed(6);
        Battle.ButtonPressed(8);
        Engine.Step(Frame);
        Assert.False(Script<OilScript>().Active);
        Assert.Equal(0, Arrows());
    }
}
