/*
 * Controls for one side. Each frame the selected human moves on this player's numbered Horizontal
 * and Vertical axes, and holding keyA, keyB or keyC selects the first, second or third human.
 * Selection goes through SelectHumanIdx, which hides the old arrow before showing the new one.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour {

	public List<Human> humans;
	public int playerNum;

	int selectedHumanIdx;
	Human selectedHuman { get { return humans[selectedHumanIdx]; } }

	public Color selectedColor;

	public KeyCode
		keyA, keyB, keyC;

	public void SelectNext () {
		// Wraps around; for example, index 2 of 3 goes to 0.
		SelectHumanIdx((selectedHumanIdx + 1) % humans.Count);
	}

	/// <summary>
	/// Keeps the index on the selected villager once another is gone from the list.
	/// </summary>
	public void Remove (Human human) {
		var selected = selectedHuman;
		humans.Remove(human);
		// Example: with index 2 selected, removing human 0 gives index 1.
		selectedHumanIdx = humans.IndexOf(selected);
	}

	void Start () {

		selectedHuman.Selected = true;

		foreach (var h in humans)
			h.selectedArrow.GetComponent<SpriteRenderer>().color = selectedColor;
	}

	void SelectHumanIdx (int idx) {

		selectedHuman.Selected = false;
		selectedHumanIdx = idx;
		selectedHuman.Selected = true;
	}

	void Update () {

		var dx = Input.GetAxis("Horizontal" + playerNum);
		var dy = Input.GetAxis("Vertical" + playerNum);
		selectedHuman.Move(new Vector2(dx, dy));

		var keys = new bool[] { Input.GetKey(keyA), Input.GetKey(keyB), Input.GetKey(keyC) };

		// Only as many keys as there are humans are checked, and the lowest held key wins.
		for (int i = 0; i < humans.Count; i++)
			if (keys[i]) {
				SelectHumanIdx(i);
				break;
			}
	}
}
