/*
 * Restores the saved SFX and Music mixer levels on Awake, using 0 when none is stored. Each setter
 * changes one mixer level and saves it so that the next Awake restores it.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SoundVolumeController : MonoBehaviour {

	public AudioMixer masterMixer;


	public void Awake()
	{
		masterMixer.SetFloat ("SFX", JuicePrefs.GetFloat ("SFXVolume", 0f));
		masterMixer.SetFloat ("Music", JuicePrefs.GetFloat ("MusicVolume", 0f));
	}
	
	public void setSfxLvl(float value){
		masterMixer.SetFloat ("SFX", value);
		JuicePrefs.SetFloat ("SFXVolume", value);
	}

	public void setMusicLvl(float value){
		Debug.Log (value);
		masterMixer.SetFloat ("Music", value);
		JuicePrefs.SetFloat ("MusicVolume", value);
	}

}
