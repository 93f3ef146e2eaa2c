/*
 * Maps sound names to clips assigned in the inspector and plays the match as a one-shot on the
 * attached AudioSource, so sounds overlap instead of cutting each other off. A name with no match
 * plays nothing. Wheat and music play at volume 0.4, and the rest at 0.7.
 */
using UnityEngine;

public class SFX : MonoBehaviour
{
	AudioSource audioSource;

	public AudioClip chant1;
	public AudioClip chant2;
	public AudioClip goats;
	public AudioClip rooster;
	public AudioClip farm;
	public AudioClip scream1;
	public AudioClip scream2;
	public AudioClip wheat;
	public AudioClip well;

	public AudioClip music;

	void Start ()
	{
		audioSource = GetComponent<AudioSource>();
	}

	public void play_sfx(string fx)
	{
		if (fx == "chant1")
			audioSource.PlayOneShot(chant1, 0.7f);

		if (fx == "chant2")
			audioSource.PlayOneShot(chant2, 0.7f);

		if (fx == "goats")
			audioSource.PlayOneShot(goats, 0.7f);

		if (fx == "rooster")
			audioSource.PlayOneShot(rooster, 0.7f);

		if (fx == "scream1")
			audioSource.PlayOneShot(scream1, 0.7f);

		if (fx == "scream2")
			audioSource.PlayOneShot(scream2, 0.7f);

		if (fx == "farm")
			audioSource.PlayOneShot(farm, 0.7f);

		if (fx == "well")
			audioSource.PlayOneShot(well, 0.7f);

		if (fx == "wheat")
			audioSource.PlayOneShot(wheat, 0.4f);

		// Music is a one-shot too, which Game plays again at the start of each new day.
		if (fx == "music")
			audioSource.PlayOneShot(music, 0.4f);
	}
}
