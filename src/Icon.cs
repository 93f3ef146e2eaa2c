/*
 * Picks a sprite from Game's iconSprites by resource and size, then triggers the Show animation.
 */
using UnityEngine;

public class Icon : MonoBehaviour {

	public Animator anim;
	SpriteRenderer sr;

	void Start () {
		sr = anim.GetComponent<SpriteRenderer>();
	}

	public void Show (string resource, bool super = false) {

		// Any resource other than water uses index 0 or 1, and water uses 2 or 3; super adds one.
		int iconIdx = resource == "water" ? 2 : 0;
		iconIdx += super ? 1 : 0;
		sr.sprite = Game.instance.iconSprites[iconIdx];

		anim.SetTrigger("Show");
	}
}
