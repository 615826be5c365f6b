/*
 * Keeps global music and sound settings in static fields, loading them from preferences in Start
 * and saving them in OnDisable. Music plays through one AudioSource that Awake adds to this
 * object, and Update keeps its volume in line with musicVolume. Each sound effect gets its own new
 * AudioSource, so several can overlap. The static play methods need Awake to have run, and
 * PlaySound also needs Manager, which Main sets.
 */
using UnityEngine;
using System;

[Serializable]
public class Audio :MonoBehaviour
{
	[NonSerialized]
	public static Audio Manager;
	
	[NonSerialized]
	public static float musicVolume;
	
	[NonSerialized]
	public static float soundVolume;
	
	[NonSerialized]
	public static bool musicEnabled;
	
	[NonSerialized]
	public static bool soundEnabled;
	
	[NonSerialized]
	public static AudioSource defaultEmitter;
	
	public Audio(){}
#region Standard Functions
	#region Function: Awake()
	// -----------------------------------------------------------------
    // Name : Awake()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual
	void Awake () {
		// Created once per instance. The static field points at the most recent one, and all music
		// calls go through it.
		defaultEmitter = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
	}
	#endregion
	
	#region Function: Mute()
	// -----------------------------------------------------------------
    // Name : Mute()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual
	void Mute (bool which) {
		// Mutes only the music source. Sources made by PlaySound are unaffected.
		defaultEmitter.mute = which;
	}
	#endregion
	#region Function: Start()
	// -----------------------------------------------------------------
    // Name : Start()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual
    void Start() 
    {	
		//Master Music	
		if(SecurePrefs.HasKey("MusicVolume") == false)
			SecurePrefs.SetFloat("MusicVolume", 0.5f);	
		
		// On first run the stored default is 0.5, which this read then returns. The 1.0 fallback
		// applies only if the key is still absent.
		musicVolume = SecurePrefs.GetFloat("MusicVolume", 1.0f);
		
		//Music Enabled?
		if(SecurePrefs.HasKey("MusicEnabled") == false)
			ArrayPrefs.SetBool("MusicEnabled", true);
		
		// Missing enabled flags are written as true, so a first run starts with music and sound
		// on.
		musicEnabled = ArrayPrefs.GetBool("MusicEnabled", true);
		
		//Master Sound
        if(SecurePrefs.HasKey("SoundVolume") == false)
			SecurePrefs.SetFloat("SoundVolume", 1.0f);	
		
        soundVolume = SecurePrefs.GetFloat("SoundVolume", 1.0f);
		
		//Sound Enabled/Disabled
		if(SecurePrefs.HasKey("SoundEnabled") == false)
			ArrayPrefs.SetBool("SoundEnabled", true);
		
		soundEnabled = ArrayPrefs.GetBool("SoundEnabled", true);
    }

	#endregion  
	
	#region Function: Update()
	// -----------------------------------------------------------------
    // Name : Update()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual
	void Update () {
		// Checked every frame, so a call to OnMusicUpdate changes the playing music's volume on
		// the next frame. Sound-effect sources keep the volume they started with.
		if(musicVolume != defaultEmitter.volume)
			defaultEmitter.volume = musicVolume;
	}
	#endregion 
#endregion
	
#region Static Functions
	#region Function: PlayMusic()
	// -----------------------------------------------------------------
	// Name   : PlayMusic()
	// Desc : 
	// -----------------------------------------------------------------
	public static
	void PlayMusic (AudioClip sVal, bool bLoop) {
		// Replaces whatever clip the shared source held. When music is disabled, the clip, loop
		// and volume are still set but playback does not start.
		defaultEmitter.clip = sVal;
		defaultEmitter.loop = bLoop;
		defaultEmitter.volume = musicVolume;
		
		if(musicEnabled)
			defaultEmitter.Play();
		
	}
	#endregion	
	#region Function: PlaySound()	
	// -----------------------------------------------------------------
	// Name : PlaySound ()
	// Desc : Will play a sound clip but allows multiple sounds at one time.
	// -----------------------------------------------------------------
	public static 
	void PlaySound (AudioClip sVal, bool bLoop) {
		// A fresh AudioSource per call lets sounds overlap. Manager must be set, or this throws
		// NullReferenceException.
		AudioSource emitter = (AudioSource)Audio.Manager.gameObject.AddComponent(typeof(AudioSource));	
		emitter.minDistance = 10f;	
		emitter.clip = sVal;
		emitter.volume = soundVolume;
		if(soundEnabled)
			emitter.Play();
		
		// Loop is set after Play, so a looping sound is already playing when it becomes looped;
		// this method never destroys looping sources. A non-looping source is destroyed after the
		// clip's length in seconds, so a 1.5 s clip's source is removed 1.5 s later.
		if(bLoop == true)
			emitter.loop = true;
		else
			Destroy(emitter, emitter.clip.length);
		
	}
	#endregion
#endregion
	
#region Dynamic Functions
	#region Function: OnMusicUpdate()
	// -----------------------------------------------------------------
	// Name : OnMusicUpdate()
	// Desc :
	// -----------------------------------------------------------------
	public virtual 
	void OnMusicUpdate(float fVal) {
		// Only changes the static value. Update applies it to the music source.
		musicVolume = fVal;
	}	
	#endregion	
	#region Function: OnSoundUpdate()
	// -----------------------------------------------------------------
	// Name : OnSoundUpdate()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual 
	void OnSoundUpdate(float fVal) {
		// Affects only sources created by later PlaySound calls, not ones already playing.
		soundVolume = fVal;
	}
	#endregion
	#region Function: OnDestroy()
	// -----------------------------------------------------------------
	// Name : OnDestroy()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual
	void OnDestroy () {
		Manager = null;
	}
	#endregion
	#region Function: OnDisable()
	// -----------------------------------------------------------------
	// Name : OnDisable()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual
	void OnDisable () {
		
		// Saves the current settings so the next Start reads them instead of the defaults.
		SecurePrefs.SetFloat("MusicVolume", musicVolume);
		SecurePrefs.SetFloat("SoundVolume", soundVolume);
		
		ArrayPrefs.SetBool("MusicEnabled", musicEnabled);
		ArrayPrefs.SetBool("SoundEnabled", soundEnabled);
	}
	#endregion
#endregion
	
	#region Function: Main()
	// -----------------------------------------------------------------
    // Name : Main()
	// Desc : 
	// -----------------------------------------------------------------
	public virtual
	void Main () {
		// Sets the shared Manager to the first loaded Audio found. PlaySound throws until this has
		// run.
		Manager = (Audio)FindObjectOfType(typeof(Audio));
		if(Manager == null)
			Debug.Log("Could not locate the Audio Manager.");
		
	}
	#endregion 
}
