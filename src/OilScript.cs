/*
 * Runs a timed oil-burn effect whenever Active is set. After 2.5 seconds it shows the OilBurn
 * sprite and fades it in, later fading it out together with its looping sound. At 15 seconds it
 * clears Active and its timers so the effect can be triggered again. Each frame it also starts or
 * stops that sound to follow the pause flag of the GameManagerScript on MainCam.
 */
using UnityEngine;

public class OilScript : MonoBehaviour {
    AudioSource Audio;
    public AudioClip BurningSFX;
    public bool Active, AudioPlaying;
    public GameObject OilBurn, MainCam;
    float OilBurnTimer, ColorTimer;
    bool FirstColor;

    void Start() {
        Audio = OilBurn.GetComponent<AudioSource>();
        Audio.loop = AudioPlaying = true;
    }

    void Update() {
        if(Active) {
            if(!AudioPlaying && !MainCam.GetComponent<GameManagerScript>().Paused) {
                AudioPlaying = true;
                Audio.Play();
            }
            if(AudioPlaying && MainCam.GetComponent<GameManagerScript>().Paused) {
                AudioPlaying = false;
                Audio.Stop();
            }

            OilBurnTimer += Time.deltaTime;
            ColorTimer += Time.deltaTime;

            // Before the first 10 s ColorTimer gives a fade in from the 2.5 s reveal, full at 5 s;
            // after the reset to 0 at 10 s it gives a 10 s fade out, cut off at 15 s.
            if(OilBurnTimer > 2.5f) {
                OilBurn.SetActive(true);

                if(!FirstColor) 
                    OilBurn.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.clear, Color.white, (ColorTimer - 2.5f)/2.5f);
                else {
                    OilBurn.GetComponent<SpriteRenderer>().color = Color32.Lerp(Color.white, Color.clear, ColorTimer/10f);
                    Audio.volume -= Time.deltaTime/10;
                }
            }
            if(ColorTimer > 10) {
                FirstColor = true;
                ColorTimer = 0;
            }
            if(OilBurnTimer > 15) {
                Audio.volume = 1;
                
                Active = FirstColor = false;
                OilBurnTimer = ColorTimer = 0;
            }
        }
        else
            OilBurn.SetActive(false);
    }
}
