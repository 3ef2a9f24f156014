using UnityEngine;
using System.Collections;

/// <summary>
/// Audio player.
/// </summary>
public class AudioPlayer : MonoBehaviour {
	#region FIELD
	/// <summary>
	/// Playback position saved by IEPause and restored by IEResume.
	/// </summary>
	private float audioTime = 0;
	#endregion

	#region COMPONENT
	public AudioSource MyAudioSource;
	public AudioPlayerType audioPlayerType;
	#endregion

	#region ENUM
	private enum FadeType {
		IN,
		OUT
	};

	public enum AudioPlayerType {
		Music,
		Sound
	}
	#endregion

	/// <summary>
	/// Play this instance.
	/// </summary>
	public void Play() {
		// Music and sound each honour their own on/off flag and volume. When the flag is off the
		// clip never starts and IEPlay never destroys this object.
		if(MyAudioSource.clip == null) {return;}

		switch(audioPlayerType) {
			case AudioPlayerType.Music:
			if(!(bool) Settings.Local.IsMusicOn.Value) {
				return;
			}
			GetComponent<AudioSource> ().volume = (float) Settings.Local.MusicVolume.Value;
			break;

			case AudioPlayerType.Sound:
			if(!(bool) Settings.Local.IsSoundOn.Value) {
				return;
			}
			GetComponent<AudioSource> ().volume = (float) Settings.Local.SoundVolume.Value;
			break;
		}

		GetComponent<AudioSource>().Play();
		StartCoroutine(IEPlay());
	}

	/// <summary>
	/// I the play.
	/// </summary>
	/// <returns>The play.</returns>
	IEnumerator IEPlay() {
		// Polls every frame until the source stops. A looping source keeps the object alive.
		while(GetComponent<AudioSource>().isPlaying) {
			yield return null;
		}

		if(!GetComponent<AudioSource>().loop) {
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// I the pause.
	/// </summary>
	/// <returns>The pause.</returns>
	/// <param name="_isFade">If set to <c>true</c> is fade.</param>
	public IEnumerator IEPause(bool _isFade) {
		if(GetComponent<AudioSource>().clip == null) {yield break;}

		// The position is read after the fade, so it includes the roughly one-second fade-out.
		if(_isFade) yield return StartCoroutine(IEFade(FadeType.OUT));
		audioTime = GetComponent<AudioSource>().time;
		GetComponent<AudioSource>().Stop();
	}

	/// <summary>
	/// I the resume.
	/// </summary>
	/// <returns>The resume.</returns>
	/// <param name="_isFade">If set to <c>true</c> is fade.</param>
	public IEnumerator IEResume(bool _isFade) {
		if(GetComponent<AudioSource>().clip == null) {yield break;}

		// Restores the position before Play, which resumes from the current time.
		GetComponent<AudioSource>().time = audioTime;
		Play();
		if(_isFade) yield return StartCoroutine(IEFade(FadeType.IN));
	}

	/// <summary>
	/// Plaies the backward.
	/// </summary>
	public void PlayBackward() {
		// Negative pitch plays in reverse, so playback starts at the clip's last sample (a seek to
		// its length is out of range). This path skips the on/off and volume checks in Play.
		GetComponent<AudioSource>().pitch	= -1f;
		GetComponent<AudioSource>().timeSamples	= GetComponent<AudioSource>().clip.samples - 1;
		GetComponent<AudioSource>().Play();
		StartCoroutine(IEPlay());
	}

	/// <summary>
	/// I the fade.
	/// </summary>
	/// <returns>The fade.</returns>
	/// <param name="_type">Type.</param>
	IEnumerator IEFade(FadeType _type) {
		// The fade lasts about one second: i grows by Time.deltaTime each frame, about 60 steps at
		// 60 fps. Lerp clamps once i passes 1.
		float timer		= 1f;
		// Fading in targets the current volume, so the volume Play set is restored.
		float start		= _type == FadeType.IN ? 0f : GetComponent<AudioSource>().volume;
		float end		= _type == FadeType.IN ? GetComponent<AudioSource>().volume : 0f;
		float i			= 0.0f;
		float step		= 1.0f / timer;

		while (i <= 1)
		{
			i += step * Time.deltaTime;
			GetComponent<AudioSource>().volume = Mathf.Lerp(start, end, i);
			yield return null;
		}
	}
}
