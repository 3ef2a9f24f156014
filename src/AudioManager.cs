using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Audio manager.
/// </summary>
public class AudioManager : MonoBehaviour {
	#region COMPONENT
	/// <summary>
	/// The prefab must carry AudioPlayer and AudioSource components. PlaySound instantiates one per
	/// sound.
	/// </summary>
	public GameObject AudioPlayerPrefab;
	public AudioClip PopupClip;
	#endregion

	#region FIELD
	AudioPlayer _musicPlayer;
	private float _lastMusicAudoTime;
	private static AudioManager myInstance; 
	#endregion

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake() {
	}

	#region SOUND
	/// <summary>
	/// Toggles the sound.
	/// </summary>
	public void ToggleSound() {
		// Toggling sound also writes the global AudioListener volume, so turning sound off mutes
		// all audio, music included.
		Settings.Local.IsSoundOn.Value = !(bool) Settings.Local.IsSoundOn.Value;
		if((bool) Settings.Local.IsSoundOn.Value) {
			Settings.Local.SoundVolume.Value	= 1;
			AudioListener.volume				= 1;
		} else {
			Settings.Local.SoundVolume.Value	= 0;
			AudioListener.volume				= 0;
		}
	}

	/// <summary>
	/// Plaies the sound.
	/// </summary>
	/// <param name="_clip">Clip.</param>
	public void PlaySound(AudioClip _clip, bool _isBackward) {
		if(_clip == null) {
			return;
		}

		// Nothing is instantiated while sound is off.
		if(!(bool) Settings.Local.IsSoundOn.Value) {
			return;
		}

		// Each call spawns a child player under this manager. AudioPlayer destroys it once a
		// non-looping clip finishes.
		GameObject audioObj			= (GameObject) Instantiate(AudioPlayerPrefab);
		audioObj.name				= _clip.name;
		audioObj.transform.SetParent(transform, false);

		AudioPlayer myAudio			= audioObj.GetComponent<AudioPlayer>();
		myAudio.audioPlayerType		= AudioPlayer.AudioPlayerType.Sound;
		myAudio.GetComponent<AudioSource>().clip	= _clip;

		if(_isBackward) {
			myAudio.PlayBackward();
		} else {
			myAudio.Play();
		}
	}
	#endregion

	#region MUSIC
	/// <summary>
	/// Toggles the music.
	/// </summary>
	public void ToggleMusic() {
		// Only the saved flag and volume change here. A track that is already playing is not
		// stopped.
		Settings.Local.IsMusicOn.Value = !(bool) Settings.Local.IsMusicOn.Value;
		if((bool) Settings.Local.IsMusicOn.Value) {
			Settings.Local.MusicVolume.Value	= 1;
		} else {
			Settings.Local.MusicVolume.Value	= 0;
		}
	}

	/// <summary>
	/// Resumes the music.
	/// </summary>
	public void ResumeMusic() {
		// Resume and pause do nothing while _musicPlayer is null.
		if(_musicPlayer != null) {
			StartCoroutine(_musicPlayer.IEResume(true));
		}
	}

	/// <summary>
	/// Pauses the music.
	/// </summary>
	public void PauseMusic() {
		if(_musicPlayer != null) {
			StartCoroutine(_musicPlayer.IEPause(true));
		}
	}
	#endregion

	/// <summary>
	/// Gets the random clip.
	/// </summary>
	/// <returns>The random clip.</returns>
	/// <param name="_list">List.</param>
	public AudioClip GetRandomClip(List<AudioClip> _list) {
		// Returns null for a null or empty list. Random.Range with int bounds excludes Count, so
		// the index is always in range.
		if(Util.IsListNullOrEmpty(_list)) {
			return null;
		}

		int randomIndex = UnityEngine.Random.Range(0, _list.Count);
		return _list[randomIndex];
	}

	#region SINGLETON
	/// <summary>
	/// Ins this instance.
	/// </summary>
	/// <returns>The ins.</returns>
	public static AudioManager Ins {
		get {
			if(myInstance == null) {
				myInstance = FindObjectOfType(typeof(AudioManager)) as AudioManager;
			}

			return myInstance;
		}
	}
	#endregion
}
