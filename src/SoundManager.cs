using UnityEngine;

/// <summary>
/// SoundManager
/// Singleton
///
/// - PlayMenu / PlayLevel; Main calls one every frame: the other music stops, and this one starts
///   if it is not already playing. With music off no music plays.
/// - Shoot; the shot effect.
/// </summary>
public class SoundManager : MonoBehaviour
{
	static SoundManager instance;
	public static SoundManager Instance { get { return instance; } }

	public AudioSource Menu;
	public AudioSource Level;
	public AudioSource ShootFX;

	void Awake()
	{
		instance = this;
	}

	public void PlayMenu()
	{
		Play(Menu, Level);
	}

	public void PlayLevel()
	{
		Play(Level, Menu);
	}

	void Play(AudioSource music, AudioSource other)
	{
		other.Stop();
		if (!Preferences.Instance.musicEnabled)
			music.Stop();
		else if (!music.isPlaying)
			music.Play();
	}

	public void Shoot()
	{
		ShootFX.Play();
	}
}
