/*
 * Plays the game's sound effects through static calls that any class can use. Awake adds eight
 * AudioSource components to this object and keeps them in static fields. It then makes each source
 * play once and not on start, and loads one clip per source from Resources. Each static play
 * method plays one source, and the volume methods set all eight at once. The fields stay null
 * until Awake has run, so an instance of this component must be awake before any static method is
 * called.
 */
using UnityEngine;

public class AudioMenager : MonoBehaviour
{  
    //assign AudioClip to AudioSource
    static AudioSource CardPickSound;
    static AudioSource CardPutSound;
    static AudioSource CardsDealSound;
    static AudioSource CardsGatherSound;    
    static AudioSource NoHintSound;    
    static AudioSource ButtonPressedSound;    
    static AudioSource GameOverSound;    
    static AudioSource WinGameSound;    

    void Awake()
    {
        // Each sound has its own AudioSource, so different sounds can play over one another, while
        // playing the same sound again restarts that source.
        CardPickSound        = gameObject.AddComponent<AudioSource>();
        CardPutSound         = gameObject.AddComponent<AudioSource>();
        CardsDealSound       = gameObject.AddComponent<AudioSource>();
        CardsGatherSound     = gameObject.AddComponent<AudioSource>();
        NoHintSound          = gameObject.AddComponent<AudioSource>();
        ButtonPressedSound   = gameObject.AddComponent<AudioSource>();
        GameOverSound        = gameObject.AddComponent<AudioSource>();
        WinGameSound         = gameObject.AddComponent<AudioSource>();


        // Settings come before clips, but neither step reads what the other sets, so both only
        // need the sources created above.
        InitSettingsForAllAudioSources();
        InitClipsToAllAudioSources();

    }

    //Assigning only setting which will be used by all AudioSources
    void InitSettingsForAllAudioSources()
    {        
        AddAudioSource(CardPickSound);
        AddAudioSource(CardPutSound);
        AddAudioSource(CardsDealSound);
        AddAudioSource(CardsGatherSound);
        AddAudioSource(NoHintSound);
        AddAudioSource(ButtonPressedSound);
        AddAudioSource(GameOverSound);
        AddAudioSource(WinGameSound);
    }

    /// <summary>
    /// Adds no component: it only turns off looping and play-on-awake on the given source.
    /// </summary>
    void AddAudioSource(AudioSource _audio)
    {
        _audio.loop = false;
        _audio.playOnAwake = false;
    }

    //Asigning assets to audio sources
    void InitClipsToAllAudioSources()
    {
        // The as cast leaves the clip null if the resource is missing or is not an AudioClip.
        CardPickSound.clip = Resources.Load("cardpick") as AudioClip;
        CardPutSound.clip = Resources.Load("cardput") as AudioClip;        
        CardsDealSound.clip = Resources.Load("dealingcards") as AudioClip;
        CardsGatherSound.clip = Resources.Load("kingtoaceonplace") as AudioClip;
        NoHintSound.clip = Resources.Load("nohint") as AudioClip;
        ButtonPressedSound.clip = Resources.Load("click") as AudioClip;
        GameOverSound.clip = Resources.Load("game-over") as AudioClip;
        WinGameSound.clip = Resources.Load("winfanfare") as AudioClip;
        
    }

    //Static methods to use in different classes
	public static void Gather () {
		CardsGatherSound.Play();
	}
    public static void Buttons()
    {
        ButtonPressedSound.Play();
    }
    public static void Deal()
    {
        CardsDealSound.Play();
    }
    public static void Pick()
    {
        CardPickSound.Play();
    }
    public static void Put()
    {
        CardPutSound.Play();
    }
    public static void NoHint()
    {
        NoHintSound.Play();
    }
    public static void GameOver()
    {
        GameOverSound.Play();
    }
    public static void WinGame()
    {
        WinGameSound.Play();
    }
    public static void VolumeON()
    {
        VolumeForAll(1);
    }
    public static void VolumeOFF()
    {
        VolumeForAll(0);     
        
    }

    /// <summary>
    /// Called with 1 for on and 0 for off; sources keep their clips and still play at 0, just
    /// unheard.
    /// </summary>
    static void VolumeForAll(float Volume)
    {
        CardPickSound.volume        = Volume;
        CardPutSound.volume         = Volume;
        CardsDealSound.volume       = Volume;
        CardsGatherSound.volume     = Volume;
        NoHintSound.volume          = Volume;
        ButtonPressedSound.volume   = Volume;
        GameOverSound.volume        = Volume;
        WinGameSound.volume         = Volume;
    }
}
