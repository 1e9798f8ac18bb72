/*
 * Keeps one audio object alive across scenes that plays the game's sound effects only while the
 * Sound setting is 1, and stops background music when the Music setting is 0; both settings come
 * from PlayerPrefs when it first wakes.
 */
using UnityEngine;
using DG.Tweening;
 

public class AudioManager : MonoBehaviour
{
	public AudioSource Button, WaterSplash, ObjectiveFailure, ObjectiveCompletion, Star, BackgroundMusic;
	private int i;
	[HideInInspector]
	public int IsMusic, IsSound;

	private bool ShurikenPlayed = false;
	static AudioManager instance;

	public static AudioManager Instance {
		get {
			return instance;
		}
	}

	void Awake ()
	{
		// The first AudioManager to wake becomes Instance and survives scene loads; a later copy,
		// woken when its scene loads again, is destroyed so the sounds don't play twice.
		if (instance != null) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (transform.gameObject);
		
		// On a first run both settings default to 1 and are saved, so later launches read them
		// back.
		if (PlayerPrefs.HasKey ("Music") == true && PlayerPrefs.HasKey ("Music") == true) {
			IsMusic = PlayerPrefs.GetInt ("Music");
			IsSound = PlayerPrefs.GetInt ("Sound");
		} else {
			IsMusic = 1;
			IsSound = 1;
			PlayerPrefs.SetInt ("Music", IsMusic);
			PlayerPrefs.SetInt ("Sound", IsSound);
		}

		PlayBackgroundMusic ();
	}

	public void PlayButton ()
	{
		// Each sound method checks IsSound at call time, so changing the field affects the next
		// play.
		if (IsSound == 1) {
			Button.Play ();
		}
	}

	public void PlayWaterSplash ()
	{
		if (IsSound == 1) {
			WaterSplash.Play ();
		}
	}

	public void PlayObjectiveCompletion ()
	{
		if (IsSound == 1) {
			ObjectiveCompletion.Play ();
		}
	}

	public void PlayObjectiveFailure ()
	{
		if (IsSound == 1) {
			ObjectiveFailure.Play ();
		}
	}

	public void PlayBackgroundMusic ()
	{
		// Only 0 stops the music; 1 or any other value leaves it as it is.
		if (IsMusic == 1) {
		} else if (IsMusic == 0) {
			BackgroundMusic.Stop ();
		}
	}

	public void PlayStar ()
	{
		if (IsSound == 1) {
			Star.Play ();
		}
	}
}
