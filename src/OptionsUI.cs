/*
 * Links two sliders to the saved master music and SFX volumes. Start loads the sliders from
 * playerStats, and each setter writes its slider's value back.
 */
using UnityEngine;

public class OptionsUI : MonoBehaviour {

    public UISlider musicSlider;
    public UISlider sfxSlider;
    AudioSource musicThing;
    float defaultMusicThingVol = 0.592f;

    void Start()
    {
        musicThing = GameObject.FindGameObjectWithTag("MusicThing").GetComponent<AudioSource>();
        musicSlider.value = GameState.playerStats.masterMusicVol;
        sfxSlider.value = GameState.playerStats.masterSFXVol;
    }

    void OnEnable()
    {        
    }

    public void SetMusicVolume()
    {        
        GameState.playerStats.masterMusicVol = musicSlider.value;
        // Scales the tagged music source from its base level: a slider at 0.5 gives 0.592 × 0.5 =
        // 0.296.
        musicThing.volume = defaultMusicThingVol * GameState.playerStats.masterMusicVol;
    }

    public void SetSFXVolume()
    {
        GameState.playerStats.masterSFXVol = sfxSlider.value;
        SFXHelper.PlaySFX(SFX.instance.storeSelect, 1f);
    }
}
