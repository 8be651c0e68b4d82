/*
 * Runs the screen shown between rounds, in three stages. First it moves the round's XP into the
 * player's level XP a few points per frame. Each time a level threshold is reached it plays a
 * bonus roulette. Throughout, it sells sixteen upgrades in four tracks of four, unlocked along
 * prerequisite chains. Progress lives in static fields on GameManagerScript and in this class's
 * static bought flags. Counting waits for AdDone, which AdFinished or OkPressed sets. UpgradeInfo
 * previews an upgrade, Click opens its info panel, and BuyUpgrade passes the stored ID to one of
 * four purchase methods that deduct the cost, save and rebuild the buttons.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start fetches the AudioSource from this same GameObject, so one must be attached. It carries
/// both the looping count sound and the one-shot effects.
/// </summary>
public class UpgradeMenuScript : MonoBehaviour {



	private AudioSource Audio;
	/// <summary>
	/// UpgradeSFX plays on a purchase and when a level bonus is awarded. CountingXpSFX loops while
	/// XP is transferred. LevelUpSFX plays when a threshold is reached.
	/// </summary>
	public AudioClip UpgradeSFX, LevelUpSFX, CountingXpSFX;
	/// <summary>
	/// Update does nothing beyond refreshing two labels until this is true. Start clears it; a
	/// skipped ad or OkPressed sets it.
	/// </summary>
	public bool AdDone = false;

	public GameObject UpgradesCanvas;
	public GameObject LevelUpCanvas;
	public GameObject InfoCanvas;
	public GameObject AdCanvas;

	//Upgrade Buttons
	public Button StoneArrowB;
	public Button BoneArrowB;
	public Button IronArrowB;
	public Button ObsidianArrowB;
	public Button StoneWallB;
	public Button KeepB;
	public Button GateHouseB;
	public Button TowersB;
	public Button ProngedB;
	public Button SharpenedB;
	public Button PoisonB;
	public Button HeavyB;
	public Button ReloadB;
	public Button OilB;
	public Button TripleB;
	public Button VolleyB;
	/// <summary>
	/// The button that was last previewed, and the sprite it had before the preview. Cancel and
	/// UpgradeInfo use them to put a placeholder back when nothing was bought.
	/// </summary>
	private Button HolderB;

	public Button ContB;
	public Button DoneB;

	//Text
	public Text XpTx;
	public Text LevelTx;
	public Text LevelTx2;
	public Text LevelXpTx;
	public Text AdTx;
	public Text OkTx;

	//Info
	public Text NameTx;
	public Text DescTx;
	public Text CostTx;

	//Bonus
	public Text DamageT;
	public Text HealthT;
	public Text ReloadSpeedT;
	public Text AbilityT;
	public Text StyleT;
	public Text InterestT;
	public Text Buy;

	//Slider
	public Slider XpSlider;

	/// <summary>
	/// Set by UpgradeInfo for the previewed upgrade. It stays 0 until the first preview, so the
	/// restore checks never touch HolderB while it is still unassigned.
	/// </summary>
	private int UpgradeCost;
	/// <summary>
	/// The ID, from 1 to 16, that BuyUpgrade will buy. UpgradeInfo changes it only on calls made
	/// while no click is pending.
	/// </summary>
	private int UpgradeClicked;
	/// <summary>
	/// True after a successful purchase, so Cancel leaves the bought upgrade's sprite showing
	/// instead of reverting it.
	/// </summary>
	private bool UpgradeUnlocked = false;
	/// <summary>
	/// True only when the stored upgrade is available and not yet bought. It colours the Buy text
	/// and gates BuyUpgrade.
	/// </summary>
	private bool ShowBuy = false;


	/// <summary>
	/// Bought flags. Being static, they outlive the scene reload done by Continue. Every
	/// Set...Buttons method rebuilds from them.
	/// </summary>
	public static bool StoneArrowU = false;
	public static bool BoneArrowU = false;
	public static bool IronArrowU = false;
	public static bool ObsidianArrowU = false;
	public static bool StoneWallU = false;
	public static bool KeepU = false;
	public static bool GateHouseU = false;
	public static bool TowersU = false;
	public static bool ProngedU = false;
	public static bool SharpenedU = false;
	public static bool PoisonU = false;
	public static bool HeavyU = false;
	public static bool ReloadU = false;
	public static bool OilU = false;
	public static bool TripleU = false;
	public static bool VolleyU = false;

	/// <summary>
	/// Availability flags. Set...Buttons sets them true when a tier opens, and nothing here sets
	/// them back to false. UpgradeInfo pairs them with the bought flags to decide ShowBuy.
	/// </summary>
	private bool StoneArrowA = false;
	private bool BoneArrowA = false;
	private bool IronArrowA = false;
	private bool ObsidianArrowA = false;
	private bool StoneWallA = false;
	private bool KeepA = false;
	private bool GateHouseA = false;
	private bool TowersA = false;
	private bool ProngedA = false;
	private bool SharpenedA = false;
	private bool PoisonA = false;
	private bool HeavyA = false;
	private bool ReloadA = false;
	private bool OilA = false;
	private bool TripleA = false;
	private bool VolleyA = false;

	//Sprites
	public Sprite StoneArrowS, BoneArrowS, IronArrowS, ObsidianArrowS, StoneWallS, KeepS, GateHouseS, TowersS, 
   ProngedS, SharpenedS, PoisonS, HeavyS, ReloadS, OilS, TripleS, VolleyS;

	private Sprite HolderS;

	

	

	private enum UpgradesArrows  {NONE, STONE, BONE, IRON, OBSIDIAN}
	private static UpgradesArrows CurrentArrows;

	private enum UpgradesCastle {NONE, WALL, KEEP, GATE, TOWERS}
	private static UpgradesCastle CurrentCastle;

	private enum UpgradesStyle {NONE, PRONG, SHARP, POSION, HEAVY}
	private static UpgradesStyle CurrentStyle;

	private enum UpgradesAbility {NONE, RELOAD, OIL, TRIPLE, VOLLEY}
	private static UpgradesAbility CurrentAbility;

	/// <summary>
	/// Follows the upgrade IDs 1 to 16 in order. ShowInfo switches on it to fill the panel text.
	/// </summary>
	private enum MouseOverEnum {Arrows1, Arrows2, Arrows3, Arrows4, Castle1, Castle2, Castle3, Castle4, Style1, Style2, Style3, Style4, Ability1, Ability2, Ability3, Ability4}
	private MouseOverEnum MouseOverButton; 

	/// <summary>
	/// Roulette timing: the seconds since the last highlight step, and the wait required before the
	/// next one.
	/// </summary>
	private float BonusTimer, TimerTarget;

	/// <summary>
	/// Set once, when the round's XP has all been counted. It lets the Continue hover colour show
	/// and lets LevelCheck open the level panel.
	/// </summary>
	public bool XpDone = false;
	/// <summary>
	/// While true, Update runs the bonus roulette instead of counting, and ShowInfo will not open
	/// the info panel.
	/// </summary>
	public bool LevelingUp = false;
	public bool BonusAdded = false;
	public bool XpSFXPlaying = false;
	public bool Clicked = false;
	public bool InfoShowing = false;

	/// <summary>
	/// The highlighted bonus, cycling from 1 to 6. Its value when the roulette stops picks the
	/// bonus. It is never reset, so each roulette picks up where the last one stopped.
	/// </summary>
	private int ChosenBonus;
	private int BonusCounter;
	/// <summary>
	/// The number of highlight steps in one roulette.
	/// </summary>
	private int BonusTarget;
	/// <summary>
	/// XP moved per frame while counting.
	/// </summary>
	private int XpTransfer;

	void Start () {
		AdDone = false;
		Audio = GetComponent<AudioSource> (); 

		XpTx.text = "XP: " + GameManagerScript.TotalXp;

		// All four canvases start hidden. AdFinished brings up either the ad message or the
		// upgrade screen.
		UpgradesCanvas.SetActive (false);
		LevelUpCanvas.SetActive (false);
		InfoCanvas.SetActive (false);
		AdCanvas.SetActive (false);

		// Builds the buttons from the saved flags and sizes the slider before any counting starts.
		SetUpgradeButtons ();
		GetLevelXp ();
	
	}

	/// <summary>
	/// When the ad was watched, counting waits on the ad canvas until OkPressed. Otherwise the
	/// upgrade screen opens and counting starts at once. Either way Continue is hidden and disabled
	/// until Update finishes counting. XP is only shown in the message here and is not added by
	/// this method.
	/// </summary>
	public void AdFinished(bool Watched, int XP) {

		if (Watched == true) {
			AdCanvas.SetActive (true);
			UpgradesCanvas.SetActive (false);
			AdTx.text = "You earned an extra " + XP + "XP for watching that ad!";
		} else {
			UpgradesCanvas.SetActive (true);
			ContB.interactable = false;
			ContB.GetComponentInChildren<Text> ().color = Color.clear;
			AdDone = true;
		}

	}

	/// <summary>
	/// Matches the skipped-ad branch of AdFinished, so both paths reach the same state.
	/// </summary>
	public void OkPressed() {
		AdCanvas.SetActive (false);
		UpgradesCanvas.SetActive (true);
		ContB.interactable = false;
		ContB.GetComponentInChildren<Text> ().color = Color.clear;
		AdDone = true;
	}


	public void Continue() {
		// Clears the round's XP so the next visit to this menu counts only newly earned XP. The
		// other static fields carry over the scene load.
		GameManagerScript.PlayerRoundXp = 0;
		Application.LoadLevel ("Scene");
	}

	/// <summary>
	/// Hover colours by ID. 0 resets Continue and the level text, with Continue turning black only
	/// after counting so its hidden text stays clear. 1 and 2 turn them green. 3 and 4 change Done
	/// only while it is interactable, which keeps its cleared text hidden during the roulette. 5
	/// and 6 handle Ok. Any other ID does nothing.
	/// </summary>
	public void ColorText(int ID) {

		switch (ID) {

		case 0:
			if (XpDone == true) {
				ContB.GetComponentInChildren<Text> ().color = Color.black;
			}

			LevelTx.color = Color.black;

			break;

		case 1:
			ContB.GetComponentInChildren<Text> ().color = Color.green;


			break;

		case 2:
			LevelTx.color = Color.green;

			break;

		case 3:
			if (DoneB.interactable == true) {
				DoneB.GetComponentInChildren<Text> ().color = Color.green;
			}

			break;

		case 4:
			if (DoneB.interactable == true) {
				DoneB.GetComponentInChildren<Text> ().color = Color.black;
			}

			break;

		case 5:
			OkTx.color = Color.green;
			break;

		case 6:
			OkTx.color = Color.black;
			break;



		}

	}
	
	public void UpgradeArrow(int i) {
		// A purchase needs strictly more XP than the cost, so an equal balance is refused and the
		// XP text turns red. UpgradeCost is the chosen upgrade's, set by UpgradeInfo.
		if (GameManagerScript.TotalXp > UpgradeCost) {
			// Marking the purchase lets Cancel keep the new sprite. With 4000 XP, buying Stone for
			// 3500 leaves 500 and opens Bone.
			Audio.PlayOneShot(UpgradeSFX);
			GameManagerScript.TotalXp -= UpgradeCost;
			UpgradeUnlocked = true;
			// i is the upgrade ID that BuyUpgrade routes here, from 1 to 4.
			switch (i) {
			case 1:
				StoneArrowU = true;
				break;
			case 2:
				BoneArrowU = true;
				break;
			case 3:
				IronArrowU = true;
				break;
			case 4:
				ObsidianArrowU = true;
				break;

			}
		
			// Saves through the GameManagerScript found on the object named "Main Camera", which
			// is looked up by name on every purchase.
			GameObject.Find ("Main Camera").GetComponent<GameManagerScript> ().SaveGame2 ();
			// Rebuilding enables the next tier, plus any style or ability tiers that depend on
			// this one.
			SetUpgradeButtons ();
		} else {
			XpTx.color = Color.red;
		}

	}

	/// <summary>
	/// Same flow as UpgradeArrow, for the castle IDs 5 to 8.
	/// </summary>
	public void UpgradeCastle(int i) {
		if (GameManagerScript.TotalXp > UpgradeCost) {
			Audio.PlayOneShot(UpgradeSFX);
			GameManagerScript.TotalXp -= UpgradeCost;
			UpgradeUnlocked = true;
			switch (i) {
			case 5:
				StoneWallU = true;
				break;
			case 6:
				KeepU = true;
				break;
			case 7:
				GateHouseU = true;
				break;
			case 8:
				TowersU = true;
				break;
				
			}
			
			GameObject.Find ("Main Camera").GetComponent<GameManagerScript> ().SaveGame2 ();
			SetUpgradeButtons ();
		} else {
			XpTx.color = Color.red;
		}
		
	}

	/// <summary>
	/// Same flow as UpgradeArrow, for the style IDs 9 to 12.
	/// </summary>
	public void UpgradeStyle(int i) {
		if (GameManagerScript.TotalXp > UpgradeCost) {
			Audio.PlayOneShot(UpgradeSFX);
			GameManagerScript.TotalXp -= UpgradeCost;
			UpgradeUnlocked = true;

			switch (i) {
			case 9:
				ProngedU = true;
				break;
			case 10:
				SharpenedU = true;
				break;
			case 11:
				PoisonU = true;
				break;
			case 12:
				HeavyU = true;
				break;
				
			}
			
			GameObject.Find ("Main Camera").GetComponent<GameManagerScript> ().SaveGame2 ();
			SetUpgradeButtons ();
		} else {
			XpTx.color = Color.red;
		}
		
	}

	/// <summary>
	/// Same flow as UpgradeArrow, for the ability IDs 13 to 16.
	/// </summary>
	public void UpgradeAbility(int i) {
		if (GameManagerScript.TotalXp > UpgradeCost) {
			Audio.PlayOneShot(UpgradeSFX);
			GameManagerScript.TotalXp -= UpgradeCost;
			UpgradeUnlocked = true;

			switch (i) {
			case 13:
				ReloadU = true;
				break;
			case 14:
				OilU = true;
				break;
			case 15:
				TripleU = true;
				break;
			case 16:
				VolleyU = true;
				break;
				
			}
			
			GameObject.Find ("Main Camera").GetComponent<GameManagerScript> ().SaveGame2 ();
			SetUpgradeButtons ();
		} else {
			XpTx.color = Color.red;
		}
		
	}

	private void SetUpgradeButtons() {

		// Each helper rebuilds its track from the static flags alone. This makes the call
		// repeatable at any time, after a purchase, a preview or the end of counting.
		SetArrowButtons ();
		SetCastleButtons ();
		SetStyleButtons ();
		SetAbilityButtons ();

	}


	//Arrows
	private void SetArrowButtons() {

		// Resets the track to its baseline: the first tier white and enabled, the rest gray and
		// disabled. Each bought tier then disables itself and opens the next. Example: with Stone
		// and Bone bought, Iron is enabled and Obsidian stays gray.
		StoneArrowB.image.color = Color.white;
		BoneArrowB.image.color = ObsidianArrowB.image.color = IronArrowB.image.color = Color.gray;

		StoneArrowB.interactable = StoneArrowA = true;
		ObsidianArrowB.interactable = IronArrowB.interactable = BoneArrowB.interactable = false;

		if (StoneArrowU == true) {
			StoneArrowB.interactable = false;
			BoneArrowB.interactable = BoneArrowA = true;

			// Only bought tiers are given their sprite here. Unbought tiers keep whatever sprite
			// they already show, which is why previews must be reverted by hand.
			StoneArrowB.image.sprite = StoneArrowS;
			BoneArrowB.image.color = Color.white;

		}

		if (BoneArrowU == true) {
			BoneArrowB.interactable = false;
			IronArrowB.interactable = IronArrowA = true;

			BoneArrowB.image.sprite = BoneArrowS;
			IronArrowB.image.color = Color.white;

		}

		if (IronArrowU == true) {
			IronArrowB.interactable = false;
			ObsidianArrowB.interactable = ObsidianArrowA = true;

			IronArrowB.image.sprite = IronArrowS;
			ObsidianArrowB.image.color = Color.white;

		}

		if (ObsidianArrowU == true) {
			ObsidianArrowB.interactable = false;

			ObsidianArrowB.image.sprite = ObsidianArrowS;
		}
	}

	//Castle
	private void SetCastleButtons() {
		
		// Same chain as the arrows: Wall, then Keep, then Gatehouse, then Towers.
		StoneWallB.image.color = Color.white;
		KeepB.image.color = TowersB.image.color = GateHouseB.image.color = Color.gray;
		
		StoneWallB.interactable = StoneWallA = true;
		TowersB.interactable = GateHouseB.interactable = KeepB.interactable = false;
		
		if (StoneWallU == true) {
			StoneWallB.interactable = false;
			KeepB.interactable = KeepA = true;
			
			StoneWallB.image.sprite = StoneWallS;
			KeepB.image.color = Color.white;
			
		}
		
		if (KeepU == true) {
			KeepB.interactable = false;
			GateHouseB.interactable = GateHouseA = true;
			
			KeepB.image.sprite = KeepS;
			GateHouseB.image.color = Color.white;
			
		}
		
		if (GateHouseU == true) {
			GateHouseB.interactable = false;
			TowersB.interactable = TowersA = true;
			
			GateHouseB.image.sprite = GateHouseS;
			TowersB.image.color = Color.white;
			
		}
		
		if (TowersU == true) {
			TowersB.interactable = false;
			
			TowersB.image.sprite = TowersS;
		}
	}

	//Style

	private void SetStyleButtons() {
		
		// Style tiers depend on other tracks. Pronged needs Keep. Sharpened needs Bone arrows and
		// Pronged. Poison needs Bone arrows and Sharpened. Heavy needs Iron arrows and Poison.
		// Example: with Keep and Pronged bought but not Bone, Sharpened stays gray.
		ProngedB.image.color = HeavyB.image.color = PoisonB.image.color = SharpenedB.image.color = Color.gray;

		ProngedB.interactable = HeavyB.interactable = PoisonB.interactable = SharpenedB.interactable = false;

		if (KeepU == true) {
			ProngedB.image.color = Color.white;
			ProngedB.interactable = ProngedA = true;

			if (ProngedU == true) {
				ProngedB.interactable = false;
				
				ProngedB.image.sprite = ProngedS;
			}
		}

		if (BoneArrowU == true && ProngedU == true) {
			
			SharpenedB.image.color = Color.white;
			SharpenedB.interactable = SharpenedA = true;
			
			if (SharpenedU == true) {
				SharpenedB.interactable = false;
				
				SharpenedB.image.sprite = SharpenedS;
			}
		}

		if (BoneArrowU == true && SharpenedU == true) {
			PoisonB.image.color = Color.white;
			PoisonB.interactable = PoisonA = true;
			
			if (PoisonU == true) {
				PoisonB.interactable = false;
				
				PoisonB.image.sprite = PoisonS;
			}
		}

		if (IronArrowU == true && PoisonU == true) {
			
			HeavyB.image.color = Color.white;
			HeavyB.interactable = HeavyA = true;
			
			if (HeavyU == true) {
				HeavyB.interactable = false;
				
				HeavyB.image.sprite = HeavyS;
			}
		}
	}

	//Ability

	private void SetAbilityButtons() {
		
		// Reload needs Keep. Oil needs Reload bought and Gatehouse. Triple opens once Oil is
		// bought. Volley needs Triple bought and Towers.
		ReloadB.image.color = VolleyB.image.color = TripleB.image.color = OilB.image.color = Color.gray;
		
		ReloadB.interactable = VolleyB.interactable = TripleB.interactable = OilB.interactable = false;
		
		if (KeepU == true) {
			ReloadB.image.color = Color.white;
			ReloadB.interactable = ReloadA = true;
			
			if (ReloadU == true) {
				ReloadB.interactable = false;
				
				ReloadB.image.sprite = ReloadS;

				if (GateHouseU == true) {
					
					OilB.image.color = Color.white;
					OilB.interactable = OilA = true;
					
					if (OilU == true) {
						OilB.interactable = false;
						TripleB.interactable = TripleA = true;
						
						OilB.image.sprite = OilS;
						TripleB.image.color = Color.white;
					}
				}
			}
		}

		// This check sits outside the nested chain. TripleU on its own disables Triple and shows
		// its sprite, and together with Towers it enables Volley.
		if (TripleU == true) {			
		
			
			TripleB.interactable = false;
			
			TripleB.image.sprite = TripleS;

			if (TowersU == true) {
				VolleyB.image.color = Color.white;
				VolleyB.interactable = VolleyA = true;

				if (VolleyU == true) {
					VolleyB.interactable = false;
				
					VolleyB.image.sprite = VolleyS;
				}
			}
		}
	}

	//Mouse
	public void Click(int ID) {
		// With Clicked set, UpgradeInfo keeps UpgradeClicked and ShowBuy as the last unclicked
		// call stored them, then opens the panel for this ID.
		Clicked = true;
		UpgradeInfo (ID);
	}

	public void Cancel() {
		InfoCanvas.SetActive (false);
		// Clears the red shown after a failed purchase.
		XpTx.color = Color.black;

		// Reverts the preview sprite only when nothing was bought. A purchase keeps the new
		// sprite.
		if (UpgradeUnlocked == false && UpgradeCost > 0) {
			HolderB.image.sprite = HolderS;
		}
		UpgradeUnlocked = Clicked = InfoShowing = false;
	}

	public void UpgradeInfo(int ID) {

		// Cleared first, so the restore below reverts the last preview even after a purchase.
		// SetUpgradeButtons at the end puts a bought upgrade's sprite back.
		UpgradeUnlocked = false;
		// While round XP is still being counted, every ID becomes 0. No preview or panel appears,
		// and the buttons are locked anyway.
		if (GameManagerScript.PlayerRoundXp > 0) {
			ID = 0;
		}


		if (UpgradeUnlocked == false && UpgradeCost > 0) {
			HolderB.image.sprite = HolderS;
		}

		// While the info panel is open, passing over another upgrade keeps the chosen one, its
		// cost and its Buy offer.
		if (InfoShowing == true && ID != UpgradeClicked) {
			return;
		}

		// Only ID 0 suppresses the panel.
		bool ShowStuff = true;

		// Only an unclicked call chooses the upgrade and resets ShowBuy. The case blocks below can
		// still raise ShowBuy on a click.
		if(Clicked == false) {
			ShowBuy = false;
			UpgradeClicked = ID;
		}

		switch (ID) {

		case 0:

			ShowStuff = false;
			XpTx.color = Color.black;
			if (UpgradeUnlocked == false && UpgradeCost > 0) {
				HolderB.image.sprite = HolderS;
			}
			UpgradeUnlocked = false;

			break;
		
		case 1:
			if (StoneArrowA == true && StoneArrowU == false) {
				ShowBuy = true;
			}
			MouseOverButton = MouseOverEnum.Arrows1;

			// Stores the button and its current sprite before swapping in the upgrade's own sprite
			// as a preview, so the preview can be undone.
			HolderB = StoneArrowB;
			HolderS = StoneArrowB.image.sprite;
			StoneArrowB.image.sprite = StoneArrowS;
			// Because the purchase check is strict, this costs at least 3501 XP in hand.
			UpgradeCost = 3500;
			break;
		
		case 2:
			if (BoneArrowA == true && BoneArrowU == false) {
				ShowBuy = true;
			}
			MouseOverButton = MouseOverEnum.Arrows2;

			HolderB = BoneArrowB;
			HolderS = BoneArrowB.image.sprite;
			BoneArrowB.image.sprite = BoneArrowS;
			UpgradeCost = 7000;
			break;
		
		case 3:
			if (IronArrowA == true && IronArrowU == false) {
				ShowBuy = true;
			}
			MouseOverButton = MouseOverEnum.Arrows3;

			HolderB = IronArrowB;
			HolderS = IronArrowB.image.sprite;
			IronArrowB.image.sprite = IronArrowS;
			UpgradeCost = 10000;
			break;
		
		case 4:
			if (ObsidianArrowA == true && ObsidianArrowU == false) {
				ShowBuy = true;
			}
			MouseOverButton = MouseOverEnum.Arrows4;

			HolderB = ObsidianArrowB;
			HolderS = ObsidianArrowB.image.sprite;
			ObsidianArrowB.image.sprite = ObsidianArrowS;
			UpgradeCost = 12000;
			break;
		
		case 5:
			if (StoneWallA == true && StoneWallU == false) {
				ShowBuy = true;
			}
			MouseOverButton = MouseOverEnum.Castle1;

			HolderB = StoneWallB;
			HolderS = StoneWallB.image.sprite;
			StoneWallB.image.sprite = StoneWallS;
			UpgradeCost = 3500;
			break;
		
		case 6:
			if (KeepA == true && KeepU == false) {
				ShowBuy = true;
			}
			MouseOverButton = MouseOverEnum.Castle2;

			HolderB = KeepB;
			HolderS = KeepB.image.sprite;
			KeepB.image.sprite = KeepS;
			UpgradeCost = 5500;
			break;
		
		case 7:
			if (GateHouseA == true && GateHouseU == false) {
				ShowBuy = true;
			}
			MouseOverButton = MouseOverEnum.Castle3;

			HolderB = GateHouseB;
			HolderS = GateHouseB.image.sprite;
			GateHouseB.image.sprite = GateHouseS;
			UpgradeCost = 6500;
			break;
		
		case 8:
			if (TowersA == true && TowersU == false) {
				ShowBuy = true;
			}
			MouseOverButton = MouseOverEnum.Castle4;

			HolderB = TowersB;
			HolderS = TowersB.image.sprite;
			TowersB.image.sprite = TowersS;
			UpgradeCost = 10000;
			break;
		
		case 9:
			if (ProngedA == true && ProngedU == false) {
				ShowBuy = true;
			}
			MouseOverButton = MouseOverEnum.Style1;

			HolderB = ProngedB;
			HolderS = ProngedB.image.sprite;
			ProngedB.image.sprite = ProngedS;
			UpgradeCost = 3500;
			break;
		
		case 10:
			if (SharpenedA == true && SharpenedU == false) {
				ShowBuy = true;
			}
			MouseOverButton = MouseOverEnum.Style2;

			HolderB = SharpenedB;
			HolderS = SharpenedB.image.sprite;
			SharpenedB.image.sprite = SharpenedS;
			UpgradeCost = 5000;
			break;
		
		case 11:
			if (PoisonA == true && PoisonU == false) {
				ShowBuy = true;
			}
			MouseOverButton = MouseOverEnum.Style3;

			HolderB = PoisonB;
			HolderS = PoisonB.image.sprite;
			PoisonB.image.sprite = PoisonS;
			UpgradeCost = 5000;
			break;
		
		case 12:
			if (HeavyA == true && HeavyU == false) {
				ShowBuy = true;
			}
			MouseOverButton = MouseOverEnum.Style4;

			HolderB = HeavyB;
			HolderS = HeavyB.image.sprite;
			HeavyB.image.sprite = HeavyS;
			UpgradeCost = 7500;
			break;
		
		case 13:
			if (ReloadA == true && ReloadU == false) {
				ShowBuy = true;
			}
			MouseOverButton = MouseOverEnum.Ability1;

			HolderB = ReloadB;
			HolderS = ReloadB.image.sprite;
			ReloadB.image.sprite = ReloadS;
			UpgradeCost = 4000;
			break;
		
		case 14:
			if (OilA == true && OilU == false) {
				ShowBuy = true;
			}
			MouseOverButton = MouseOverEnum.Ability2;

			HolderB = OilB;
			HolderS = OilB.image.sprite;
			OilB.image.sprite = OilS;
			UpgradeCost = 5000;
			break;
		
		case 15:
			if (TripleA == true && TripleU == false) {
				ShowBuy = true;
			}
			MouseOverButton = MouseOverEnum.Ability3;

			HolderB = TripleB;
			HolderS = TripleB.image.sprite;
			TripleB.image.sprite = TripleS;
			UpgradeCost = 7000;
			break;		
		
		case 16:
			if (VolleyA == true && VolleyU == false) {
				ShowBuy = true;
			}
			MouseOverButton = MouseOverEnum.Ability4;

			HolderB = VolleyB;
			HolderS = VolleyB.image.sprite;
			VolleyB.image.sprite = VolleyS;
			UpgradeCost = 10000;
			break;
		}

		// Refreshes colours and interactability. Unbought sprites are left alone, so the preview
		// stays visible.
		SetUpgradeButtons ();
		// The panel opens only for a click on a real upgrade.
		if (ShowStuff == true && Clicked == true) {
			ShowInfo ();
		}
	}

	private void ShowInfo() {

		// The panel will not open during a level-up, nor reopen while already showing, so the open
		// panel keeps its text.
		if (LevelingUp == false && InfoShowing == false) {

			

			XpTx.color = Color.black;
		InfoCanvas.SetActive (true);
		InfoShowing = true;

			// A clear Buy label marks an upgrade that cannot be bought. BuyUpgrade also checks
			// ShowBuy, so pressing the hidden label does nothing.
			if (ShowBuy == true) {
			Buy.color = Color.green;
			
		} else {
			Buy.color = Color.clear;
		}

		// The text comes from MouseOverButton, which UpgradeInfo set for the chosen ID.
		switch (MouseOverButton) {
		case MouseOverEnum.Arrows1:
			NameTx.text = "Stone Arrows:";
			DescTx.text = "- Increased Damage";
			CostTx.text = "Cost: " + UpgradeCost;
			break;
		
		case MouseOverEnum.Arrows2:
			NameTx.text = "Bone Arrows:";
			DescTx.text = "- Unlocks Sharpened and Poisoned Styles";
			CostTx.text = "Cost: " + UpgradeCost;
			break;
		
		case MouseOverEnum.Arrows3:
			NameTx.text = "Iron Arrows:";
			DescTx.text = "- Unlocks Heavy Style";
			CostTx.text = "Cost: " + UpgradeCost;
			break;
		
		case MouseOverEnum.Arrows4:
			NameTx.text = "Obsidian Arrows:";
			DescTx.text = "- Increased Damage \n - Can Use Any Style \n - Style Effects Are Enhanced";
			CostTx.text = "Cost: " + UpgradeCost;
			break;
		
		case MouseOverEnum.Castle1:
			NameTx.text = "Stone Wall:";
			DescTx.text = "- Increases Castle Health";
			CostTx.text = "Cost: " + UpgradeCost;
			break;
		
		case MouseOverEnum.Castle2:
			NameTx.text = "Keep:";
			DescTx.text = "- Increases Castle Health \n - Unlocks Arrow Styles \n - Unlocks Instant Reload Ability";
			CostTx.text = "Cost: " + UpgradeCost;
			break;
		
		case MouseOverEnum.Castle3:
			NameTx.text = "Gatehouse:";
			DescTx.text = "- Increases Castle Health \n - Unlocks Gate Oil Ability";
			CostTx.text = "Cost: " + UpgradeCost;
			break;
		
		case MouseOverEnum.Castle4:
			NameTx.text = "Towers:";
			DescTx.text = "- Increases Castle Health \n - Unlocks Volley Ability";
			CostTx.text = "Cost: " + UpgradeCost;
			break;
		
		case MouseOverEnum.Style1:
			NameTx.text = "Pronged:";
			DescTx.text = "- Causes Enemy To Bleed \n - Obsidian: Slows Enemy Down";
			CostTx.text = "Cost: " + UpgradeCost;
			break;
		
		case MouseOverEnum.Style2:
			NameTx.text = "Sharpened:";
			DescTx.text = "- Can Hit Two Enemies \n - Obsidian: Can Hit Any Number Of Enemies";
			CostTx.text = "Cost: " + UpgradeCost;
			break;
		
		case MouseOverEnum.Style3:
			NameTx.text = "Poisoned:";
			DescTx.text = "- Enemy Becomes Poisoned \n - Obsidian: Poision Spreads Amongst Enemies";
			CostTx.text = "Cost: " + UpgradeCost;
			break;
		
		case MouseOverEnum.Style4:
			NameTx.text = "Heavy:";
			DescTx.text = "- Increases Damage To Enemies \n - Obsidian: Knock Enemy Back";
			CostTx.text = "Cost: " + UpgradeCost;
			break;
		
		case MouseOverEnum.Ability1:
			NameTx.text = "Instant Reload:";
			DescTx.text = "Timed Ability \n - Instantly Reload Ballista";
			CostTx.text = "Cost: " + UpgradeCost;
			break;
		
		case MouseOverEnum.Ability2:
			NameTx.text = "GateHouse Oil:";
			DescTx.text = "Single Shot Ability \n - Pour Oil Over Enemies At The Gate";
			CostTx.text = "Cost: " + UpgradeCost;
			break;
		
		case MouseOverEnum.Ability3:
			NameTx.text = "Triple Shot:";
			DescTx.text = "Timed Ability \n - Fire 3 Arrows At Once";
			CostTx.text = "Cost: " + UpgradeCost;
			break;
		
		case MouseOverEnum.Ability4:
			NameTx.text = "Volley:";
			DescTx.text = "Single Shot Ability \n - Rain Arrows From The Sky";
			CostTx.text = "Cost: " + UpgradeCost;
			break;
		
		}

		}

	}

	public void BuyUpgrade() {

		// When ShowBuy is false nothing happens and the panel stays open.
		if (ShowBuy == true) {
			
			
			// The ID ranges follow the track order: 1 to 4 arrows, 5 to 8 castle, 9 to 12 style,
			// 13 to 16 ability.
			if (UpgradeClicked > 0 && UpgradeClicked <= 4) {
				UpgradeArrow (UpgradeClicked);
			}
			
			
			if (UpgradeClicked > 4 && UpgradeClicked <= 8) {
				UpgradeCastle (UpgradeClicked);
			}
			
			
			if (UpgradeClicked > 8 && UpgradeClicked <= 12) {
				UpgradeStyle (UpgradeClicked);
			}
			
			
			if (UpgradeClicked > 12 && UpgradeClicked <= 16) {
				UpgradeAbility (UpgradeClicked);
			}

			// The panel closes whether or not the purchase succeeded. After a failure the red XP
			// text remains until Cancel, ShowInfo or an ID 0 call resets it.
			Clicked = InfoShowing = false;
			InfoCanvas.SetActive (false);
		}
	}
	//Level
	public void LevelCheck() {
		// Reopens the level panel once counting is done and shows the current bonuses. No roulette
		// runs, because LevelingUp stays false.
		if (XpDone == true) {

			UpgradesCanvas.SetActive (false);
			LevelUpCanvas.SetActive (true);
			DoneB.GetComponentInChildren<Text> ().color = Color.black;

			LevelTx2.text = "Level: " + GameManagerScript.PlayerLevel;

			DamageT.text = "+" + GameManagerScript.DamageBonus + "%";
			HealthT.text = "+" + GameManagerScript.HealthBonus + "%";
			ReloadSpeedT.text =  "+" + GameManagerScript.ReloadBonus + "%";
			AbilityT.text = "+" + GameManagerScript.AbilityRecoverBonus + "%";
			StyleT.text = "+" + GameManagerScript.StyleRecoverBonus + "%";
			InterestT.text = "+" + GameManagerScript.XpInterest + "%";

		}
	}

	public void Done() {
		// Returns Update to counting. GetLevelXp sizes the slider to the new level's range and
		// recomputes the per-frame rate, so leftover round XP resumes counting.
		LevelingUp = false;
		GetLevelXp ();
		LevelUpCanvas.SetActive (false);
		UpgradesCanvas.SetActive (true);

		LevelTx.color = Color.black;
	}

	private void GetLevelXp() {

		// Cleared so Update restarts the looping count sound that LevelUp's branch stopped.
		XpSFXPlaying = false;
		// The slider shows the XP still needed, not the XP earned. Example: with PrevLevelUpXp
		// 1000, LevelUpXp 2000 and PlayerXP 1200, the max is 1000, the value is 800 and the text
		// reads "200/1000".
		XpSlider.maxValue = GameManagerScript.LevelUpXp - GameManagerScript.PrevLevelUpXp;
		XpSlider.value = GameManagerScript.LevelUpXp - GameManagerScript.PrevLevelUpXp - (GameManagerScript.PlayerXP - GameManagerScript.PrevLevelUpXp);
		LevelXpTx.text = (GameManagerScript.PlayerXP - GameManagerScript.PrevLevelUpXp) + "/" + (GameManagerScript.LevelUpXp - GameManagerScript.PrevLevelUpXp);

		// The per-frame transfer is sized so the remaining gap fills in about 500 frames: 800
		// remaining gives ceil(1.6) = 2 XP per frame. It is only recomputed here, so the rate
		// stays fixed for a whole level; Update cuts only a round's last step to what is left.
		XpTransfer = Mathf.CeilToInt (XpSlider.value / 500);

	}

	private void LevelUp() {

		// Called from Update when the slider reaches zero. From the next frame, Update runs the
		// roulette instead of counting.
		LevelingUp = true;
		UpgradesCanvas.SetActive (false);
		LevelUpCanvas.SetActive (true);

		// The old threshold becomes the floor of the new range.
		GameManagerScript.PrevLevelUpXp = GameManagerScript.LevelUpXp;
		GameManagerScript.PlayerLevel++;
		// The new threshold is the old one plus 1.3 times it, truncated. For example, 2000 becomes
		// 4600, giving a range of 2600.
		GameManagerScript.LevelUpXp += (int)(GameManagerScript.LevelUpXp * 1.3f);

		LevelTx2.text = "Level: " + GameManagerScript.PlayerLevel;



		// Done stays hidden and disabled until the roulette awards its bonus.
		DoneB.interactable = false;
		DoneB.GetComponentInChildren<Text> ().color = Color.clear;


		BonusCounter = 0;
		// Random.Range with int bounds excludes the max, so a roulette takes 150 to 179 steps.
		BonusTarget = Random.Range (150, 180);

		BonusAdded = false;
	}

	void Update () {
		// These labels refresh every frame, so purchases and level changes show without further
		// calls.
		LevelTx.text = "Level: " + GameManagerScript.PlayerLevel;
		XpTx.text = "XP: " + GameManagerScript.TotalXp;

		if (AdDone == true) {

		if (LevelingUp == false) {
			// Counting branch. Each frame moves XpTransfer from round XP to player XP. Continue
			// and every upgrade button stay locked so nothing can be bought mid-count.
			if (GameManagerScript.PlayerRoundXp > 0) {

				ContB.interactable = false;
				ContB.GetComponentInChildren<Text> ().color = Color.clear;

				// The loop starts once and is restarted only after GetLevelXp clears the flag.
				if (XpSFXPlaying == false) {
					Audio.loop = true;
					Audio.clip = CountingXpSFX;
					Audio.Play ();
					XpSFXPlaying = true;
				}
				// The last step moves only what is left of the round's XP.
				if (XpTransfer > GameManagerScript.PlayerRoundXp) {
					XpTransfer = GameManagerScript.PlayerRoundXp;
				}
				GameManagerScript.PlayerRoundXp -= XpTransfer;
				GameManagerScript.PlayerXP += XpTransfer;
				XpSlider.value = GameManagerScript.LevelUpXp - GameManagerScript.PrevLevelUpXp - (GameManagerScript.PlayerXP - GameManagerScript.PrevLevelUpXp);
				LevelXpTx.text = (GameManagerScript.PlayerXP - GameManagerScript.PrevLevelUpXp) + "/" + (GameManagerScript.LevelUpXp - GameManagerScript.PrevLevelUpXp);


				// The value is LevelUpXp minus PlayerXP, so zero means the player has reached the
				// threshold.
				if (XpSlider.value == 0) {
					Audio.loop = false;
					Audio.Stop();
					Audio.PlayOneShot(LevelUpSFX);
					LevelUp ();
				}

				// The lock applies on the level-up frame as well.
				StoneArrowB.interactable = ObsidianArrowB.interactable = IronArrowB.interactable = BoneArrowB.interactable = false;
				StoneWallB.interactable = TowersB.interactable = GateHouseB.interactable = KeepB.interactable = false;
				ProngedB.interactable = HeavyB.interactable = PoisonB.interactable = SharpenedB.interactable = false;
				ReloadB.interactable = VolleyB.interactable = TripleB.interactable = OilB.interactable = false;

				StoneArrowB.image.color = ObsidianArrowB.image.color = IronArrowB.image.color = BoneArrowB.image.color = Color.gray;
				StoneWallB.image.color = TowersB.image.color = GateHouseB.image.color = KeepB.image.color = Color.gray;
				ProngedB.image.color = HeavyB.image.color = PoisonB.image.color = SharpenedB.image.color = Color.gray;
				ReloadB.image.color = VolleyB.image.color = TripleB.image.color = OilB.image.color = Color.gray;
				
			} else {

				// Round XP is empty. The XpDone guard makes this run only once: it stops the
				// sound, enables Continue, restores the buttons from the flags and saves. If no
				// round XP was earned, it runs on the first frame after AdDone.
				if (XpDone == false) {
					Audio.loop = false;
					Audio.Stop();

					XpDone = true;
					ContB.interactable = true;
					ContB.GetComponentInChildren<Text> ().color = Color.black;

					SetUpgradeButtons ();

					GameObject.Find ("Main Camera").GetComponent<GameManagerScript> ().SaveGame2 ();
				}
			}
		} else {
			
			// Roulette branch. Each step moves the highlight on by one. The wait set at each step
			// is 1 over the steps left, so the highlight slows near the end. Example: with a
			// target of 160, the first step sets a wait of 1/160 s, and the step from 158 to 159
			// sets 1/2 s. Since only one step happens per frame, the early speed is capped by the
			// frame rate.
			if (BonusCounter < BonusTarget) {
				BonusTimer = BonusTimer + Time.deltaTime;

				if (BonusTimer > TimerTarget) {
					BonusTimer = 0;
					TimerTarget = 1f / (BonusTarget - BonusCounter);		
					BonusCounter++;

					// The counter wraps from 6 back to 1. Whichever bonus is highlighted when the
					// counter reaches the target is the one awarded.
					ChosenBonus++;
					if (ChosenBonus > 6) {
						ChosenBonus = 1;
					}

					DamageT.color = Color.black;
					HealthT.color = Color.black;
					ReloadSpeedT.color = Color.black;
					AbilityT.color = Color.black;
					StyleT.color = Color.black;
					InterestT.color = Color.black;

					switch (ChosenBonus) {
					
					case 1:
		
						DamageT.color = Color.green;
						break;
					
					case 2:

						HealthT.color = Color.green;
						break;
					
					case 3:

						ReloadSpeedT.color = Color.green;
						break;
					
					case 4:

						AbilityT.color = Color.green;
						break;
					
					case 5:

						StyleT.color = Color.green;
						break;
					
					case 6:

						InterestT.color = Color.green;
						break;
					
					}
				}
			} 
			else if (BonusAdded == false) {



					// Runs once per level-up, guarded by BonusAdded. Each bonus grows in shrinking
					// steps as it gets higher.
					switch (ChosenBonus) {
					
					case 1:
						// Damage, health and reload gain 15 below 30, 10 below 50, then 5.
						// Starting from 0, the sequence is 15, 30, 40, 50, 55.
						if (GameManagerScript.DamageBonus < 30) {
							GameManagerScript.DamageBonus += 15;
						} else if (GameManagerScript.DamageBonus < 50) {
							GameManagerScript.DamageBonus += 10;
						} else {
							GameManagerScript.DamageBonus += 5;
						}
					
					break;
				
					case 2:
						if (GameManagerScript.HealthBonus < 30) {
							GameManagerScript.HealthBonus += 15;
						} else if (GameManagerScript.HealthBonus < 50) {
							GameManagerScript.HealthBonus += 10;
						} else {
							GameManagerScript.HealthBonus += 5;
						}
					
					break;
				
					case 3:
						if (GameManagerScript.ReloadBonus < 30) {
							GameManagerScript.ReloadBonus += 15;
						} else if (GameManagerScript.ReloadBonus < 50) {
							GameManagerScript.ReloadBonus += 10;
						} else {
							GameManagerScript.ReloadBonus += 5;
						}
					
					break;
				
					case 4:
						// Ability and style recovery use thresholds of 45 and 75. Starting from 0,
						// the sequence is 15, 30, 45, 55, 65, 75, 80.
						if (GameManagerScript.AbilityRecoverBonus < 45) {
							GameManagerScript.AbilityRecoverBonus += 15;
						} else if (GameManagerScript.AbilityRecoverBonus < 75) {
							GameManagerScript.AbilityRecoverBonus += 10;
						} else {
							GameManagerScript.AbilityRecoverBonus += 5;
						}
					
					break;
				
					case 5:
						if (GameManagerScript.StyleRecoverBonus < 45) {
							GameManagerScript.StyleRecoverBonus += 15;
						} else if (GameManagerScript.StyleRecoverBonus < 75) {
							GameManagerScript.StyleRecoverBonus += 10;
						} else {
							GameManagerScript.StyleRecoverBonus += 5;
						}
					
					break;
				
					case 6:
					// Interest gains 3 below 9, 1.5 below 15, then 0.5. Starting from 0, the
					// sequence is 3, 6, 9, 10.5, 12, 13.5, 15, 15.5.
					if (GameManagerScript.XpInterest < 9) {
						GameManagerScript.XpInterest += 3;
					} else if (GameManagerScript.XpInterest < 15) {
							GameManagerScript.XpInterest += 1.5f;
						} else {
							GameManagerScript.XpInterest += 0.5f;
						}
					
					break;
				
				}
				Audio.PlayOneShot(UpgradeSFX);
				BonusAdded = true;
				// Done becomes usable only after the award, so the player cannot leave before the
				// bonus is applied.
				DoneB.interactable = true;
				DoneB.GetComponentInChildren<Text> ().color = Color.black;
			}

			// Refreshed on every roulette frame, so the awarded value appears as soon as it is
			// added.
			DamageT.text = "+" + GameManagerScript.DamageBonus + "%";
			HealthT.text = "+" + GameManagerScript.HealthBonus + "%";
			ReloadSpeedT.text =  "+" + GameManagerScript.ReloadBonus + "%";
			AbilityT.text = "+" + GameManagerScript.AbilityRecoverBonus + "%";
			StyleT.text = "+" + GameManagerScript.StyleRecoverBonus + "%";
			InterestT.text = "+" + GameManagerScript.XpInterest + "%";
		}

		}

	}


}
