/*
 * Polls keys each frame into static flags: Space forces daylight, and left Control forces dry
 * weather, or rain when left Shift is also held. Game only honours the flags once Y has been
 * pressed five times, which sets cheatMode.
 */
using UnityEngine;

public class Cheater : MonoBehaviour {

	public static bool forceDay, forceRain, forceDry;

	int timesYPressed;
	public static bool cheatMode;

	void Update () {

		forceDay = Input.GetKey(KeyCode.Space);

		forceRain = forceDry = false;

		if (Input.GetKey(KeyCode.LeftControl)) {

			if (Input.GetKey(KeyCode.LeftShift))
				forceRain = true;
			else
				forceDry = true;
		}

		if (Input.GetKeyDown(KeyCode.Y)) {

			timesYPressed++;

			if (timesYPressed > 4)
				cheatMode = true;
		}
	}

}
