using UnityEngine;

/// <summary>
/// The world's background, moved to the next one after each big boss; the choice is saved and wraps round.
/// </summary>
public class BackgroundChanger : MonoBehaviour {
	public static BackgroundChanger instance;

	public Sprite[] backgrounds;
	public SpriteRenderer background;

	int current;

	void Awake () {
		instance = this;
		current = JuicePrefs.GetInt ("BG_current", 0) % backgrounds.Length;
		background.sprite = backgrounds [current];
	}

	public void ChangeNext(){
		current = (current + 1) % backgrounds.Length;
		JuicePrefs.SetInt ("BG_current", current);
		background.sprite = backgrounds [current];
	}

	public Sprite getPreview(){
		return backgrounds [current];
	}
}
