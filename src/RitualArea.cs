/*
 * Ritual area that holds the bonfire. BonfireOn toggles the sparks, sets the target that the light
 * fades toward while the flame sprite's alpha follows it, asks Game to refresh dancing, and hides
 * the burned body when the fire goes out. On a work tick with workforce of 3 or more inside, the
 * fire lit and no sacrifice yet today, it kills a human, shows the burned body, resets waterLevel
 * to 0 and plays a chant.
 */
using UnityEngine;

public class RitualArea : Area {

	public GameObject goBonfire;
	SpriteRenderer srBonfire;
	public Light bonfireLight;
	public GameObject goSparks;
	public GameObject goBurnedBody;

	bool bonfireOn, burnedBodyOn;

	public bool BonfireOn {
		get { return bonfireOn; }
		set {
			if (bonfireOn == value)
				return;

			bonfireOn = value;
			goSparks.SetActive(value);

			targetBonfireIntensity = value ? 1 : 0;

			Game.instance.OnBonfireChange();

			// The body lasts only until the fire goes out, which happens at dawn or when rain
			// starts.
			if (!value)
				BurnedBodyOn = false;
		}
	}

	public bool BurnedBodyOn {
		get { return burnedBodyOn; }
		set {
			if (burnedBodyOn == value)
				return;

			burnedBodyOn = value;
			goBurnedBody.SetActive(burnedBodyOn);
		}
	}

	protected override void Start () {
		base.Start();

		srBonfire = goBonfire.GetComponent<SpriteRenderer>();

		// Starts dark and invisible, which matches bonfireOn starting false.
		goSparks.SetActive(false);
		bonfireLight.intensity = 0;
		goBurnedBody.SetActive(false);

		var colour = Color.white;
		colour.a = 0;
		srBonfire.color = colour;
	}

	float targetBonfireIntensity;

	void Update () {

		if (bonfireLight.intensity != targetBonfireIntensity) {

			bonfireLight.intensity += 0.5f * Time.deltaTime * (targetBonfireIntensity > bonfireLight.intensity ? 1 : -1);
			bonfireLight.intensity = Mathf.Clamp01(bonfireLight.intensity);

			var colour = srBonfire.color;
			colour.a = bonfireLight.intensity;
			srBonfire.color = colour;
		}
	}

	int lastSacrificeDay;

	public void WorkTick () {
		
		// lastSacrificeDay allows at most one kill per day number.
		if (totalWorkForce >= 3 && BonfireOn && lastSacrificeDay < Game.instance.dayNum) {

			lastSacrificeDay = Game.instance.dayNum;

			// choose a human outside this ritual
			Human human = Game.instance.allHumans[0];

			// Falls back to the first human when every human is inside the ritual.
			foreach (var h in Game.instance.allHumans) {
				if (h.currArea != this) {
					human = h;
					break;
				}
			}

			BurnedBodyOn = true;
			Game.instance.Kill(human);
			// After this reset the next weather turn puts the level at plus or minus 1, which
			// hides any overlay.
			Game.instance.waterLevel = 0;

			Game.PlaySfx("chant2");
		}
	}
}
