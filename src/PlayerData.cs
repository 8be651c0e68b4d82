/*
 * Groups a player's progress counters, stat bonuses, game volume and unlock flags as plain public
 * fields with no logic, so a serializer can read and set every value directly.
 */
using UnityEngine;

[System.Serializable] // Used for Serialization w/ save file
class PlayerData {

	public int Wave;
	public int Xp = 0;
    public int PlayerLevel;
    public int PlayerXp;
    public int LevelUpXp;
    public int PrevLevelUpXp = 0;
    public float XpInterest;
    public float ReloadBonus;
    public float DamageBonus;
    public float HealthBonus;
    public float AbilityRecoverBonus;
    public float StyleRecoverBonus;
    public float GameVolume;
	/// <summary>
	/// Every unlock flag starts false, including those without an initializer, because bool fields
	/// default to false.
	/// </summary>
	public bool StoneArrowU; // Stone Arrow unlocked?
	public bool BoneArrowU = false;
	public bool IronArrowU = false;
	public bool ObsidianArrowU = false;
	public bool StoneWallU;
	public bool KeepU = false;
	public bool GateHouseU = false;
	public bool TowersU = false;
	public bool ProngedU = false;
	public bool SharpenedU = false;
	public bool PoisonU = false;
	public bool HeavyU = false;
	public bool ReloadU = false;
	public bool OilU = false;
	public bool TripleU = false;
	public bool VolleyU = false;
}
