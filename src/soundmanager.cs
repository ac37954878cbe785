using UnityEngine;

/// <summary>
/// On the object tagged "soundcontol". Holds the game's clips; OnSoundPlay(n) plays clip n through
/// this object's AudioSource (1 hit, 3 level complete).
/// </summary>
public class soundmanager : MonoBehaviour {
	public AudioClip[] clips;

	public void OnSoundPlay(int n)
	{
		AudioSource source = GetComponent<AudioSource>();
		source.clip = clips[n];
		source.Play();
	}
}
