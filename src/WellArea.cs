/*
 * Well area whose animator shows Working while any workforce is inside.
 */
using UnityEngine;

public class WellArea : Area {

	public Animator anim;

	public override void OnWorkForceChanged () {
		anim.SetBool("Working", totalWorkForce > 0);
	}
}
