/*
 * Drives the main menu scene. On start it resets audio volume and time scale, shows the main
 * canvas, and hides the message box and all six help canvases. After that it reacts to UI button
 * and hover callbacks. PlayGame and LoadGame share one message box, and they mark hidden Yes, No
 * and OK labels with Color.clear so hover highlighting skips them. Help steps a page counter
 * through the help canvases, MainMenu returns to the main canvas and resets that counter, and
 * Update pulses the title colour every frame regardless of menu state.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour {
    public GameObject MainCanvas, Message, HelpCanvas1, HelpCanvas2, HelpCanvas3, HelpCanvas4, HelpCanvas5, HelpCanvas6;
    public Text NewGameTx, LoadGameTx, MessageTx, NoTx, YesTx, OkTx, HelpTx;
    public Text[] MainMenuTx, BackTx, NextTx;
    public Image Title;

    /// <summary>
    /// 0 means the main canvas is showing; 1 to 6 name the help canvas currently shown. Help reads
    /// it to pick the next page, and MainMenu sets it back to 0.
    /// </summary>
    private int HelpPage;
    /// <summary>
    /// Rises and falls between about 0 and 3 seconds, with the direction chosen by TimerUp; Update
    /// uses it to tint the title.
    /// </summary>
    private float TitleTimer;
    private bool TimerUp;

    /// <summary>
    /// AudioListener.volume and Time.timeScale are global, so they are set to 1 here rather than
    /// relying on earlier values; the title pulse starts rising from 0.
    /// </summary>
    void Start() {
        AudioListener.volume = 1;
        Time.timeScale = 1;
        MainCanvas.SetActive(true);
        Message.SetActive(false);
        HelpCanvas1.SetActive(false);
        HelpCanvas2.SetActive(false);
        HelpCanvas3.SetActive(false);
        HelpCanvas4.SetActive(false);
        HelpCanvas5.SetActive(false);
        HelpCanvas6.SetActive(false);
        HelpPage = 0;
        TimerUp = true;
    }

    /// <summary>
    /// Handles the dialog buttons by index: 0 opens the box with an overwrite warning, 1 closes it,
    /// and 2 starts a new game through the GameManagerScript on the object named Main Camera.
    /// Before the switch it shows Yes and No in black and hides OK, marking OK with Color.clear so
    /// MouseOver leaves it unhighlighted.
    /// </summary>
    public void PlayGame(int i) {
        OkTx.gameObject.SetActive(false);
        NoTx.gameObject.SetActive(true);
        YesTx.gameObject.SetActive(true);
        OkTx.color = Color.clear;
        NoTx.color = Color.black;
        YesTx.color = Color.black; 

        switch(i) {
            case 0:
                Message.SetActive(true);
                MessageTx.text = "Are you sure? \n This will overwrite your previous save.";
                break;
            case 1:
                if(NoTx.color != Color.clear)
                    Message.SetActive(false);
                break;
            case 2:
                if(YesTx.color != Color.clear)
                    GameObject.Find("Main Camera").GetComponent<GameManagerScript>().NewGame();
                break;
        }
    }

    /// <summary>
    /// Asks GameManagerScript whether a save exists and loads it if so. Otherwise it reuses the
    /// message box as a notice showing only OK, and sets OK to black so MouseOver can highlight it.
    /// </summary>
    public void LoadGame() {
        if(GameObject.Find("Main Camera").GetComponent<GameManagerScript>().CheckLoadGame2())
            GameObject.Find("Main Camera").GetComponent<GameManagerScript>().LoadGame2();
        else {
            Message.SetActive(true);
            MessageTx.text = "No previous save could be found!";
            OkTx.color = Color.black;
            OkTx.gameObject.SetActive(true);
            NoTx.gameObject.SetActive(false);
            YesTx.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Moves one help page from HelpPage. Next matters only on pages 2 to 5: from 0 and 1 it always
    /// advances, and from 6 it always returns to 5. For example, HelpPage 3 with Next false shows
    /// HelpCanvas2 and sets HelpPage to 2. Each case hides the main canvas and every help canvas
    /// except the one shown.
    /// </summary>
    public void Help(bool Next) {
        // Every label is reset to black first so that no green hover highlight carries over to the
        // page that appears.
        NewGameTx.color = LoadGameTx.color = HelpTx.color = Color.black;
        // MainMenuTx must hold at least six entries, and BackTx and NextTx at least five each, or
        // these loops throw IndexOutOfRangeException.
        for(int i = 0; i < 6; i++)
            MainMenuTx[i].color = Color.black;
        for(int i = 0; i < 5; i++) {
            BackTx[i].color = Color.black;
            NextTx[i].color = Color.black;
        }

        switch(HelpPage) {
            case 0:
                MainCanvas.SetActive(false);
                HelpCanvas1.SetActive(true);
                HelpCanvas2.SetActive(false);
                HelpCanvas3.SetActive(false);
                HelpCanvas4.SetActive(false);
                HelpCanvas5.SetActive(false);
                HelpCanvas6.SetActive(false);
                HelpPage = 1;
                break;
            case 1:
                MainCanvas.SetActive(false);
                HelpCanvas1.SetActive(false);
                HelpCanvas2.SetActive(true);
                HelpCanvas3.SetActive(false);
                HelpCanvas4.SetActive(false);
                HelpCanvas5.SetActive(false);
                HelpCanvas6.SetActive(false);
                HelpPage = 2;
                break;
            case 2:
                if(Next) {
                    MainCanvas.SetActive(false);
                    HelpCanvas1.SetActive(false);
                    HelpCanvas2.SetActive(false);
                    HelpCanvas3.SetActive(true);
                    HelpCanvas4.SetActive(false);
                    HelpCanvas5.SetActive(false);
                    HelpCanvas6.SetActive(false);
                    HelpPage = 3;
                }
                else {
                    MainCanvas.SetActive(false);
                    HelpCanvas1.SetActive(true);
                    HelpCanvas2.SetActive(false);
                    HelpCanvas3.SetActive(false);
                    HelpCanvas4.SetActive(false);
                    HelpCanvas5.SetActive(false);
                    HelpCanvas6.SetActive(false);
                    HelpPage = 1;
                }
                break;
            case 3:
                if(Next) {
                    MainCanvas.SetActive(false);
                    HelpCanvas1.SetActive(false);
                    HelpCanvas2.SetActive(false);
                    HelpCanvas3.SetActive(false);
                    HelpCanvas4.SetActive(true);
                    HelpCanvas5.SetActive(false);
                    HelpCanvas6.SetActive(false);
                    HelpPage = 4;
                }
                else {
                    MainCanvas.SetActive(false);
                    HelpCanvas1.SetActive(false);
                    HelpCanvas2.SetActive(true);
                    HelpCanvas3.SetActive(false);
                    HelpCanvas4.SetActive(false);
                    HelpCanvas5.SetActive(false);
                    HelpCanvas6.SetActive(false);
                    HelpPage = 2;
                }
                break;
            case 4:
                if(Next) {
                    MainCanvas.SetActive(false);
                    HelpCanvas1.SetActive(false);
                    HelpCanvas2.SetActive(false);
                    HelpCanvas3.SetActive(false);
                    HelpCanvas4.SetActive(false);
                    HelpCanvas5.SetActive(true);
                    HelpCanvas6.SetActive(false);
                    HelpPage = 5;
                }
                else {
                    MainCanvas.SetActive(false);
                    HelpCanvas1.SetActive(false);
                    HelpCanvas2.SetActive(false);
                    HelpCanvas3.SetActive(true);
                    HelpCanvas4.SetActive(false);
                    HelpCanvas5.SetActive(false);
                    HelpCanvas6.SetActive(false);
                    HelpPage = 3;
                }
                break;
            case 5:
                if(Next) {
                    MainCanvas.SetActive(false);
                    HelpCanvas1.SetActive(false);
                    HelpCanvas2.SetActive(false);
                    HelpCanvas3.SetActive(false);
                    HelpCanvas4.SetActive(false);
                    HelpCanvas5.SetActive(false);
                    HelpCanvas6.SetActive(true);
                    HelpPage = 6;
                }
                else {
                    MainCanvas.SetActive(false);
                    HelpCanvas1.SetActive(false);
                    HelpCanvas2.SetActive(false);
                    HelpCanvas3.SetActive(false);
                    HelpCanvas4.SetActive(true);
                    HelpCanvas5.SetActive(false);
                    HelpCanvas6.SetActive(false);
                    HelpPage = 4;
                }
                break;
            // Whatever Next is, page 6 leads back to page 5.
            case 6:
                MainCanvas.SetActive(false);
                HelpCanvas1.SetActive(false);
                HelpCanvas2.SetActive(false);
                HelpCanvas3.SetActive(false);
                HelpCanvas4.SetActive(false);
                HelpCanvas5.SetActive(true);
                HelpCanvas6.SetActive(false);
                HelpPage = 5;
                break;
        }
    }

    /// <summary>
    /// Returning from any help page and resetting HelpPage to 0 makes the next Help call open page
    /// 1 again.
    /// </summary>
    public void MainMenu() {
        MainCanvas.SetActive(true);
        HelpCanvas1.SetActive(false);
        HelpCanvas2.SetActive(false);
        HelpCanvas3.SetActive(false);
        HelpCanvas4.SetActive(false);
        HelpCanvas5.SetActive(false);
        HelpCanvas6.SetActive(false);
        HelpPage = 0;
    }

    /// <summary>
    /// Hover handler keyed by ID. 0 clears all highlights to black, and 1 to 3 highlight the New
    /// Game, Load Game and Help labels. 4 to 6 highlight every label in the MainMenuTx, BackTx or
    /// NextTx group together, and 7 to 9 highlight No, Yes or OK. Labels whose colour is
    /// Color.clear count as hidden and stay clear.
    /// </summary>
    public void MouseOver(int ID) {
        switch(ID) {
            case 0:
                NewGameTx.color = LoadGameTx.color = HelpTx.color = Color.black;
                if(OkTx.color != Color.clear)
                    OkTx.color = Color.black;
                if(YesTx.color != Color.clear)
                    YesTx.color = Color.black;
                if(NoTx.color != Color.clear)
                    NoTx.color = Color.black;
                for(int i = 0; i < 6; i++)
                    MainMenuTx[i].color = Color.black;
                for(int i = 0; i < 5; i++) {
                    BackTx[i].color = Color.black;
                    NextTx[i].color = Color.black;
                }
                break;
            case 1:
                NewGameTx.color = Color.green;
                break;
            case 2:
                LoadGameTx.color = Color.green;
                break;
            case 3:
                HelpTx.color = Color.green;
                break;
            case 4:
                for(int i = 0; i < 6; i++)
                    MainMenuTx[i].color = Color.green;
                break;
            case 5:
                for(int i = 0; i < 5; i++)
                    BackTx[i].color = Color.green;
                break;
            case 6:
                for(int i = 0; i < 5; i++)
                    NextTx[i].color = Color.green;
                break;
            case 7:
                if(NoTx.color != Color.clear)
                    NoTx.color = Color.green;
                break;
            case 8:
                if(YesTx.color != Color.clear)
                    YesTx.color = Color.green;
                break;
            case 9:
                if(OkTx.color != Color.clear)
                    OkTx.color = Color.green;
                break;
        }
    }

    /// <summary>
    /// TitleTimer climbs while TimerUp holds until it passes 3, then falls until it drops below 0.
    /// The colour uses TitleTimer/6, which Color.Lerp clamps to 0..1, so it runs from white toward
    /// halfway red: about (1, 0.5, 0.5) at 3.
    /// </summary>
    void Update() {
        if(TimerUp) {
            TitleTimer += Time.deltaTime;
            if(TitleTimer > 3)
                TimerUp = false;
        }
        else {
            TitleTimer -= Time.deltaTime;
            if(TitleTimer < 0)
                TimerUp = true;
        }

        Title.color = Color.Lerp(Color.white, Color.red, TitleTimer/6);
    }
}
