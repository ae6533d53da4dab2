using UnityEngine;

/// <summary>
/// Plays each shot on the next of its AudioSources in turn, so quick shots overlap.
/// </summary>
public class PlayAudioShootDuplicate : MonoBehaviour {
	public AudioSource[] sources;

	int next;

	public void PlayShoot(){
		sources [next].Play ();
		next = (next + 1) % sources.Length;
	}
}
