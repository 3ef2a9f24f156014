using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AudioTests : Game {
	[Fact]
	public void PlaySoundPlaysTheClipOnceAndSoundOffPlaysNothing() {
		Load();
		var audio = AudioManager.Ins;
		var clip = new AudioClip("tap", 0.2f);
		audio.PlaySound(clip, false);
		var player = Host.Find("tap");
		Assert.True(player.GetComponent<AudioSource>().isPlaying);
		Host.Run(0.3f);
		Assert.Null(Host.Find("tap"));

		audio.ToggleSound();
		Assert.False((bool)Settings.Local.IsSoundOn.Value);
		Assert.Equal(0f, (float)Settings.Local.SoundVolume.Value);
		Assert.Equal(0f, AudioListener.volume);
		audio.PlaySound(clip, false);
		Assert.Null(Host.Find("tap"));
		audio.ToggleSound();
		Assert.Equal(1f, AudioListener.volume);

		audio.ToggleMusic();
		Assert.True((bool)Settings.Local.IsMusicOn.Value);
		Assert.Equal(1f, (float)Settings.Local.MusicVolume.Value);
		audio.ToggleMusic();
		Assert.Equal(0f, (float)Settings.Local.MusicVolume.Value);
	}

	[Fact]
	public void GetRandomClipPicksFromTheListOrNothing() {
		Load();
		var clips = new List<AudioClip> { new AudioClip("a", 1), new AudioClip("b", 1) };
		Assert.Contains(AudioManager.Ins.GetRandomClip(clips), clips);
		Assert.Null(AudioManager.Ins.GetRandomClip(new List<AudioClip>()));
		Assert.Null(AudioManager.Ins.GetRandomClip(null));
	}

	[Fact]
	public void MusicPlaysOnlyWhenOnPausesWithAFadeResumesAndPlaysBackward() {
		Load();
		var player = Object.Instantiate(AudioManager.Ins.AudioPlayerPrefab).GetComponent<AudioPlayer>();
		var source = player.MyAudioSource;
		source.clip = new AudioClip("song", 10);
		player.audioPlayerType = AudioPlayer.AudioPlayerType.Music;
		player.Play();
		Assert.False(source.isPlaying);
		AudioManager.Ins.ToggleMusic();
		player.Play();
		Host.Run(2);
		player.StartCoroutine(player.IEPause(true));
		Host.Run(1.5f);
		Assert.False(source.isPlaying);
		Assert.Equal(0f, source.volume);
		Assert.InRange(source.time, 2.9f, 3.1f);
		player.StartCoroutine(player.IEResume(false));
		Host.Run(1);
		Assert.True(source.isPlaying);
		Assert.InRange(source.time, 3.9f, 4.1f);

		player.audioPlayerType = AudioPlayer.AudioPlayerType.Sound;
		source.clip = new AudioClip("tap", 0.5f);
		player.PlayBackward();
		Assert.Equal(-1f, source.pitch);
		Host.Run(0.3f);
		Assert.InRange(source.time, 0.15f, 0.25f);
		Host.Run(0.3f);
		Assert.True(player == null);
	}
}
