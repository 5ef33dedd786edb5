/*
 * Awake keeps the first AudioManager as SharedInstance and removes any later copy, so every Play
 * method in the game goes to that one object's AudioSource.
 */
using UnityEngine;

/// <summary>
/// Scene-persistent sound singleton, kept across scene loads like UIManager. Effects play once
/// on the object's AudioSource; the game music loops on it.
/// </summary>
public class AudioManager : MonoBehaviour {

	[SerializeField]
	private AudioClip buttonClickedClip;

	[SerializeField]
	private AudioClip crashClip;

	[SerializeField]
	private AudioClip gameOverClip;

	[SerializeField]
	private AudioClip gameCompleteClip;

	[SerializeField]
	private AudioClip gamePlayBGClip;

	private AudioSource audioSource;

	private static AudioManager _instance;

	public static AudioManager SharedInstance
	{
		get
		{
			return _instance;
		}
	}

	void Awake ()
	{
		if (_instance == null)
		{
			_instance = this;
			// Only the kept instance looks up its AudioSource, so each Play method relies on an
			// AudioSource on this same object.
			audioSource = GetComponent<AudioSource>();
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			// A later copy goes with its whole object at once, so SharedInstance stays the first.
			DestroyImmediate(this.gameObject);
		}
	}

	public void PlayButtonClickedSound ()
	{
		audioSource.PlayOneShot(buttonClickedClip);
	}

	public void PlayCrashSound ()
	{
		audioSource.PlayOneShot(crashClip);
	}

	public void PlayGameOverSound ()
	{
		audioSource.PlayOneShot(gameOverClip);
	}

	public void PlayGameCompleteSound ()
	{
		audioSource.PlayOneShot(gameCompleteClip);
	}

	public void PlayGamePlayBGSound ()
	{
		// PlayOneShot effects leave this clip and loop setting untouched.
		audioSource.clip = gamePlayBGClip;
		audioSource.loop = true;
		audioSource.Play();
	}
}
