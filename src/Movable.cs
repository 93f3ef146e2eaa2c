/*
 * Base for anything that walks. It caches its physics body, sprite and animator, and Move sets
 * velocity from a direction. Each LateUpdate sorts the sprite by height and syncs the Walking
 * animation flag. Areas call the empty enter and exit hooks for subclasses to override.
 */
using UnityEngine;

public class Movable : MonoBehaviour {
	#region Cached Components
	protected Rigidbody2D rb;
	protected SpriteRenderer sr;
	protected Animator anim;
	#endregion
	public Icon icon;
	public float speed = 6;
	protected float otherSpeed = 1;

	protected bool walking;


	protected virtual void Start () {

		rb = GetComponent<Rigidbody2D>();
		sr = GetComponent<SpriteRenderer>();
		anim = GetComponent<Animator>();
		icon = GetComponent<Icon>();
	}

	protected void LateUpdate () {
		// draw character below bushes?
		sr.sortingOrder = -Mathf.FloorToInt(transform.position.y * 25);

		// Walking anim?
		var isWalking = rb.velocity != Vector2.zero;

		// The animator parameter is written only when the walking state flips.
		if (isWalking != walking) {
			walking = isWalking;
			anim.SetBool("Walking", walking);
		}
	}

	public void Move (Vector2 move) {

		// Velocity scales with input magnitude, so a half-pressed axis walks at half speed.
		rb.velocity = speed * move * otherSpeed;

		// flip sprite
		if (Mathf.Abs(move.x) > .1f)
			transform.localScale = new Vector3(move.x > 0 ? 1 : -1, 1, 1);
	}

	public virtual void OnEnterArea (Area area) {}
	public virtual void OnExitArea (Area area) {}
}
