// A small working replacement for the sound manager library, not the library itself, written from
// the scripts' calls. There is no audio device: two AudioSources on an object that outlives level
// loads hold the music and the last effect played, with their mute and volume.
using UnityEngine;

public static class SoundManager {

	private static AudioSource music, effects;

	private static AudioSource source(bool isMusic) {
		if (music == null) {
			GameObject holder = new GameObject("SoundManager");
			Object.DontDestroyOnLoad(holder);
			music = holder.AddComponent<AudioSource>();
			effects = holder.AddComponent<AudioSource>();
		}
		return isMusic ? music : effects;
	}

	public static void MuteMusic(bool mute) { source(true).mute = mute; }
	public static void MuteSFX(bool mute) { source(false).mute = mute; }
	public static void SetVolumeMusic(float volume) { source(true).volume = volume; }
	public static void SetVolumeSFX(float volume) { source(false).volume = volume; }

	public static void Play(AudioClip clip, bool loop) {
		AudioSource s = source(true);
		s.clip = clip;
		s.loop = loop;
		s.Play();
	}

	// A muted effect is not played.
	public static void PlaySFX(AudioClip clip) {
		AudioSource s = source(false);
		if (!s.mute) {
			s.clip = clip;
			s.Play();
		}
	}

	public static void StopMusicImmediately() { source(true).Stop(); }
}
