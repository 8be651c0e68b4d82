/*
 * Drives the ballista with clicks and the special-arrow buttons, then checks enemy health, arrow
 * counts, XP totals and the button state each arrow type leaves. Every test starts from NewGame
 * with the named upgrades and spawns enemies where the arrow's line from y 3 will meet them.
 */
using UnityEngine;
using Xunit;

/// <summary>The ballista, its arrows and the special arrows.</summary>
public class BallistaTests : GameTest
{
    [Fact]
    public void ShootingAWaveOneEnemyDeadGivesHitAndKillXpAndWinsTheRound()
    {
        NewGame();
        Enemy1Script enemy = Spawn(0, 3);
        // Five hits take 70 health to -5, so a plain arrow does 15; the kill is scored during the
        // extra second below.
        for (int i = 0; i < 5; i++) Shoot(-10, 3);
        Assert.Equal(-5, enemy.Health);
        Wait(1);
        // Each hit gives 10 total XP and 30 round XP, and the kill gives 25 and 75 more.
        Assert.Equal(5 * 10 + 25, GameManagerScript.TotalXp);
        Assert.Equal(5 * 30 + 75, GameManagerScript.PlayerRoundXp);

        Wait(5);
        Assert.Equal("Round Summary: Won!", Manager.WinLoseT.text);
        // One kind of enemy killed gives 50 XP of variety bonus.
        Assert.Equal("1 = +50XP", Manager.VarietyT.text);
        Manager.OkPressed();
        Assert.Equal(2, GameManagerScript.Wave);
    }

    [Fact]
    public void AHeadshotDoesDoubleDamage()
    {
        NewGame();
        // At y 2.3 the arrow fired along y 3 meets the head, and 30 damage is double the plain 15.
        Enemy1Script enemy = Spawn(0, 2.3f);
        Shoot(-10, 3);
        Assert.Equal(40, enemy.Health);
        Assert.Equal(20, GameManagerScript.TotalXp);
    }

    [Fact]
    public void APressBeforeTheReloadShootsNothingUnlessReloadRuns()
    {
        NewGame("ReloadU");
        // Without Reload running, a click at the very start fires no arrow.
        Engine.Click(-10, 3);
        Engine.Step(Frame);
        Assert.Equal(0, Arrows());

        Battle.ButtonPressed(5);
        Assert.True(Battle.ReloadA);
        // With Reload running, two clicks one frame apart both fire.
        Engine.Click(-10, 3);
        Engine.Step(Frame);
        Engine.Click(-10, 3);
        Engine.Step(Frame);
        Assert.Equal(2, Arrows());
    }

    [Fact]
    public void TripleShootsThreeAndItsKillCountsInTheVariety()
    {
        NewGame("TripleU");
        Enemy1Script enemy = Spawn(0, 3);
        // At 10 health the enemy dies to the triple shot, whose kill must still count toward the
        // variety bonus.
        enemy.Health = 10;
        Wait(2);
        Battle.ButtonPressed(7);
        Engine.Click(-10, 3);
        Engine.Step(Frame);
        Assert.Equal(3, Arrows());

        Wait(7);
        Assert.Equal("2 = +100XP", Manager.VarietyT.text);
    }

    [Fact]
    public void ProngedMakesTheEnemyBleedAndPoisonSpreadsWithObsidian()
    {
        NewGame("ProngedU");
        Enemy1Script enemy = Spawn(0, 3);
        Battle.ButtonPressed(1);
        Shoot(-10, 3);
        Assert.True(enemy.Bleeding);
        Assert.False(enemy.Poisoned);

        Engine.Load("MainMenu");
        NewGame("PoisonU", "BoneArrowU", "ObsidianArrowU");
        Enemy1Script first = Spawn(0, 3);
        Enemy1Script neighbour = Spawn(0, 0.8f);
        Battle.ButtonPressed(3);
        Shoot(-10, 3);
        // The hit takes the first enemy to 40, and the lower bound leaves room for poison ticks
        // before the check.
        Assert.InRange(first.Health, 38, 70 - 30);
        Assert.True(first.Poisoned);
        Assert.False(neighbour.Poisoned);
        // The neighbour 2.2 units away catches the poison only after time passes.
        Wait(4.5f);
        Assert.True(neighbour.Poisoned);
    }

    [Fact]
    public void SharpenedHitsTwoEnemiesInALineAndAPlainArrowOne()
    {
        NewGame("SharpenedU", "BoneArrowU");
        Enemy1Script near = Spawn(0, 3);
        Enemy1Script far = Spawn(-3, 3);
        Battle.ButtonPressed(2);
        Shoot(-10, 3);
        // Sharpened passes through, so both enemies in the line lose 20.
        Assert.Equal(50, near.Health);
        Assert.Equal(50, far.Health);

        // CancelUpgrade ends the sharpened effect, so the next shot stops at the near enemy.
        Battle.CancelUpgrade();
        Shoot(-10, 3);
        Assert.Equal(30, near.Health);
        Assert.Equal(50, far.Health);
    }

    [Fact]
    public void ASpecialArrowRunsTenSecondsThenCoolsDownLessTheStyleBonus()
    {
        NewGame("ProngedU");
        GameManagerScript.StyleRecoverBonus = 20;
        Battle.HighlightButton(1);
        Assert.Same(Battle.ProngedS2, Battle.ProngedB.image.sprite);
        Battle.HighlightButton(0);
        Assert.Same(Battle.ProngedS1, Battle.ProngedB.image.sprite);

        Battle.ButtonPressed(1);
        Assert.True(Battle.ProngedA);
        Assert.False(Battle.ProngedB.interactable);
        // The effect lasts ten seconds: still on at 9.9, off at 10.1.
        Wait(9.9f);
        Assert.True(Battle.ProngedA);
        Wait(0.2f);
        Assert.False(Battle.ProngedA);
        // With the style bonus at 20 the cooldown reads 23 when it starts, and 24 more seconds
        // clear it.
        Assert.Equal("23", Battle.ProngedTx.text);
        Wait(24);
        Assert.True(Battle.ProngedB.interactable);
        Battle.ButtonPressed(1);
        Assert.True(Battle.ProngedA);
    }

    [Fact]
    public void HoveringAnActiveEffectsButtonShowsTheCancelButtonAndTheEffectRunsUntilItIsClicked()
    {
        NewGame("ProngedU");
        Battle.ButtonPressed(1);
        Battle.OnButton(1);
        // Hovering the active effect's button shows the cancel button at full scale; hovering
        // another button hides it but leaves the effect on.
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
}
