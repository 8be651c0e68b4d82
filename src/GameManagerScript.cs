/*
 * Runs one round of a wave-based defence game and carries the player's progress between scenes in
 * static fields, which outlive scene loads. Start sizes the wave's enemy counts from Wave, Update
 * watches castle damage and the remaining enemies, and EndRound scores the round once, fills the
 * summary panel and freezes time. OkPressed banks the round's XP and moves to the upgrade scene,
 * while NewGame, LoadGame and LoadGame2 fill the statics and then load the gameplay scene.
 * Progress is saved in two separate ways: a fixed-order binary file (SaveGame, LoadGame) and
 * PlayerPrefs keys (SaveGame2, LoadGame2).
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.IO;

public class GameManagerScript : MonoBehaviour 
{
	//Common GameObjects
	public GameObject PauseMenu;
	public GameObject WaveOverC;
	public GameObject AdCanvas;

	//Common UIObjects
	public Slider GameVolumeS;
	public Button ContinueB;
	public Button OkB;
	public Text ContTx;
	public Text OkTx;
	public Text QuitTx;
	public Text PausetX;
	public Text WinLoseT;
	public Text WaveT;
	public Text CastleT;
	public Text VarietyT;
	public Text InterestT;
	public Text BonusT;


	//Common Variables
	public static int Wave;
	public static int TotalXp;
	public static int TotalRoundXp;
	public static int PlayerXP;
	public static int PlayerLevel;
	public static int LevelUpXp;
	public static int PrevLevelUpXp;
	public static int PlayerRoundXp;
	public static float PlayerMaxHealth;
	public static float XpInterest;
	public static float DamageBonus;
	public static float HealthBonus;
	public static float ReloadBonus;
	public static float AbilityRecoverBonus;
	public static float StyleRecoverBonus;
	public static float GameVolume;

	/// <summary>
	/// Enemies still waiting to be released for this wave, per type; Update treats the wave as
	/// cleared once these three and LiveEnemies add up to zero or less.
	/// </summary>
	public int Enemy1Count;
	public int Enemy2Count;
	public int Enemy3Count;
	public int LiveEnemies;
	public int KillVariety;
	/// <summary>
	/// Seconds of scaled time the wave has stayed cleared; the win is only declared once this
	/// passes 5.
	/// </summary>
	public float EndTimer;
	public bool Paused;
	public bool RoundOver;
	public bool RoundWon;
	/// <summary>
	/// One flag per arrow or ability type; Start clears them all, and in EndRound each one that is
	/// true adds 1 to KillVariety.
	/// </summary>
	public bool Normal;
	public bool Pronged;
	public bool Sharpened;
	public bool Poison;
	public bool Heavy;
	public bool Oil;
	public bool Triple;
	public bool Volley;
	/// <summary>
	/// Set by EndRound so that its scoring runs only once per round, even though Update keeps
	/// calling it every frame after the round ends.
	/// </summary>
	bool RoundXpCheck;
	/// <summary>
	/// Keeps the round-lost sound from being replayed on every frame after the castle falls.
	/// </summary>
	bool AudioCheck;
	int CurrentWave;
	/// <summary>
	/// Set to 1 on a win and 0 on a loss, so the wave bonus of Wave*150 XP is paid only for won
	/// rounds.
	/// </summary>
	int WinLoseMultiplier;
	int DisplayedInterestXP;
	float CastleHealth;
	AudioSource Audio;
	public AudioClip RoundLostSFX;

	void Awake ()
	{
		// Ads are initialised only on platforms the Advertisement API supports; the false argument
		// turns test mode off.
		if (Advertisement.isSupported) 
		{
			Advertisement.Initialize ("YOUR_GAME_ID", false);
		}
	}

	void Start () 
	{
		// AudioListener.volume is global, so the saved GameVolume applies to every sound in every
		// scene.
		Audio = GetComponent<AudioSource>();
		AudioListener.volume = GameVolume;

		// The pause menu, summary panel and round flags exist only in the gameplay scene; the
		// other scenes share this script but skip this setup.
		if(Application.loadedLevelName == ("Scene"))
		{
			GameVolumeS.value = GameVolume;

			//Initial GameObjects off
			PauseMenu.SetActive(false);
			WaveOverC.SetActive(false);
			AdCanvas.SetActive(false);

			//Initial UIObject settings
			ContinueB.interactable = false;
			// The Continue label stays invisible and its button disabled until EndRound shows the
			// summary.
			ContTx.color = Color.clear;

			//Initial Variable Settings
			RoundXpCheck = false;
			RoundOver = false;
			RoundWon = false;
			Paused = false;
			AudioCheck = false;

			PlayerRoundXp = 0;
		}
		// These flags are cleared in every scene, so KillVariety only counts types that have been
		// flagged since this scene started.
		Normal = false;
		Pronged = false;
		Sharpened = false;
		Poison = false;
		Heavy = false;
		Oil = false;
		Triple = false;
		Volley = false;

		// Unity's integer Random.Range leaves out the upper bound, so each count falls between
		// Wave and 2*Wave-1, e.g. Wave 4 gives 4 to 7. Waves up to 5 spawn only the first type,
		// waves 6 to 10 add the third type, and later waves use all three.
		if(Wave <= 5) Enemy1Count = Random.Range(Wave*1, Wave*2);
		
		if(Wave > 5 && Wave <= 10) 
		{
			Enemy1Count = Random.Range(Wave*1, Wave*2);
			Enemy3Count = Random.Range(Wave*1, Wave*2);
		}
		
		if(Wave > 10) 
		{
			Enemy1Count = Random.Range(Wave*1, Wave*2);
			Enemy2Count = Random.Range(Wave*1, Wave*2);
			Enemy3Count = Random.Range(Wave*1, Wave*2);
		}
	}

	/// <summary>
	/// Called from the summary panel: the wave advances only after a win, so a lost round replays
	/// the same wave. The round's XP is banked either way.
	/// </summary>
	public void OkPressed()
	{
		if(RoundWon == true)
		{
			Wave += 1;
		}
		TotalXp += TotalRoundXp;
		// EndRound froze time at 0, so time has to be restored before the upgrade scene loads.
		Time.timeScale = 1f;
		Application.LoadLevel("UpgradeMenu");
	}
	
	/// <summary>
	/// Swaps the round summary for the ad canvas.
	/// </summary>
	public void ContinuePressed()
	{
		WaveOverC.SetActive(false);
		AdCanvas.SetActive (true);
	}

	/// <summary>
	/// Values 0 and 2 recolour the Quit label, 4 returns to the main menu, and any other value does
	/// nothing.
	/// </summary>
	public void PauseM(int i)
	{
		switch(i)
		{
			case 0:
				QuitTx.color = Color.black;
				break;
			
			case 2:
				QuitTx.color = Color.green;
				break;

			case 3:
				break;

			case 4:
				Application.LoadLevel("MainMenu");
				break;
		}
	}

	void Update()
	{
		if(Application.loadedLevelName == ("Scene"))
		{
			// Loss check: damage is clamped to PlayerMaxHealth so that EndRound works out a castle
			// health of 0 rather than a negative value.
			if(GameObject.Find("Canvas").GetComponent<GameSceneScript>().CastleDamage >= PlayerMaxHealth)
			{
				GameObject.Find("Canvas").GetComponent<GameSceneScript>().CastleDamage = PlayerMaxHealth;
				RoundWon = false;
				WinLoseMultiplier = 0;

				if(AudioCheck == false)
				{
					Audio.PlayOneShot(RoundLostSFX);
					AudioCheck = true;
				}

				// This keeps running on every frame after the loss, but only the first EndRound
				// call does anything, because RoundXpCheck is set.
				EndRound();
			}
			
			// If the loss branch has already ended the round this frame, a later EndRound call
			// here is ignored. Once time is frozen, deltaTime is 0 and EndTimer stops growing.
			if(Enemy1Count + Enemy2Count + Enemy3Count + LiveEnemies <= 0)
			{
				EndTimer+= Time.deltaTime;
				if(EndTimer>5)
				{
					RoundWon = true;
					WinLoseMultiplier = 1;
					EndRound();
				}
			}
					
		}
	}
	
	/// <summary>
	/// Toggles pause by setting Time.timeScale between 0 and 1. It is ignored once the round is
	/// over, so the player cannot unfreeze the summary screen.
	/// </summary>
	public void PauseGame()
	{
		if(RoundOver == false)
		{
			if(Paused == true)
			{
				Paused = false;
				PauseMenu.SetActive(false);
				Time.timeScale = 1f;
			}
			else if(Paused == false)
			{
				Paused = true;
				PauseMenu.SetActive(true);
				Time.timeScale = 0f;
			}
		}
	}

	/// <summary>
	/// Called when the volume slider changes; it writes both the static that gets saved and the
	/// live listener volume.
	/// </summary>
	public void ChangeVolume()
	{
		GameVolume = GameVolumeS.value;
		AudioListener.volume = GameVolume;
	}
	
	/// <summary>
	/// Scores the round the first time it is called. XP is made of four parts: remaining castle
	/// health percent times 3, 50 per flagged type, Wave*150 on a win, and XpInterest percent of
	/// banked TotalXp.
	/// </summary>
	void EndRound()
	{
		if(RoundXpCheck == false)
		{
			if(Normal == true)
			{
				KillVariety +=1;
			}
			if(Pronged == true)
			{
				KillVariety +=1;
			}
			if(Sharpened == true)
			{
				KillVariety +=1;
			}
			if(Poison == true)
			{
				KillVariety +=1;
			}
			if(Heavy == true)
			{
				KillVariety +=1;
			}
			if(Oil == true)
			{
				KillVariety +=1;
			}
			if(Triple == true)
			{
				KillVariety +=1;
			}
			if(Volley == true)
			{
				KillVariety +=1;
			}

			// Example: with max health 500 and damage 100, health is 400, which is 80%, worth 240
			// XP.
			CastleHealth = PlayerMaxHealth - GameObject.Find("Canvas").GetComponent<GameSceneScript>().CastleDamage;
			if(CastleHealth > PlayerMaxHealth)
			{
				CastleHealth = PlayerMaxHealth;
			}

			// RoundXp is kept as a float, while TotalRoundXp below truncates each part to an int,
			// so the two totals can differ by a fraction.
			GameSceneScript.RoundXp += ((CastleHealth/PlayerMaxHealth)*100)*3;

			GameSceneScript.RoundXp += 50*KillVariety;

			GameSceneScript.RoundXp += Wave*150*WinLoseMultiplier;

			// Example: 1000 banked XP at 5% interest adds 50 XP.
			GameSceneScript.RoundXp += TotalXp*XpInterest/100;

			RoundXpCheck = true;
			RoundOver = true;

			CurrentWave = Wave;
			// Worked total for a won wave 3 with 80% health, 2 flagged types and 5% interest on
			// 1000 XP: 450 + 240 + 100 + 50 = 840.
			DisplayedInterestXP = (int)(TotalXp*XpInterest/100);
			TotalRoundXp = (CurrentWave * 150*WinLoseMultiplier) + (int)((CastleHealth/PlayerMaxHealth)*100*3) + (KillVariety*50) + (int)(TotalXp*XpInterest/100);

			WaveOverC.SetActive(true);
			if(RoundWon == true)
			{
				WinLoseT.text = "Round Summary: Won!";
			}
			else
			{
				WinLoseT.text = "Round Summary: Lost!";
			}
			WaveT.text = CurrentWave + " = +" + CurrentWave*150*WinLoseMultiplier + "XP";
			// The percent is shown to one decimal place, but the XP beside it is truncated to a
			// whole number.
			CastleT.text = ((CastleHealth/PlayerMaxHealth)*100).ToString("n1") + "% = +" + (int)(((CastleHealth/PlayerMaxHealth)*100)*3) + "XP";
			VarietyT.text = KillVariety + " = +" + (KillVariety*50) + "XP";
			InterestT.text = XpInterest + "% = +" + DisplayedInterestXP + "XP";
			BonusT.text = "Total Bonus: " + TotalRoundXp + "XP";
			
			ContinueB.interactable = true;
			ContTx.color = Color.black;

			// Freezing time stops gameplay and the EndTimer count until OkPressed sets it back to
			// 1.
			Time.timeScale = 0f;
		}
	}
	
	/// <summary>
	/// Hover colouring for the summary buttons, active only after the round ends: 0 and 1 set the
	/// Continue label to black and green, 2 and 3 do the same for the OK label.
	/// </summary>
	public void ColorText(int ID)
	{
		if(RoundOver == true)
		{
			switch(ID)
			{
				case 0:
					ContTx.color = Color.black;
					break;
					
				case 1:
					ContTx.color = Color.green;
					break;
					
				case 2:
					OkTx.color = Color.black;
					break;
					
				case 3:
					OkTx.color = Color.green;
					break;
			}
		}
	}

	/// <summary>
	/// Resets all progress to starting values, leveling starts at 500 XP for the first level-up,
	/// and every upgrade is cleared. It then loads the gameplay scene, whose Start reads Wave = 1
	/// to size the first wave.
	/// </summary>
	public void NewGame()
	{
		//Starting Save Values.
		Wave = 1;
		TotalXp = 0;
		PlayerLevel = 1;
		PlayerXP = 0; 
		LevelUpXp = 500; 
		PrevLevelUpXp = 0;
		UpgradeMenuScript.StoneArrowU = UpgradeMenuScript.BoneArrowU = UpgradeMenuScript.IronArrowU = UpgradeMenuScript.ObsidianArrowU = false;
		UpgradeMenuScript.StoneWallU = UpgradeMenuScript.KeepU = UpgradeMenuScript.GateHouseU = UpgradeMenuScript.TowersU = false;
		UpgradeMenuScript.ProngedU = UpgradeMenuScript.SharpenedU = UpgradeMenuScript.PoisonU = UpgradeMenuScript.HeavyU = false;
		UpgradeMenuScript.ReloadU = UpgradeMenuScript.OilU = UpgradeMenuScript.TripleU = UpgradeMenuScript.VolleyU = false;
		PlayerMaxHealth = 500; 
		XpInterest = 0; 
		DamageBonus = 0; 
		HealthBonus = 0; 
		ReloadBonus = 0; 
		AbilityRecoverBonus = 0; 
		StyleRecoverBonus = 0; 
		GameVolume = 1; 

		Application.LoadLevel ("Scene");
	}

	public void SaveGame()
	{
		// File.Create replaces any earlier save file at this path.
		FileStream file = File.Create(Application.persistentDataPath + "/PlayerInfo.dat");
		PlayerData data = new PlayerData();
		//Values to be saved
		data.Xp = TotalXp;
		data.Wave = Wave;
		data.PlayerLevel = PlayerLevel;
		data.PlayerXp = PlayerXP;
		data.LevelUpXp = LevelUpXp;
		data.PrevLevelUpXp = PrevLevelUpXp;
		data.XpInterest = XpInterest;
		data.ReloadBonus = ReloadBonus;
		data.DamageBonus = DamageBonus;
		data.HealthBonus = HealthBonus;
		data.AbilityRecoverBonus = AbilityRecoverBonus;
		data.StyleRecoverBonus = StyleRecoverBonus;
		data.GameVolume = GameVolume;
		//Upgrades
		data.StoneArrowU = UpgradeMenuScript.StoneArrowU;
		data.BoneArrowU = UpgradeMenuScript.BoneArrowU;
		data.IronArrowU = UpgradeMenuScript.IronArrowU;
		data.ObsidianArrowU = UpgradeMenuScript.ObsidianArrowU;
		data.StoneWallU = UpgradeMenuScript.StoneWallU;
		data.KeepU = UpgradeMenuScript.KeepU;
		data.GateHouseU = UpgradeMenuScript.GateHouseU;
		data.TowersU = UpgradeMenuScript.TowersU;
		data.ProngedU = UpgradeMenuScript.ProngedU;
		data.SharpenedU = UpgradeMenuScript.SharpenedU;
		data.PoisonU = UpgradeMenuScript.PoisonU;
		data.HeavyU = UpgradeMenuScript.HeavyU;
		data.ReloadU = UpgradeMenuScript.ReloadU;
		data.OilU = UpgradeMenuScript.OilU;
		data.TripleU = UpgradeMenuScript.TripleU;
		data.VolleyU = UpgradeMenuScript.VolleyU;
		
		//End Upgrades

		WritePlayerData(file, data);
		file.Close();
	} 
	
	/// <summary>
	/// Does nothing when no save file exists. Otherwise it restores every static and upgrade flag
	/// from the file, then enters the gameplay scene.
	/// </summary>
	public void LoadGame()
	{
		if(File.Exists(Application.persistentDataPath + "/PlayerInfo.dat"))
		{
			using FileStream file = File.Open(Application.persistentDataPath + "/PlayerInfo.dat", FileMode.Open);
			// A file shorter than the expected layout makes BinaryReader throw before any statics
			// are assigned.
			PlayerData data = ReadPlayerData(file);
			file.Close();
			TotalXp = data.Xp;
			Wave = data.Wave;
			PlayerLevel = data.PlayerLevel;
			PlayerXP = data.PlayerXp;
			LevelUpXp = data.LevelUpXp;
			PrevLevelUpXp = data.PrevLevelUpXp;
			XpInterest = data.XpInterest;
			ReloadBonus = data.ReloadBonus;
			DamageBonus = data.DamageBonus;
			HealthBonus = data.HealthBonus;
			AbilityRecoverBonus = data.AbilityRecoverBonus;
			StyleRecoverBonus = data.StyleRecoverBonus;
			GameVolume = data.GameVolume;
			//Upgrades
			UpgradeMenuScript.StoneArrowU = data.StoneArrowU;
			UpgradeMenuScript.BoneArrowU = data.BoneArrowU;
			UpgradeMenuScript.IronArrowU = data.IronArrowU;
			UpgradeMenuScript.ObsidianArrowU = data.ObsidianArrowU;
			UpgradeMenuScript.StoneWallU = data.StoneWallU;
			UpgradeMenuScript.KeepU = data.KeepU;
			UpgradeMenuScript.GateHouseU = data.GateHouseU;
			UpgradeMenuScript.TowersU = data.TowersU;
			UpgradeMenuScript.ProngedU = data.ProngedU;
			UpgradeMenuScript.SharpenedU = data.SharpenedU;
			UpgradeMenuScript.PoisonU = data.PoisonU;
			UpgradeMenuScript.HeavyU = data.HeavyU;
			UpgradeMenuScript.ReloadU = data.ReloadU;
			UpgradeMenuScript.OilU = data.OilU;
			UpgradeMenuScript.TripleU = data.TripleU;
			UpgradeMenuScript.VolleyU = data.VolleyU;

			Application.LoadLevel ("Scene");
		}
	}

	/// <summary>
	/// Writes the fields in a fixed order with no header or field names, so adding or moving a
	/// field also needs the same change in ReadPlayerData.
	/// </summary>
	void WritePlayerData(Stream stream, PlayerData data)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		writer.Write(data.Xp);
		writer.Write(data.Wave);
		writer.Write(data.PlayerLevel);
		writer.Write(data.PlayerXp);
		writer.Write(data.LevelUpXp);
		writer.Write(data.PrevLevelUpXp);
		writer.Write(data.XpInterest);
		writer.Write(data.ReloadBonus);
		writer.Write(data.DamageBonus);
		writer.Write(data.HealthBonus);
		writer.Write(data.AbilityRecoverBonus);
		writer.Write(data.StyleRecoverBonus);
		writer.Write(data.GameVolume);
		writer.Write(data.StoneArrowU);
		writer.Write(data.BoneArrowU);
		writer.Write(data.IronArrowU);
		writer.Write(data.ObsidianArrowU);
		writer.Write(data.StoneWallU);
		writer.Write(data.KeepU);
		writer.Write(data.GateHouseU);
		writer.Write(data.TowersU);
		writer.Write(data.ProngedU);
		writer.Write(data.SharpenedU);
		writer.Write(data.PoisonU);
		writer.Write(data.HeavyU);
		writer.Write(data.ReloadU);
		writer.Write(data.OilU);
		writer.Write(data.TripleU);
		writer.Write(data.VolleyU);
		// Flushing pushes the writer's buffered bytes into the file before SaveGame closes it.
		writer.Flush();
	}

	/// <summary>
	/// Reads the fields back in the same order WritePlayerData wrote them, using the matching type
	/// for each: ReadInt32, ReadSingle or ReadBoolean.
	/// </summary>
	PlayerData ReadPlayerData(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		PlayerData data = new PlayerData();
		data.Xp = reader.ReadInt32();
		data.Wave = reader.ReadInt32();
		data.PlayerLevel = reader.ReadInt32();
		data.PlayerXp = reader.ReadInt32();
		data.LevelUpXp = reader.ReadInt32();
		data.PrevLevelUpXp = reader.ReadInt32();
		data.XpInterest = reader.ReadSingle();
		data.ReloadBonus = reader.ReadSingle();
		data.DamageBonus = reader.ReadSingle();
		data.HealthBonus = reader.ReadSingle();
		data.AbilityRecoverBonus = reader.ReadSingle();
		data.StyleRecoverBonus = reader.ReadSingle();
		data.GameVolume = reader.ReadSingle();
		data.StoneArrowU = reader.ReadBoolean();
		data.BoneArrowU = reader.ReadBoolean();
		data.IronArrowU = reader.ReadBoolean();
		data.ObsidianArrowU = reader.ReadBoolean();
		data.StoneWallU = reader.ReadBoolean();
		data.KeepU = reader.ReadBoolean();
		data.GateHouseU = reader.ReadBoolean();
		data.TowersU = reader.ReadBoolean();
		data.ProngedU = reader.ReadBoolean();
		data.SharpenedU = reader.ReadBoolean();
		data.PoisonU = reader.ReadBoolean();
		data.HeavyU = reader.ReadBoolean();
		data.ReloadU = reader.ReadBoolean();
		data.OilU = reader.ReadBoolean();
		data.TripleU = reader.ReadBoolean();
		data.VolleyU = reader.ReadBoolean();
		return data;
	}
	
	/// <summary>
	/// A second save format using PlayerPrefs, with one key per static. Upgrade flags are stored as
	/// 1 or 0 because PlayerPrefs has no bool type.
	/// </summary>
	public void SaveGame2()
	{
		PlayerPrefs.SetInt("TotalXp", TotalXp);
		PlayerPrefs.SetInt("Wave", Wave);
		PlayerPrefs.SetInt("PlayerLevel", PlayerLevel);
		PlayerPrefs.SetInt("PlayerXP", PlayerXP);
		PlayerPrefs.SetInt("LevelUpXp", LevelUpXp);
		PlayerPrefs.SetInt("PrevLevelUpXp", PrevLevelUpXp);
		PlayerPrefs.SetFloat("XpInterest", XpInterest);
		PlayerPrefs.SetFloat("ReloadBonus", ReloadBonus);
		PlayerPrefs.SetFloat("DamageBonus", DamageBonus);
		PlayerPrefs.SetFloat("HealthBonus", HealthBonus);
		PlayerPrefs.SetFloat("AbilityRecoverBonus", AbilityRecoverBonus);
		PlayerPrefs.SetFloat("StyleRecoverBonus", StyleRecoverBonus);
		PlayerPrefs.SetFloat("GameVolume", GameVolume);

		//Upgrades
		if(UpgradeMenuScript.StoneArrowU == true)
		{
			PlayerPrefs.SetInt("StoneArrowU", 1);
		}
		else
		{
			PlayerPrefs.SetInt("StoneArrowU", 0);
		}

		if(UpgradeMenuScript.BoneArrowU == true)
		{
			PlayerPrefs.SetInt("BoneArrowU", 1);
		}
		else
		{
			PlayerPrefs.SetInt("BoneArrowU", 0);
		}

		if(UpgradeMenuScript.IronArrowU == true)
		{
			PlayerPrefs.SetInt("IronArrowU", 1);
		}
		else
		{
			PlayerPrefs.SetInt("IronArrowU", 0);
		}

		if(UpgradeMenuScript.ObsidianArrowU == true)
		{
			PlayerPrefs.SetInt("ObsidianArrowU", 1);
		}
		else
		{
			PlayerPrefs.SetInt("ObsidianArrowU", 0);
		}

		if(UpgradeMenuScript.StoneWallU == true)
		{
			PlayerPrefs.SetInt("StoneWallU", 1);
		}
		else
		{
			PlayerPrefs.SetInt("StoneWallU", 0);
		}

		if(UpgradeMenuScript.KeepU == true)
		{
			PlayerPrefs.SetInt("KeepU", 1);
		}
		else
		{
			PlayerPrefs.SetInt("KeepU", 0);
		}

		if(UpgradeMenuScript.GateHouseU == true)
		{
			PlayerPrefs.SetInt("GateHouseU", 1);
		}
		else
		{
			PlayerPrefs.SetInt("GateHouseU", 0);
		}

		if(UpgradeMenuScript.TowersU == true)
		{
			PlayerPrefs.SetInt("TowersU", 1);
		}
		else
		{
			PlayerPrefs.SetInt("TowersU", 0);
		}

		if(UpgradeMenuScript.ProngedU == true)
		{
			PlayerPrefs.SetInt("ProngedU", 1);
		}
		else
		{
			PlayerPrefs.SetInt("ProngedU", 0);
		}

		if(UpgradeMenuScript.SharpenedU == true)
		{
			PlayerPrefs.SetInt("SharpenedU", 1);
		}
		else
		{
			PlayerPrefs.SetInt("SharpenedU", 0);
		}

		if(UpgradeMenuScript.PoisonU == true)
		{
			PlayerPrefs.SetInt("PoisonU", 1);
		}
		else
		{
			PlayerPrefs.SetInt("PoisonU", 0);
		}

		if(UpgradeMenuScript.HeavyU == true)
		{
			PlayerPrefs.SetInt("HeavyU", 1);
		}
		else
		{
			PlayerPrefs.SetInt("HeavyU", 0);
		}

		if(UpgradeMenuScript.ReloadU == true)
		{
			PlayerPrefs.SetInt("ReloadU", 1);
		}
		else
		{
			PlayerPrefs.SetInt("ReloadU", 0);
		}

		if(UpgradeMenuScript.OilU == true)
		{
			PlayerPrefs.SetInt("OilU", 1);
		}
		else
		{
			PlayerPrefs.SetInt("OilU", 0);
		}

		if(UpgradeMenuScript.TripleU == true)
		{
			PlayerPrefs.SetInt("TripleU", 1);
		}
		else
		{
			PlayerPrefs.SetInt("TripleU", 0);
		}

		if(UpgradeMenuScript.VolleyU == true)
		{
			PlayerPrefs.SetInt("VolleyU", 1);
		}
		else
		{
			PlayerPrefs.SetInt("VolleyU", 0);
		}
		//End Upgrades

		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, and NewGame starts Wave at 1, so a Wave
	/// above 0 shows that a PlayerPrefs save exists.
	/// </summary>
	public bool CheckLoadGame2()
	{
		if(PlayerPrefs.GetInt("Wave") > 0)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Missing keys read as 0, so any upgrade not stored as exactly 1 is restored as false.
	/// </summary>
	public void LoadGame2()
	{
		TotalXp = PlayerPrefs.GetInt("TotalXp");
		Wave = PlayerPrefs.GetInt("Wave");
		PlayerLevel = PlayerPrefs.GetInt("PlayerLevel");
		PlayerXP = PlayerPrefs.GetInt("PlayerXP");
		LevelUpXp = PlayerPrefs.GetInt("LevelUpXp");
		PrevLevelUpXp = PlayerPrefs.GetInt("PrevLevelUpXp");
		XpInterest = PlayerPrefs.GetFloat("XpInterest");
		ReloadBonus = PlayerPrefs.GetFloat("ReloadBonus");
		DamageBonus = PlayerPrefs.GetFloat("DamageBonus");
		HealthBonus = PlayerPrefs.GetFloat("HealthBonus");
		AbilityRecoverBonus = PlayerPrefs.GetFloat("AbilityRecoverBonus");
		StyleRecoverBonus = PlayerPrefs.GetFloat("StyleRecoverBonus");
		GameVolume = PlayerPrefs.GetFloat("GameVolume");

		//Upgrades
		if(PlayerPrefs.GetInt("StoneArrowU") == 1)
		{
			UpgradeMenuScript.StoneArrowU = true;
		}
		else
		{
			UpgradeMenuScript.StoneArrowU = false;
		}

		if(PlayerPrefs.GetInt("BoneArrowU") == 1)
		{
			UpgradeMenuScript.BoneArrowU = true;
		}
		else
		{
			UpgradeMenuScript.BoneArrowU = false;
		}

		if(PlayerPrefs.GetInt("IronArrowU") == 1)
		{
			UpgradeMenuScript.IronArrowU = true;
		}
		else
		{
			UpgradeMenuScript.IronArrowU = false;
		}

		if(PlayerPrefs.GetInt("ObsidianArrowU") == 1)
		{
			UpgradeMenuScript.ObsidianArrowU = true;
		}
		else
		{
			UpgradeMenuScript.ObsidianArrowU = false;
		}

		if(PlayerPrefs.GetInt("StoneWallU") == 1)
		{
			UpgradeMenuScript.StoneWallU = true;
		}
		else
		{
			UpgradeMenuScript.StoneWallU = false;
		}

		if(PlayerPrefs.GetInt("KeepU") == 1)
		{
			UpgradeMenuScript.KeepU = true;
		}
		else
		{
			UpgradeMenuScript.KeepU = false;
		}

		if(PlayerPrefs.GetInt("GateHouseU") == 1)
		{
			UpgradeMenuScript.GateHouseU = true;
		}
		else
		{
			UpgradeMenuScript.GateHouseU = false;
		}

		if(PlayerPrefs.GetInt("TowersU") == 1)
		{
			UpgradeMenuScript.TowersU = true;
		}
		else
		{
			UpgradeMenuScript.TowersU = false;
		}

		if(PlayerPrefs.GetInt("ProngedU") == 1)
		{
			UpgradeMenuScript.ProngedU = true;
		}
		else
		{
			UpgradeMenuScript.ProngedU = false;
		}

		if(PlayerPrefs.GetInt("SharpenedU") == 1)
		{
			UpgradeMenuScript.SharpenedU = true;
		}
		else
		{
			UpgradeMenuScript.SharpenedU = false;
		}

		if(PlayerPrefs.GetInt("PoisonU") == 1)
		{
			UpgradeMenuScript.PoisonU = true;
		}
		else
		{
			UpgradeMenuScript.PoisonU = false;
		}

		if(PlayerPrefs.GetInt("HeavyU") == 1)
		{
			UpgradeMenuScript.HeavyU = true;
		}
		else
		{
			UpgradeMenuScript.HeavyU = false;
		}

		if(PlayerPrefs.GetInt("ReloadU") == 1)
		{
			UpgradeMenuScript.ReloadU = true;
		}
		else
		{
			UpgradeMenuScript.ReloadU = false;
		}

		if(PlayerPrefs.GetInt("OilU") == 1)
		{
			UpgradeMenuScript.OilU = true;
		}
		else
		{
			UpgradeMenuScript.OilU = false;
		}

		if(PlayerPrefs.GetInt("TripleU") == 1)
		{
			UpgradeMenuScript.TripleU = true;
		}
		else
		{
			UpgradeMenuScript.TripleU = false;
		}

		if(PlayerPrefs.GetInt("VolleyU") == 1)
		{
			UpgradeMenuScript.VolleyU = true;
		}
		else
		{
			UpgradeMenuScript.VolleyU = false;
		}
		//End Upgrades
		
		if(Wave != 0)
		{
			Application.LoadLevel ("Scene");
		}
	}

}
