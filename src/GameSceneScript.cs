/*
 * Runs the battle screen's HUD: castle health bar, XP/level/wave labels, music fade-in and
 * end-of-round sound, and eight timed buttons (four arrow types: Pronged, Sharpened, Poison,
 * Heavy; four abilities: Reload, Oil, Triple, Volley). Start builds castle max health and wall
 * objects from the static upgrade flags, then CheckUpgrades enables only the bought buttons. UI
 * events call ButtonPressed, CancelUpgrade, OnButton and HighlightButton with integer IDs. These
 * share per-button flags: A marks a running effect, R marks readiness, and T holds remaining
 * cooldown seconds. While the game is neither paused nor over, Update advances those timers and
 * redraws buttons through RecoverAbilities, RecoverArrows, SetSprites and ButtonTimers, in that
 * order.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSceneScript : MonoBehaviour
{
    /// <summary>
    /// AudioSource on this same GameObject, fetched in Start; it carries the music fade-in and the
    /// one-shot cheer or scream at round end.
    /// </summary>
    AudioSource Audio;
    public AudioClip CheerSFX;
    public AudioClip ScreamsSFX;

    public GameObject MainCam;
    public GameObject Canvas;
    /// <summary>
    /// Reset to 0 in Start, so each scene load starts a round's XP tally from zero.
    /// </summary>
    public static float RoundXp;
    /// <summary>
    /// Copied into HealthBar.value every frame; the bar starts empty and fills as damage rises
    /// toward PlayerMaxHealth.
    /// </summary>
    public float CastleDamage;

    public Slider HealthBar;

    public Button CancelB;
    /// <summary>
    /// Selects which running effect CancelUpgrade ends: 1–4 are the arrows, 5 Reload, 6 Triple; set
    /// by ButtonPressed, and never reset after a cancel.
    /// </summary>
    int CancelID = 0;
    /// <summary>
    /// Button and normal sprite remembered by HighlightButton, so a later HighlightButton(0) can
    /// put that sprite back.
    /// </summary>
    Button HolderB;
    Sprite HolderS;

    /// <summary>
    /// Seconds an effect lasts (Length) and base cooldown seconds (Recovery); Start sets them to 10
    /// and 30, and ButtonPressed scales the recovery by the player's bonus percentages.
    /// </summary>
    public static float ArrowLengthT;
    public static float ArrowRecoveryT;
    public static float AbilityLengthT;
    public static float AbilityRecoveryT;

    /// <summary>
    /// Remaining cooldown seconds per button, set on press and counted down by
    /// RecoverArrows/RecoverAbilities only while that button's effect is not running.
    /// </summary>
    float ProngedT;
    float SharpenedT;
    float PoisonT;
    float HeavyT;
    float ReloadT;
    float OilT;
    float TripleT;
    float VolleyT;
    /// <summary>
    /// Remaining seconds of the shared arrow effect and the shared Reload/Triple effect; when
    /// either reaches zero, every flag in its group is cleared.
    /// </summary>
    float ArrowTimer;
    float AbilityTimer;

    public Button ProngedB;
    public Button SharpenedB;
    public Button PoisonB;
    public Button HeavyB;
    public Button ReloadB;
    public Button OilB;
    public Button TripleB;
    public Button VolleyB;

    bool ProngedP;
    bool SharpenedP;
    bool PoisonP;
    bool HeavyP;
    bool ReloadP;
    bool OilP;
    bool TripleP;
    bool VolleyP;
    /// <summary>
    /// Set by any arrow press and checked by arrow presses, so at most one arrow type runs at a
    /// time.
    /// </summary>
    bool ArrowActive;
    bool AbilityActive;

    /// <summary>
    /// Ready flags: a button can fire only while its flag is true. Any press of the six linked
    /// buttons (four arrows, Reload, Triple) clears all six flags, which come back only after every
    /// linked effect has ended. Oil and Volley are ready again as soon as their own cooldown ends.
    /// </summary>
    bool ProngedR;
    bool SharpenedR;
    bool PoisonR;
    bool HeavyR;
    bool ReloadR;
    bool OilR;
    bool TripleR;
    bool VolleyR;

    bool ReloadU;
    bool OilU;
    bool TripleU;
    bool VolleyU;

    /// <summary>
    /// True while that arrow or ability effect is running; SetSprites shows the S2 sprite for it,
    /// and OnButton only offers cancelling when it is true.
    /// </summary>
    public bool ProngedA;
    public bool SharpenedA;
    public bool PoisonA;
    public bool HeavyA;
    public bool ReloadA;
    public bool OilA;
    public bool TripleA;
    public bool VolleyA;

    /// <summary>
    /// S1 is each button's normal sprite, S2 its active or highlighted sprite; the Recover methods
    /// restore S1 for every frame of a cooldown.
    /// </summary>
    public Sprite ProngedS1;
    public Sprite SharpenedS1;
    public Sprite PoisonS1;
    public Sprite HeavyS1;

    public Sprite ProngedS2;
    public Sprite SharpenedS2;
    public Sprite PoisonS2;
    public Sprite HeavyS2;

    public Sprite ReloadS1;
    public Sprite OilS1;
    public Sprite TripleS1;
    public Sprite VolleyS1;

    public Sprite ReloadS2;
    public Sprite OilS2;
    public Sprite TripleS2;
    public Sprite VolleyS2;

    /// <summary>
    /// Cooldown countdown labels; the Recover methods hide them by scaling to 0.01 and show them at
    /// scale 1.
    /// </summary>
    public Text ProngedTx;
    public Text SharpenedTx;
    public Text PoisonTx;
    public Text HeavyTx;
    public Text ReloadTx;
    public Text OilTx;
    public Text TripleTx;
    public Text VolleyTx;

    public Text XpT;
    public Text LevelT;
    public Text WaveT;

    /// <summary>
    /// FadeInMusic stays true until the volume ramp reaches 1; SFXCheck makes the end-of-round
    /// sound play only once.
    /// </summary>
    bool FadeInMusic;
    bool SFXCheck;

    // Start is called before the first frame update
    void Start()
    {
        // Volume starts at 0.1 and Update raises it by 0.1 per second, so the fade lasts about 9
        // seconds.
        Audio = GetComponent<AudioSource>();
        Audio.volume = 0.1f;
        FadeInMusic = true;
        XpT.text = "XP: " + GameManagerScript.TotalXp;
        LevelT.text = "Level: " + GameManagerScript.PlayerLevel;
        WaveT.text = "Wave: " + GameManagerScript.Wave;
        RoundXp = 0;
        CastleDamage = 0;
        // Static timing values are reset here on every scene load, so changes made elsewhere to
        // them do not persist between rounds.
        ArrowLengthT = 10;
        AbilityLengthT = 10;
        ArrowRecoveryT = 30;
        AbilityRecoveryT = 30;

        // Max health is rebuilt from 500 each round. Keep, GateHouse and Towers count only with
        // the stone wall: with all four, 500+500+250+125+125 = 1500.
        GameManagerScript.PlayerMaxHealth = 500;
        if (UpgradeMenuScript.StoneWallU == true)
        {
            GameManagerScript.PlayerMaxHealth += 500;
            if (UpgradeMenuScript.KeepU == true)
            { GameManagerScript.PlayerMaxHealth += 250; }
            if (UpgradeMenuScript.GateHouseU == true)
            {
                GameManagerScript.PlayerMaxHealth += 125;
                // GameObject.Find only returns active objects, so the GateHouse, WoodenWall and
                // StoneWall objects must be active when the scene loads, or these calls return
                // null.
                GameObject.Find("GateHouse").SetActive(true);
            }
            else
            { GameObject.Find("GateHouse").SetActive(false); }
            if (UpgradeMenuScript.TowersU == true)
            { GameManagerScript.PlayerMaxHealth += 125; }
            // Exactly one wall is left visible: stone when StoneWallU is bought, wooden otherwise.
            GameObject.Find("WoodenWall").SetActive(false);
            GameObject.Find("StoneWall").SetActive(true);
        }
        else
        {
            GameObject.Find("WoodenWall").SetActive(true);
            GameObject.Find("StoneWall").SetActive(false);
        }
        // HealthBonus is applied as a percentage on top of the structure total: 1500 with a bonus
        // of 20 gives 1500 + 300 = 1800.
        GameManagerScript.PlayerMaxHealth += ((GameManagerScript.PlayerMaxHealth * GameManagerScript.HealthBonus)) / 100;
        HealthBar.maxValue = GameManagerScript.PlayerMaxHealth;
        // The bar shows damage taken, not health left, so it starts at 0.
        HealthBar.value = 0;

        // The cancel button is hidden by shrinking it to 0.01 scale and disabling it, not by
        // deactivating it; the same trick is used for every cancel and label in this class.
        CancelB.interactable = false;
        CancelB.transform.localScale = new Vector3(0.01f, 0.01f, 1f);

        // Must run after the fields above, because it sets the starting ready flags and button
        // states the per-frame methods build on.
        CheckUpgrades();
    }

    /// <summary>
    /// Sets the opening state of all eight buttons, so it is meant to run once before any press.
    /// </summary>
    void CheckUpgrades()
    {
        // Everything starts gray and disabled, then only buttons whose upgrades were bought are
        // re-enabled and marked ready.
        ProngedB.image.color = Color.gray;
        HeavyB.image.color = Color.gray;
        PoisonB.image.color = Color.gray;
        SharpenedB.image.color = Color.gray;

        ReloadB.image.color = Color.gray;
        VolleyB.image.color = Color.gray;
        TripleB.image.color = Color.gray;
        OilB.image.color = Color.gray;

        ProngedB.interactable = false;
        HeavyB.interactable = false;
        PoisonB.interactable = false;
        SharpenedB.interactable = false;

        ReloadB.interactable = false;
        VolleyB.interactable = false;
        TripleB.interactable = false;
        OilB.interactable = false;

        if (UpgradeMenuScript.ProngedU == true)
        {
            ProngedB.image.color = Color.white;
            ProngedB.interactable = true;
            ProngedR = true;
        }
        // Sharpened and Poison also require BoneArrowU, and Heavy requires IronArrowU;
        // ButtonPressed and the Recover methods apply the same pairs.
        if (UpgradeMenuScript.SharpenedU == true && UpgradeMenuScript.BoneArrowU == true)
        {
            SharpenedB.image.color = Color.white;
            SharpenedB.interactable = true;
            SharpenedR = true;
        }
        if (UpgradeMenuScript.PoisonU == true && UpgradeMenuScript.BoneArrowU == true)
        {
            PoisonB.image.color = Color.white;
            PoisonB.interactable = true;
            PoisonR = true;
        }
        if (UpgradeMenuScript.HeavyU == true && UpgradeMenuScript.IronArrowU == true)
        {
            HeavyB.image.color = Color.white;
            HeavyB.interactable = true;
            HeavyR = true;
        }
        if (UpgradeMenuScript.ReloadU == true)
        {
            ReloadB.image.color = Color.white;
            ReloadB.interactable = true;
            ReloadR = true;
        }
        if (UpgradeMenuScript.OilU == true)
        {
            OilB.image.color = Color.white;
            OilB.interactable = true;
            OilR = true;
        }
        if (UpgradeMenuScript.TripleU == true)
        {
            TripleB.image.color = Color.white;
            TripleB.interactable = true;
            TripleR = true;
        }
        if (UpgradeMenuScript.VolleyU == true)
        {
            VolleyB.image.color = Color.white;
            VolleyB.interactable = true;
            VolleyR = true;
        }
    }

    /// <summary>
    /// Called every frame after the Recover methods. For each idle button it picks white (ready and
    /// bought) or gray; a running button gets its S2 sprite. Oil and Volley have no branch here, so
    /// RecoverAbilities alone colours them.
    /// </summary>
    void SetSprites()
    {
        if (ProngedA == false)
        {
            if (ProngedR == true && UpgradeMenuScript.ProngedU == true)
            { ProngedB.image.color = Color.white; }
            else
            { ProngedB.image.color = Color.gray; }
        }
        else
        { ProngedB.image.sprite = ProngedS2; }

        if (SharpenedA == false)
        {
            if (SharpenedR == true && UpgradeMenuScript.SharpenedU == true)
            { SharpenedB.image.color = Color.white; }
            else
            { SharpenedB.image.color = Color.gray; }
        }
        else
        { SharpenedB.image.sprite = SharpenedS2; }

        if (PoisonA == false)
        {
            if (PoisonR == true && UpgradeMenuScript.PoisonU == true)
            { PoisonB.image.color = Color.white; }
            else
            { PoisonB.image.color = Color.gray; }
        }
        else
        { PoisonB.image.sprite = PoisonS2; }

        if (HeavyA == false)
        {
            if (HeavyR == true && UpgradeMenuScript.HeavyU == true)
            { HeavyB.image.color = Color.white; }
            else
            { HeavyB.image.color = Color.gray; }
        }
        else
        { HeavyB.image.sprite = HeavyS2; }

        // Triple is handled the same way as Reload below; Oil and Volley have no running state to
        // show.
        if (ReloadA == false)
        {
            if (ReloadR == true && UpgradeMenuScript.ReloadU == true)
            { ReloadB.image.color = Color.white; }
            else
            { ReloadB.image.color = Color.gray; }
        }
        else
        { ReloadB.image.sprite = ReloadS2; }

        if (TripleA == false)
        {
            if (TripleR == true && UpgradeMenuScript.TripleU == true)
            { TripleB.image.color = Color.white; }
            else
            { TripleB.image.color = Color.gray; }
        }
        else
        { TripleB.image.sprite = TripleS2; }
    }

    /// <summary>
    /// Labels show the whole-second part of a cooldown, e.g. 12.7 remaining shows "12"; ready
    /// buttons keep their last text, which stays hidden because the Recover methods shrink the
    /// label.
    /// </summary>
    void ButtonTimers()
    {
        if (ProngedR == false)
        { ProngedTx.text = "" + (int)ProngedT; }

        if (SharpenedR == false)
        { SharpenedTx.text = "" + (int)SharpenedT; }

        if (PoisonR == false)
        { PoisonTx.text = "" + (int)PoisonT; }

        if (HeavyR == false)
        { HeavyTx.text = "" + (int)HeavyT; }

        if (ReloadR == false)
        { ReloadTx.text = "" + (int)ReloadT; }

        if (OilR == false)
        { OilTx.text = "" + (int)OilT; }

        if (TripleR == false)
        { TripleTx.text = "" + (int)TripleT; }

        if (VolleyR == false)
        { VolleyTx.text = "" + (int)VolleyT; }
    }

    /// <summary>
    /// Advances the shared arrow effect, then each arrow's cooldown, and restores readiness once
    /// nothing linked is running.
    /// </summary>
    void RecoverArrows()
    {
        // When ArrowTimer runs out, all four arrow flags are cleared together; this is how the
        // effect ends when no cancel happens.
        if (ArrowActive == true)
        {
            if (ArrowTimer > 0)
            { ArrowTimer -= Time.deltaTime; }
            else
            {
                ArrowActive = false;
                ProngedA = false;
                SharpenedA = false;
                PoisonA = false;
                HeavyA = false;
            }
        }


        // The cooldown only counts down while the arrow is idle. With length 10, recovery 30 and
        // no bonus, a press at 0 s runs the effect until about 10 s and the button is ready again
        // at about 40 s.
        if (ProngedA == false)
        {
            if (ProngedT > 0)
            {
                ProngedTx.transform.localScale = new Vector3(1, 1, 1);
                ProngedB.image.color = Color.gray;
                ProngedT -= Time.deltaTime;
                ProngedB.image.sprite = ProngedS1;
            }
            else
            {
                // Readiness waits until no other arrow, Reload or Triple is running, because every
                // press of those clears this flag.
                if (ReloadA == false && TripleA == false && SharpenedA == false && PoisonA == false && HeavyA == false)
                { ProngedR = true; }
                // The button is re-enabled only when the upgrade is owned; R may still turn true
                // for an unbought button, so ButtonPressed re-checks the upgrade flags.
                if (UpgradeMenuScript.ProngedU == true)
                {
                    ProngedB.interactable = true;
                    ProngedB.image.color = Color.white;
                }
                ProngedTx.transform.localScale = new Vector3(0.01f, 0.01f, 1);
            }
        }


        if (SharpenedA == false)
        {
            if (SharpenedT > 0)
            {
                SharpenedTx.transform.localScale = new Vector3(1, 1, 1);
                SharpenedB.image.color = Color.gray;
                SharpenedT -= Time.deltaTime;
                SharpenedB.image.sprite = SharpenedS1;
            }
            else
            {
                if (ReloadA == false && TripleA == false && ProngedA == false && PoisonA == false && HeavyA == false)
                { SharpenedR = true; }
                if (UpgradeMenuScript.SharpenedU == true && UpgradeMenuScript.BoneArrowU == true)
                {
                    SharpenedB.interactable = true;
                    SharpenedB.image.color = Color.white;
                }
                SharpenedTx.transform.localScale = new Vector3(0.01f, 0.01f, 1);
            }
        }


        if (PoisonA == false)
        {
            if (PoisonT > 0)
            {
                PoisonTx.transform.localScale = new Vector3(1, 1, 1);
                PoisonB.image.color = Color.gray;
                PoisonT -= Time.deltaTime;
                PoisonB.image.sprite = PoisonS1;
            }
            else
            {
                if (ReloadA == false && TripleA == false && ProngedA == false && SharpenedA == false && HeavyA == false)
                { PoisonR = true; }
                if (UpgradeMenuScript.PoisonU == true && UpgradeMenuScript.BoneArrowU == true)
                {
                    PoisonB.interactable = true;
                    PoisonB.image.color = Color.white;
                }
                PoisonTx.transform.localScale = new Vector3(0.01f, 0.01f, 1);
            }
        }


        if (HeavyA == false)
        {
            if (HeavyT > 0)
            {
                HeavyTx.transform.localScale = new Vector3(1, 1, 1);
                HeavyB.image.color = Color.gray;
                HeavyT -= Time.deltaTime;
                HeavyB.image.sprite = HeavyS1;
            }
            else
            {
                if (ReloadA == false && TripleA == false && ProngedA == false && SharpenedA == false && PoisonA == false)
                { HeavyR = true; }
                if (UpgradeMenuScript.HeavyU == true && UpgradeMenuScript.IronArrowU == true)
                {
                    HeavyB.interactable = true;
                    HeavyB.image.color = Color.white;
                }
                HeavyTx.transform.localScale = new Vector3(0.01f, 0.01f, 1);
            }
        }
    }
    
    /// <summary>
    /// Same pattern as RecoverArrows for Reload and Triple, plus plain cooldowns for Oil and
    /// Volley; Update runs it before RecoverArrows.
    /// </summary>
    void RecoverAbilities()
    {
        // The Reload/Triple effect ends when AbilityTimer runs out, clearing both flags.
        if (AbilityActive == true)
        {
            if (AbilityTimer > 0)
            { AbilityTimer -= Time.deltaTime; }
            else
            {
                AbilityActive = false;
                ReloadA = false;
                TripleA = false;
            }
        }

        if (ReloadA == false)
        {
            if (ReloadT > 0)
            {
                ReloadTx.transform.localScale = new Vector3(1, 1, 1);
                ReloadB.image.color = Color.gray;
                ReloadT -= Time.deltaTime;
                ReloadB.image.sprite = ReloadS1;
            }
            else
            {
                // Reload returns to ready only when Triple and every arrow are idle, matching the
                // lockout in RecoverArrows.
                if (TripleA == false && ProngedA == false && SharpenedA == false && PoisonA == false && HeavyA == false)
                { ReloadR = true; }
                if (UpgradeMenuScript.ReloadU == true)
                {
                    ReloadB.interactable = true;
                    ReloadB.image.color = Color.white;
                }
                ReloadTx.transform.localScale = new Vector3(0.01f, 0.01f, 1);
            }
        }


        // Oil and Volley are keyed on their ready flag, not an active flag: their effect is a
        // single call at press time, so the cooldown starts counting at once and nothing else
        // blocks their return.
        if (OilR == false)
        {
            if (OilT > 0)
            {
                OilTx.transform.localScale = new Vector3(1, 1, 1);
                OilB.image.color = Color.gray;
                OilT -= Time.deltaTime;
                OilB.image.sprite = OilS1;
            }
            else
            {
                { OilR = true; }
                if (UpgradeMenuScript.OilU == true)
                {
                    OilB.interactable = true;
                    OilB.image.color = Color.white;
                }
                OilTx.transform.localScale = new Vector3(0.01f, 0.01f, 1);
            }
        }

        if (TripleA == false)
        {
            if (TripleT > 0)
            {
                TripleTx.transform.localScale = new Vector3(1, 1, 1);
                TripleB.image.color = Color.gray;
                TripleT -= Time.deltaTime;
                TripleB.image.sprite = TripleS1;
            }
            else
            {
                if (ReloadA == false && ProngedA == false && SharpenedA == false && PoisonA == false && HeavyA == false)
                { TripleR = true; }
                if (UpgradeMenuScript.TripleU == true)
                {
                    TripleB.interactable = true;
                    TripleB.image.color = Color.white;
                }
                TripleTx.transform.localScale = new Vector3(0.01f, 0.01f, 1);
            }
        }


        // Same as Oil: the cooldown begins at once, and readiness returns as soon as it reaches
        // zero.
        if (VolleyR == false)
        {
            if (VolleyT > 0)
            {
                VolleyTx.transform.localScale = new Vector3(1, 1, 1);
                VolleyB.image.color = Color.gray;
                VolleyT -= Time.deltaTime;
                VolleyB.image.sprite = VolleyS1;
            }
            else
            {
                { VolleyR = true; }
                if (UpgradeMenuScript.VolleyU == true)
                {
                    VolleyB.interactable = true;
                    VolleyB.image.color = Color.white;
                }
                VolleyTx.transform.localScale = new Vector3(0.01f, 0.01f, 1);
            }
        }
    }

    /// <summary>
    /// Ends the running effect chosen by CancelID early and hides the cancel button. The cooldown
    /// was already set at press time, so it starts counting down on the next frame.
    /// </summary>
    public void CancelUpgrade()
    {
        // Ignored while paused or after the round ends, like every UI handler here.
        if (MainCam.GetComponent<GameManagerScript>().Paused == false && MainCam.GetComponent<GameManagerScript>().RoundOver == false)
        {
            // Clearing the active flag is enough; RecoverArrows then treats the arrow as finished,
            // and the other linked buttons can become ready.
            if (CancelID == 1)
            {
                ArrowActive = false;
                ProngedA = false;
                CancelB.interactable = false;
                CancelB.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
                ProngedB.image.sprite = ProngedS1;
            }

            if (CancelID == 2)
            {
                ArrowActive = false;
                SharpenedA = false;
                CancelB.interactable = false;
                CancelB.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
                SharpenedB.image.sprite = SharpenedS1;
            }

            if (CancelID == 3)
            {
                ArrowActive = false;
                PoisonA = false;
                CancelB.interactable = false;
                CancelB.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
                PoisonB.image.sprite = PoisonS1;
            }

            if (CancelID == 4)
            {
                ArrowActive = false;
                HeavyA = false;
                CancelB.interactable = false;
                CancelB.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
                HeavyB.image.sprite = HeavyS1;
            }

            // IDs 5 and 6 end Reload and Triple and also stop the shared AbilityTimer countdown.
            if (CancelID == 5)
            {
                ReloadA = false;
                AbilityActive = false;
                CancelB.interactable = false;
                CancelB.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
                ReloadB.image.sprite = ReloadS1;
            }

            if (CancelID == 6)
            {
                TripleA = false;
                AbilityActive = false;
                CancelB.interactable = false;
                CancelB.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
                TripleB.image.sprite = TripleS1;
            }
        }
    }

    /// <summary>
    /// IDs: 1–4 arrows, 5 Reload, 6 Oil, 7 Triple, 8 Volley. Triple's CancelID is 6, and OnButton
    /// also uses 6 for Triple, so the numbering differs between handlers.
    /// </summary>
    public void ButtonPressed (int ID)
    {
        // Presses are ignored while paused or once the round is over.
        if (MainCam.GetComponent<GameManagerScript>().Paused == false && MainCam.GetComponent<GameManagerScript>().RoundOver == false)
        {
            // Arrow 1
            if (ID == 1)
            {
                if (UpgradeMenuScript.ProngedU == true)
                {
                    if (ProngedR == true && ArrowActive == false)
                    {
                        ArrowActive = true;
                        ProngedA = true;
                        // The effect timer and cooldown start together, but the cooldown only
                        // counts while the effect is idle, so it runs after the effect ends.
                        ArrowTimer = ArrowLengthT;
                        // StyleRecoverBonus is a percent cut: recovery 30 with a bonus of 20 gives
                        // 30 − 6 = 24 seconds.
                        ProngedT = ArrowRecoveryT - ((ArrowRecoveryT * GameManagerScript.StyleRecoverBonus) / 100);
                        ProngedB.interactable = false;
                        ProngedB.image.sprite = ProngedS2;
                        CancelID = 1;
                        // Clearing all six linked ready flags blocks any other arrow, Reload or
                        // Triple until this effect ends and the Recover methods restore them.
                        ReloadR = false;
                        TripleR = false;
                        ProngedR = false;
                        SharpenedR = false;
                        PoisonR = false;
                        HeavyR = false;
                    }
                }
            }
            // Arrow 2
            if (ID == 2)
            {
                if (UpgradeMenuScript.SharpenedU == true && UpgradeMenuScript.BoneArrowU == true)
                {
                    if (SharpenedR == true && ArrowActive == false)
                    {
                        ArrowActive = true;
                        SharpenedA = true;
                        ArrowTimer = ArrowLengthT;
                        SharpenedT = ArrowRecoveryT - ((ArrowRecoveryT * GameManagerScript.StyleRecoverBonus)/ 100);
                        SharpenedB.interactable = false;
                        SharpenedB.image.sprite = SharpenedS2;
                        CancelID = 2;
                        ReloadR = false;
                        TripleR = false;
                        ProngedR = false;
                        SharpenedR = false;
                        PoisonR = false;
                        HeavyR = false;
                    }
                }
            }
            // Arrow 3
            if (ID == 3)
            {
                // Poison and Heavy test readiness in the outer condition, unlike Pronged and
                // Sharpened, but they reach the same result.
                if (UpgradeMenuScript.PoisonU == true && PoisonR == true && UpgradeMenuScript.BoneArrowU == true)
                {
                    if (ArrowActive == false)
                    {
                        ArrowActive = true;
                        PoisonA = true;
                        ArrowTimer = ArrowLengthT;
                        PoisonT = ArrowRecoveryT - ((ArrowRecoveryT * GameManagerScript.StyleRecoverBonus) / 100);
                        PoisonB.interactable = false;
                        PoisonB.image.sprite = PoisonS2;
                        CancelID = 3;
                        ReloadR = false;
                        TripleR = false;
                        ProngedR = false;
                        SharpenedR = false;
                        PoisonR = false;
                        HeavyR = false;
                    }
                }
            }
            // Arrow 4
            if (ID == 4)
            {
                if (UpgradeMenuScript.HeavyU == true && HeavyR == true && UpgradeMenuScript.IronArrowU == true)
                {
                    if (ArrowActive == false)
                    {
                        ArrowActive = true;
                        HeavyA = true;
                        ArrowTimer = ArrowLengthT;
                        HeavyT = ArrowRecoveryT - ((ArrowRecoveryT * GameManagerScript.StyleRecoverBonus) / 100);
                        HeavyB.interactable = false;
                        HeavyB.image.sprite = HeavyS2;
                        CancelID = 4;
                        ReloadR = false;
                        TripleR = false;
                        ProngedR = false;
                        SharpenedR = false;
                        PoisonR = false;
                        HeavyR = false;
                    }
                }
            }
            // Ability 1
            if (ID == 5)
            {
                // Reload does not check AbilityActive; Triple cannot be running here, because
                // starting Triple clears ReloadR.
                if (UpgradeMenuScript.ReloadU == true && ReloadR == true)
                {
                    ReloadA = true;
                    AbilityActive = true;
                    AbilityTimer = AbilityLengthT;
                    ReloadT = AbilityRecoveryT - ((AbilityRecoveryT * GameManagerScript.AbilityRecoverBonus) / 100);
                    ReloadB.interactable = false;
                    ReloadB.image.sprite = ReloadS2;
                    CancelID = 5;
                    ReloadR = false;
                    TripleR = false;
                    ProngedR = false;
                    SharpenedR = false;
                    PoisonR = false;
                    HeavyR = false;
                }
            }
            // Ability 2
            if (ID == 6)
            {
                // Oil uses AbilityRecoverBonus on double the base recovery: 60 with a bonus of 25
                // gives 60 − 15 = 45 seconds.
                if (UpgradeMenuScript.OilU == true && OilR == true)
                {
                    OilT = AbilityRecoveryT * 2 - ((AbilityRecoveryT * 2 * GameManagerScript.AbilityRecoverBonus) / 100);
                    OilB.interactable = false;
                    OilB.image.sprite = OilS2;

                    OilR = false;
                    // Oil and Volley set no active flag or CancelID, so they cannot be cancelled
                    // and they do not lock the other buttons.
                    Canvas.GetComponent<AbilitiesScript>().Oil();
                }
            }
            // Ability 3
            if (ID == 7)
            {
                // Uses CancelID 6 even though its press ID is 7.
                if (UpgradeMenuScript.TripleU == true && TripleR == true)
                {
                    TripleA = true;
                    AbilityActive = true;
                    AbilityTimer = AbilityLengthT;
                    TripleT = AbilityRecoveryT - ((AbilityRecoveryT * GameManagerScript.AbilityRecoverBonus) / 100);
                    TripleB.interactable = false;
                    TripleB.image.sprite = TripleS2;
                    CancelID = 6;
                    ReloadR = false;
                    TripleR = false;
                    ProngedR = false;
                    SharpenedR = false;
                    PoisonR = false;
                    HeavyR = false;
                }
            }
            // Ability 4
            if (ID == 8)
            {
                // Volley mirrors Oil: double cooldown, a single AbilitiesScript call, and no
                // lockout.
                if (UpgradeMenuScript.VolleyU == true && VolleyR == true)
                {
                    VolleyT = AbilityRecoveryT * 2 - ((AbilityRecoveryT * 2 * GameManagerScript.AbilityRecoverBonus) / 100);
                    VolleyB.interactable = false;
                    VolleyB.image.sprite = VolleyS2;

                    VolleyR = false;
                    Canvas.GetComponent<AbilitiesScript>().Volley();
                }
            }
        }
    }

    /// <summary>
    /// Shows the cancel button over a running button (IDs 1–6, with 5 Reload and 6 Triple) or hides
    /// it (ID 0). A button that is not running leaves the cancel button as it was.
    /// </summary>
    public void OnButton (int ID)
    {
        if (MainCam.GetComponent<GameManagerScript>().Paused == false && MainCam.GetComponent<GameManagerScript>().RoundOver == false)
        {
            if (ID == 0)
            {
                CancelB.interactable = false;
                CancelB.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
            }

            // Moving the shared cancel button onto the running button's position lets one cancel
            // button serve all six cancellable effects.
            if (ID == 1)
            {
                if (ProngedA == true)
                {
                    CancelB.transform.position = ProngedB.transform.position;
                    CancelB.interactable = true;
                    CancelB.transform.localScale = new Vector3(1, 1, 1);
                }
            }

            if (ID == 2)
            {
                if (SharpenedA == true)
                {
                    CancelB.transform.position = SharpenedB.transform.position;
                    CancelB.interactable = true;
                    CancelB.transform.localScale = new Vector3(1, 1, 1);
                }
            }

            if (ID == 3)
            {
                if (PoisonA == true)
                {
                    CancelB.transform.position = PoisonB.transform.position;
                    CancelB.interactable = true;
                    CancelB.transform.localScale = new Vector3(1, 1, 1);
                }
            }

            if (ID == 4)
            {
                if (HeavyA == true)
                {
                    CancelB.transform.position = HeavyB.transform.position;
                    CancelB.interactable = true;
                    CancelB.transform.localScale = new Vector3(1, 1, 1);
                }
            }

            if (ID == 5)
            {
                if (ReloadA == true)
                {
                    CancelB.transform.position = ReloadB.transform.position;
                    CancelB.interactable = true;
                    CancelB.transform.localScale = new Vector3(1, 1, 1);
                }
            }

            if (ID == 6)
            {
                if (TripleA == true)
                {
                    CancelB.transform.position = TripleB.transform.position;
                    CancelB.interactable = true;
                    CancelB.transform.localScale = new Vector3(1, 1, 1);
                }
            }
        }
    }

    /// <summary>
    /// Previews a ready, idle button by showing its S2 sprite, and remembers it so that ID 0
    /// restores S1. IDs follow ButtonPressed: 6 Oil, 7 Triple, 8 Volley.
    /// </summary>
    public void HighlightButton (int ID)
    {
        if (MainCam.GetComponent<GameManagerScript>().Paused == false && MainCam.GetComponent<GameManagerScript>().RoundOver == false)
        {
            // Restores the last remembered button; HolderB is never cleared, so repeated 0 calls
            // re-apply the same sprite.
            if (ID == 0)
            {
                if (HolderB != null)
                { HolderB.image.sprite = HolderS; }
            }

            // Ready buttons are not redrawn each frame, so the highlight lasts until ID 0 restores
            // it or a cooldown resets the sprite to S1.
            if (ID == 1)
            {
                if (ProngedA == false && ProngedR == true)
                {
                    HolderB = ProngedB;
                    HolderS = ProngedS1;
                    ProngedB.image.sprite = ProngedS2;
                }
            }

            if (ID == 2)
            {
                if (SharpenedA == false && SharpenedR == true)
                {
                    HolderB = SharpenedB;
                    HolderS = SharpenedS1;
                    SharpenedB.image.sprite = SharpenedS2;
                }
            }

            if (ID == 3)
            {
                if (PoisonA == false && PoisonR == true)
                {
                    HolderB = PoisonB;
                    HolderS = PoisonS1;
                    PoisonB.image.sprite = PoisonS2;
                }
            }

            if (ID == 4)
            {
                if (HeavyA == false && HeavyR == true)
                {
                    HolderB = HeavyB;
                    HolderS = HeavyS1;
                    HeavyB.image.sprite = HeavyS2;
                }
            }

            if (ID == 5)
            {
                if (ReloadA == false && ReloadR == true)
                {
                    HolderB = ReloadB;
                    HolderS = ReloadS1;
                    ReloadB.image.sprite = ReloadS2;
                }
            }

            if (ID == 6)
            {
                if (OilA == false && OilR == true)
                {
                    HolderB = OilB;
                    HolderS = OilS1;
                    OilB.image.sprite = OilS2;
                }
            }

            if (ID == 7)
            {
                if (TripleA == false && TripleR == true)
                {
                    HolderB = TripleB;
                    HolderS = TripleS1;
                    TripleB.image.sprite = TripleS2;
                }
            }

            if (ID == 8)
            {
                if (VolleyA == false && VolleyR == true)
                {
                    HolderB = VolleyB;
                    HolderS = VolleyS1;
                    VolleyB.image.sprite = VolleyS2;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Updated every frame, even while paused, so the bar always reflects the current damage.
        HealthBar.value = CastleDamage;
        // The XP label tracks the total only during the round; once it is over, the label freezes
        // and the end sound logic runs.
        if (MainCam.GetComponent<GameManagerScript>().RoundOver == false)
        {  XpT.text = "XP: " + GameManagerScript.TotalXp; }
        else
        {
            // SFXCheck makes this block run once. It sets full volume, then plays the cheer if the
            // round was won or the screams at 0.8 scale if not.
            if (SFXCheck == false)
            {
               Audio.volume = 1f;
                if (MainCam.GetComponent<GameManagerScript>().RoundWon == true)
                { Audio.PlayOneShot(CheerSFX); }
                else
                { Audio.PlayOneShot(ScreamsSFX, 0.8f); }

                SFXCheck = true;
            }
        }

        // The fade continues until the volume reads exactly 1; the round-end block setting volume
        // to 1 also ends it.
        if (FadeInMusic == true)
        {
            Audio.volume = Audio.volume + (0.1f * Time.deltaTime);
            if (Audio.volume == 1)
            { FadeInMusic = false; }
        }

        // Cooldowns and effects advance only here, so they freeze while paused and stop when the
        // round ends.
        if (MainCam.GetComponent<GameManagerScript>().Paused == false && MainCam.GetComponent<GameManagerScript>().RoundOver == false)
        {
            // The Recover methods run first, so the ready flags they restore are already in place
            // when SetSprites picks colours and ButtonTimers writes labels.
            RecoverAbilities();
            RecoverArrows();
            SetSprites();
            ButtonTimers();
        }
    }
}
