/*
 * Wandering goat. Unless hungry, it either walks back toward the shared goatCenter, or every 0.5
 * to 2.5 seconds (half that for babies) it chooses between standing still and a random unit
 * direction. Leaving the goats area sets returningToCenter, and reaching goat-center clears it.
 */
using UnityEngine;

public class Goat : Movable {

	Vector2 direction;
	float nextActionTime;

	public bool returningToCenter, hungry, baby;

	public static Vector2 goatCenter;

	protected override void Start () {
		base.Start();

		var col = Color.white * (0.75f + Random.value * 0.25f);
		col.a = 1;
		sr.color = col;
	}

	void Update () {

		if (!hungry) {
			if (returningToCenter) {

				var goatCenterDir = goatCenter - rb.position;
				// The offset is not normalized, so the goat moves faster the farther it is from
				// the center.
				Move(goatCenterDir);
			}
			else {

				nextActionTime -= Time.deltaTime;

				if (nextActionTime <= 0) {

					nextActionTime = 0.5f + Random.value * 2;

					if (baby)
						nextActionTime *= 0.5f;

					if (Random.value < 0.5f)
						direction = Vector2.zero;
					else
						direction = new Vector2(Random.value - 0.5f, Random.value - 0.5f).normalized;
				}

				Move(direction);
			}
		}

		// Babies move 1.5 times faster, because otherSpeed scales every Move call.
		otherSpeed = baby ? 1.5f : 1;

		anim.SetBool("Baby", baby);
		anim.SetBool("Hungry", hungry);
	}

	public override void OnEnterArea (Area area) {
		if (area.name == "goat-center") {

			returningToCenter = false;
		}
	}

	public override void OnExitArea (Area area) {
		if (area.name == "goats") {

			returningToCenter = true;
		}
	}

}
