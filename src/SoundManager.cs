/*
 * Holds the game's sound-effect and music AudioSources on one object that survives scene loads,
 * plays them on request and switches music when scenes load. Start reads settings from PlayerPrefs
 * into the static musicOn and soundOn flags. The Play_ and Stop_ methods check those flags, but
 * the short Play...Sound wrappers do not. Muting is separate: it sets mute on each AudioSource
 * under two holder objects. Other code reaches the object through Instance, and gameplay music is
 * stopped by a coroutine fade that restores the volume afterwards.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour
{
    public static bool forceTurnOff;

    public AudioSource buttonClick;
    public AudioSource popupArrive;
    public AudioSource popupDepart;
    public AudioSource unlockHospital;
    public AudioSource inappBought;
    public AudioSource hospitalSwipe;

    public AudioSource catPlay;
   
    public AudioSource thermometerFill;
    public AudioSource icebag;
    public AudioSource noseDrops;
    public AudioSource syrup;
    public AudioSource highFive;
    public AudioSource catWalking;
    public AudioSource mouthBacteriaJump;
    public AudioSource bacteriaKill;
    public AudioSource successParticle;
    public AudioSource spray;
    public AudioSource thornPull;
    public AudioSource tickRemove;
    public AudioSource creme;
    public AudioSource rubbing;
    public AudioSource brokenBoneFound;
    public AudioSource boneMatched;
    public AudioSource bandage;
    public AudioSource shaving;
    public AudioSource woundPatched;
    public AudioSource plaster;
    public AudioSource turnOnLamp;
    public AudioSource teethDrill;
    public AudioSource teethPolisher;
    public AudioSource ultrasound;
    public AudioSource chewing;
    public AudioSource crane;
    public AudioSource snakeCought;
    public AudioSource liquidPouring;
    public AudioSource wrongLiquid;
    public AudioSource vakcine;
    public AudioSource characterKuka;
    public AudioSource loadingSwoosh;
    public AudioSource loadingTextCome;
    public AudioSource loadingJump;
    public AudioSource bell;

    /// <summary>
    /// Static flags where 1 means on, shared by every caller and kept across scene loads. Start
    /// fills them from PlayerPrefs, and the mute methods below leave them unchanged.
    /// </summary>
    public static int musicOn = 1;
    public static int soundOn = 1;

    public AudioSource menuMusic;
    public AudioSource gameplayMusic;

    /// <summary>
    /// Each direct child of these holders must carry an AudioSource, or the mute loops below throw
    /// on that child.
    /// </summary>
    public GameObject musicObjectsHolder;
    public GameObject fxObjectsHolder;

    private static SoundManager instance;

    /// <summary>
    /// Finds the scene's SoundManager on first use and caches it. It returns null while none exists
    /// and searches again on later calls until one is found.
    /// </summary>
    public static SoundManager Instance
    {
        get 
        {
            if (instance == null) 
            {
                instance = FindObjectOfType (typeof(SoundManager)) as SoundManager;
            }

            return instance;
        }
    }

    /// <summary>
    /// Mutes or unmutes only the sources under fxObjectsHolder. It does not touch soundOn or
    /// PlayerPrefs, so those must be updated separately to match.
    /// </summary>
    public void TurnOnSound ()
    {
        foreach (Transform s in fxObjectsHolder.transform) 
        {
            s.GetComponent<AudioSource>().mute = false;
        }
    }

    public void TurnOffSound ()
    {
        foreach (Transform s in fxObjectsHolder.transform) 
        {
            s.GetComponent<AudioSource>().mute = true;
        }
    }

    /// <summary>
    /// Works like the sound pair but over musicObjectsHolder. A muted source keeps playing
    /// silently, so its playback position still advances.
    /// </summary>
    public void TurnOnMusic ()
    {
        foreach (Transform s in musicObjectsHolder.transform) 
        {
            s.GetComponent<AudioSource>().mute = false;
        }
    }

    public void TurnOffMusic ()
    {
        foreach (Transform s in musicObjectsHolder.transform) 
        {
            s.GetComponent<AudioSource>().mute = true;
        }
    }

    private void Start ()
    {
        // Keeps this object and its child sources alive across scene loads, so OnLevelWasLoaded
        // below runs on each later load and music carries on through scene changes.
        DontDestroyOnLoad (this.gameObject);

        // Only the SoundOn key decides whether settings were saved. When it exists, both values
        // are read back; otherwise both are stored as 1 and the flags are set to 1.
        if (PlayerPrefs.HasKey ("SoundOn")) 
        {
            musicOn = PlayerPrefs.GetInt ("MusicOn");
            soundOn = PlayerPrefs.GetInt ("SoundOn");
        } else 
        {
            PlayerPrefs.SetInt ("SoundOn", 1);
            PlayerPrefs.SetInt ("MusicOn", 1);

            musicOn = 1;
            soundOn = 1;
        }

        // Stops the device screen from dimming while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    /// <summary>
    /// Scenes 2 and 3 start menu music only if it isn't already playing, so moving between them
    /// doesn't restart it. Gameplay music stops on every load, and at scene 4 menu music stops and
    /// gameplay music starts. None of this checks musicOn.
    /// </summary>
    void OnLevelWasLoaded (int level) 
    {
        if (level == 2 || level == 3) 
        {
            if (!menuMusic.isPlaying) 
            {
                menuMusic.Play ();
            }
        }

        gameplayMusic.Stop ();
        if (level == 4)
        {
            menuMusic.Stop ();
            gameplayMusic.Play ();
        }
    }
        
    /// <summary>
    /// Plays only when a clip is assigned and soundOn is 1; with soundOn at 0 the call does
    /// nothing.
    /// </summary>
    public void Play_ButtonClick ()
    {
        if (buttonClick.clip != null) 
        {
            if (soundOn == 1) 
            {
                buttonClick.Play ();
            }
        }
    }

    public void Play_MenuMusic ()
    {
        if (menuMusic.clip != null) 
        {
            if (musicOn == 1)
            {
                menuMusic.Play ();
            }
        }
    }

    /// <summary>
    /// The stop is skipped while musicOn is not 1, so music started earlier keeps playing if the
    /// flag was turned off before this call.
    /// </summary>
    public void Stop_MenuMusic ()
    {
        if (menuMusic.clip != null) 
        {
            if (musicOn == 1)
            {
                menuMusic.Stop ();
            }
        }
    }

    public void Play_GameplayMusic ()
    {
        if (gameplayMusic.clip != null) 
        {
            if (musicOn == 1)
            {
                gameplayMusic.Play ();
            }
        }
    }

    /// <summary>
    /// The fade runs as a coroutine on this object, so it halts if the object is disabled or
    /// destroyed before the volume reaches 0.
    /// </summary>
    public void Stop_GameplayMusic ()
    {
        if (gameplayMusic.clip != null) 
        {
            if (musicOn == 1)
            {
                StartCoroutine(FadeOut(gameplayMusic, 0.005f));
            }
        }
    }

    /// <summary>
    /// These wrappers call Play or Stop directly, with no clip check and no soundOn test.
    /// AudioSource.Play restarts a source that is already playing.
    /// </summary>
    public void PlayButtonSound (){
        buttonClick.Play ();
    }

    public void PlayPopupArriveSound (){
        popupArrive.Play ();
    }

    public void PlayPopupDepartSound (){
        popupDepart.Play ();
    }

    public void PlayInappBoughtSound (){
        inappBought.Play ();
    }

    public void PlayUnlockHospitalSound (){
        unlockHospital.Play ();
    }

    public void PlayHospitalSwipeSound (){
        hospitalSwipe.Play ();
    }

    public void PlayCatSound (){
        catPlay.Play ();
    }

    public void PlayThermometerFillSound (){
        thermometerFill.Play ();
    }

    public void PlayIceBagSound (){
        icebag.Play ();
    }

    public void PlayNoseDropsSound (){
        noseDrops.Play ();
    }

    public void StopNoseDropsSound (){
        noseDrops.Stop ();
    }

    public void PlaySyrupSound (){
        syrup.Play ();
    }

    public void PlayHighFiveSound (){
        highFive.Play ();
    }

    public void PlayCatWalkingSound (){
        catWalking.Play ();
    }

    public void PlayBacteriaJumpSound (){
        mouthBacteriaJump.Play ();
    }

    public void PlayBacteriaKillSound (){
        bacteriaKill.Play ();
    }

    public void PlaySuccessParticleSound (){
        successParticle.Play ();
    }

    public void PlaySpraySound (){
        spray.Play ();
    }

    public void StopSpraySound (){
        spray.Stop ();
    }

    public void PlayThornPullSound (){
        thornPull.Play ();
    }

    public void PlayTickRemoveSound (){
        tickRemove.Play ();
    }

    public void PlayCremeSound (){
        creme.Play ();
    }

    public void StopCremeSound (){
        creme.Stop ();
    }

    public void PlayRubbingSound (){
        rubbing.Play ();
    }

    public void StopRubbingSound (){
        rubbing.Stop ();
    }

    public void PlayBrokenBoneFoundSound (){
        brokenBoneFound.Play ();
    }

    public void PlayBoneMatchedSound (){
        boneMatched.Play ();
    }

    public void PlayBandageSound (){
        bandage.Play ();
    }

    public void StopBandageSound (){
        bandage.Stop ();
    }

    public void PlayShavingSound (){
        shaving.Play ();
    }

    public void StopShavingSound (){
        shaving.Stop ();
    }

    public void PlayWoundPatchedSound (){
        woundPatched.Play ();
    }

    public void PlayPlasterSound (){
        plaster.Play ();
    }

    public void PlayTurnOnLampSound (){
        turnOnLamp.Play ();
    }

    public void PlayTeethDrillSound (){
        teethDrill.Play ();
    }

    public void StopTeethDrillSound (){
        teethDrill.Stop ();
    }

    public void PlayTeethPolishSound (){
        teethPolisher.Play ();
    }

    public void StopTeethPolishSound (){
        teethPolisher.Stop ();
    }

    public void PlayUltrasoundSound (){
        ultrasound.Play ();
    }

    public void StopUltrasoundSound (){
        ultrasound.Stop ();
    }

    public void PlayCraneSound (){
        crane.Play ();
    }

    public void PlayChewingSound (){
        chewing.Play ();
    }

    public void PlaySnakeCaughtSound (){
        snakeCought.Play ();
    }

    public void PlayLiquidPourSound (){
        liquidPouring.Play ();
    }

    public void PlayWrongLiquidSound (){
        wrongLiquid.Play ();
    }

    public void PlayVakcineSound (){
        vakcine.Play ();
    }

    public void PlayLoadingSwooshSound (){
        loadingSwoosh.Play ();
    }

    public void PlayLoadingTextComeSound (){
        loadingTextCome.Play ();
    }

    public void PlayLoadingJumpSound (){
        loadingJump.Play ();
    }

    public void PlayBellSound ()
    {
        bell.Play ();
    }

    /// <summary>
    /// volumeStep is taken off the volume each frame: from volume 1 with 0.005, it takes 200
    /// frames, about 3.3 s at 60 fps.
    /// </summary>
    IEnumerator FadeOut (AudioSource sound, float volumeStep)
    {
        // Saved so the source is back at its full level after the fade; otherwise the next Play
        // would be silent.
        float originalVolume = sound.volume;

        // The exact comparison ends the loop because MoveTowards clamps at the target, so the
        // volume lands on 0. A source already at 0 skips the loop and stops at once.
        while (sound.volume != 0) {
            sound.volume = Mathf.MoveTowards(sound.volume, 0, volumeStep);
            yield return null;
        }

        sound.Stop ();
        sound.volume = originalVolume;
    }
}
