/*
 * Plays looping music and one-shot effects from clips under Resources RENNETRA/Sound, gated by the
 * user's music and sound switches. LoadMusic and LoadSound add the AudioSources; until each one is
 * called, the matching play call does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the background music and the sound effects, loaded by name from Resources/RENNETRA/Sound,
/// as far as the player has them switched on.
/// </summary>
public class RENNETRAAudioManager : SingletonMono<RENNETRAAudioManager>
{
	private const string SOUND_PATH = "RENNETRA/Sound/";

	private AudioSource musicSource;
	private AudioSource soundSource;
	private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

	public void LoadMusic()
	{
		musicSource = gameObject.AddComponent<AudioSource>();
		musicSource.loop = true;
	}

	public void LoadSound()
	{
		soundSource = gameObject.AddComponent<AudioSource>();
	}

	public void PlayMusic(string name)
	{
		if (musicSource == null || !RENNETRAUserData.instance.IsMusicEnable)
		{
			return;
		}
		musicSource.clip = GetClip(name);
		musicSource.Play();
	}

	public void StopMusic()
	{
		if (musicSource != null)
		{
			musicSource.Stop();
		}
	}

	public void PlaySound(string name)
	{
		if (soundSource == null || !RENNETRAUserData.instance.IsSoundEnable)
		{
			return;
		}
		soundSource.PlayOneShot(GetClip(name));
	}

	private AudioClip GetClip(string name)
	{
		AudioClip clip;
		// Each name is loaded once and cached, a null result too, so a missing clip is not
		// searched for again.
		if (!clips.TryGetValue(name, out clip))
		{
			clip = Resources.Load<AudioClip>(SOUND_PATH + name);
			clips[name] = clip;
		}
		return clip;
	}
}
