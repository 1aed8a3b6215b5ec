using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the scene's named clips, kept across scenes: "loop_" clips loop on the music source,
/// the others play once on a sound effect channel.
/// </summary>
public class SoundManager : MonoBehaviour {
	private const string LOOP_PREFIX = "loop_";
	private const int NB_SFX_CHANNELS = 3;
	/// <summary>
	/// The music's normal volume, the one the game restores after a pause.
	/// </summary>
	private const float MUSIC_VOLUME = 0.5f;

	public List<AudioClip> clips = new List<AudioClip>();
	[HideInInspector] public List<AudioSource> audioSourcesLoop;

	private List<AudioSource> _sources_sfx;

	private static SoundManager _instance;
	public static SoundManager Instance { get { return _instance; } }

	public void Awake() {
		if (_instance != null && _instance != this) {
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);

		audioSourcesLoop = new List<AudioSource> { gameObject.AddComponent<AudioSource>() };
		_sources_sfx = new List<AudioSource>();
		for (int i = 0; i < NB_SFX_CHANNELS; ++i) {
			_sources_sfx.Add(gameObject.AddComponent<AudioSource>());
		}
	}

	public void PlaySound(string p_name) {
		PlaySound(p_name, 1f, 0);
	}

	public void PlaySound(string p_name, float p_volume, int p_channel) {
		bool loop = p_name.StartsWith(LOOP_PREFIX);
		if (!(loop ? Memory.Instance.MusicEnabled : Memory.Instance.SfxEnabled)) return;

		AudioSource source = loop ? audioSourcesLoop[0] : _sources_sfx[p_channel];
		source.clip = clips.Find(c => c.name == p_name);
		source.loop = loop;
		source.volume = loop ? p_volume * MUSIC_VOLUME : p_volume;
		source.pitch = 1f;
		source.Play();
	}

	public void StopSound(string p_name) {
		foreach (AudioSource source in AllSources()) {
			if (source.clip != null && source.clip.name == p_name) source.Stop();
		}
	}

	public void setSoundPitch(string p_name, float p_pitch) {
		foreach (AudioSource source in AllSources()) {
			if (source.clip != null && source.clip.name == p_name) source.pitch = p_pitch;
		}
	}

	/// <summary>
	/// Lowers the volume by p_speed per real second, then stops the source; it gives up if the
	/// source is played again meanwhile (its volume set anew).
	/// </summary>
	public IEnumerator fadeOutSound(AudioSource p_source, float p_speed) {
		float volume = p_source.volume;
		while (volume > 0f && p_source.volume == volume) {
			volume = Mathf.Max(0f, volume - p_speed * Time.unscaledDeltaTime);
			p_source.volume = volume;
			yield return null;
		}
		if (volume == 0f) p_source.Stop();
	}

	private List<AudioSource> AllSources() {
		List<AudioSource> sources = new List<AudioSource>(audioSourcesLoop);
		sources.AddRange(_sources_sfx);
		return sources;
	}
}
