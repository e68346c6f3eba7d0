/*
 * Plays one-shot coin, star and combo clips at this object's position, choosing the clip by a
 * 1-based count that is clamped to the last clip in the array.
 */
using UnityEngine;

public class SoundControl : MonoBehaviour {
	public AudioClip[] coinSounds;
	public AudioClip[] starSounds;
	public AudioClip[] comboSounds;
	public AudioClip soundOnStatic;
	public AudioClip soundOnOpenClose;
	public AudioClip soundOnDestroy;
	public AudioClip[] selectionAudioScale;

	public AudioClip freezeSound;
	public AudioClip unFreezeSound;
	public AudioClip reverseSound;
	public AudioClip slowDownSound;
	public AudioClip speedUpSound;
	public AudioClip chainSound;
	public AudioClip swapSound;

	public AudioClip buttonSound;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// maxValue 2 plays comboSounds[1]; with three clips, maxValue 5 plays comboSounds[2]; zero or
	/// a negative value plays nothing. For positive values the array needs at least one clip.
	/// </summary>
	public void playComboSound(int maxValue){
		if (maxValue > 0) {
			if (comboSounds.Length >= maxValue) {
				// PlayClipAtPoint makes a temporary AudioSource at full volume that is removed
				// when the clip ends.
				AudioSource.PlayClipAtPoint (comboSounds [maxValue - 1], transform.position, 1.0f);
			} else {
				AudioSource.PlayClipAtPoint (comboSounds [comboSounds.Length - 1], transform.position, 1.0f);
			}
		}
	}

	public void playCoinSound(int maxValue){
		if (maxValue > 0) {
			if (coinSounds.Length >= maxValue) {
				AudioSource.PlayClipAtPoint (coinSounds [maxValue - 1], transform.position, 1.0f);
			} else {
				AudioSource.PlayClipAtPoint (coinSounds [coinSounds.Length - 1], transform.position, 1.0f);
			}
		}
	}

	public void playStarSound(int maxValue){
		if (maxValue > 0) {
			if (starSounds.Length >= maxValue) {
				AudioSource.PlayClipAtPoint (starSounds [maxValue - 1], transform.position, 1.0f);
			} else {
				AudioSource.PlayClipAtPoint (starSounds [starSounds.Length - 1], transform.position, 1.0f);
			}
		}
	}
}
