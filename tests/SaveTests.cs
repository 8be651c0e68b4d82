/*
 * Checks both save paths, PlayerPrefs through SaveGame2 and LoadGame2 and the binary
 * PlayerInfo.dat file through SaveGame and LoadGame. It compares snapshots of every saved static
 * field, read by reflection.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The PlayerPrefs save and the binary save.</summary>
public class SaveTests : GameTest
{
    static readonly string[] Values = { "TotalXp", "Wave", "PlayerLevel", "PlayerXP", "LevelUpXp", "PrevLevelUpXp", "XpInterest", "ReloadBonus",
        "DamageBonus", "HealthBonus", "AbilityRecoverBonus", "StyleRecoverBonus", "GameVolume" };
    static readonly string[] Flags = { "StoneArrowU", "BoneArrowU", "IronArrowU", "ObsidianArrowU", "StoneWallU", "KeepU", "GateHouseU", "TowersU",
        "ProngedU", "SharpenedU", "PoisonU", "HeavyU", "ReloadU", "OilU", "TripleU", "VolleyU" };

    /// <summary>Gives every saved value its own number and every other upgrade flag.</summary>
    static void Fill()
    {
        for (int i = 0; i < Values.Length; i++)
        {
            var field = typeof(GameManagerScript).GetField(Values[i]);
            // Ints get 100 plus their index and floats their index plus 0.5, so no two values
            // share a number.
            field.SetValue(null, field.FieldType == typeof(int) ? (object)(100 + i) : i + 0.5f);
        }
        // Flags alternate true and false, so two neighbouring flags that were swapped would show.
        for (int i = 0; i < Flags.Length; i++) typeof(UpgradeMenuScript).GetField(Flags[i]).SetValue(null, i % 2 == 0);
    }

    /// <summary>
    /// Values come first, then flags, each in list order, so Assert.Equal compares each field with
    /// itself.
    /// </summary>
    static object[] Snapshot() => Values.Select(v => typeof(GameManagerScript).GetField(v).GetValue(null))
        .Concat(Flags.Select(f => typeof(UpgradeMenuScript).GetField(f).GetValue(null))).ToArray();

    [Fact]
    public void SaveGame2ThenLoadGame2BringsBackEveryValueAndOpensTheBattle()
    {
        Assert.False(Manager.CheckLoadGame2());
        Fill();
        object[] saved = Snapshot();
        Manager.SaveGame2();
        Assert.True(Manager.CheckLoadGame2());

        Manager.NewGame();
        // NewGame must change the snapshot, or the load that follows would prove nothing.
        Assert.NotEqual(saved, Snapshot());
        Manager.LoadGame2();
        Loaded();

        Assert.Equal(saved, Snapshot());
        Assert.Equal("Scene", Application.loadedLevelName);
    }

    [Fact]
    public void SaveGameThenLoadGameRoundTripsTheBinaryFile()
    {
        Fill();
        object[] saved = Snapshot();
        Manager.SaveGame();
        Manager.NewGame();
        Manager.LoadGame();
        Loaded();

        Assert.Equal(saved, Snapshot());
        Assert.Equal("Scene", Application.loadedLevelName);
    }

    [Fact]
    public void AFileShorterThanTheLayoutThrowsBeforeAnyValueChanges()
    {
        Fill();
        object[] before = Snapshot();
        // A 30 byte file ends before the full layout.
        File.WriteAllBytes(Application.persistentDataPath + "/PlayerInfo.dat", new byte[30]);

        Assert.Throws<EndOfStreamException>(() => Manager.LoadGame());
        // The throw must come before any field is set.
        Assert.Equal(before, Snapshot());
    }
}
