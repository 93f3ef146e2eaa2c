/*
 * Title screen driven by click or Space. Each press dismisses the credits if they are showing,
 * otherwise reveals the help, otherwise loads Game. The static showCredits is set on that load, so
 * credits appear only when returning to this screen later.
 */
using UnityEngine;

public class Intro : MonoBehaviour {

	public static bool showCredits;

	public SpriteRenderer help, credits;

	void Start () {

		help.enabled = false;
		credits.enabled = showCredits;
	}

	void Update () {

		if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space)) {

			if (credits.enabled)
				credits.enabled = false;
			else if (help.enabled) {

				showCredits = true;
				UnityEngine.Application.LoadLevel("Game");
			}
			else
				help.enabled = true;
		}

		if (Input.GetKeyDown(KeyCode.Escape))
			UnityEngine.Application.Quit();
	}
}
