/*
 * Runs the central loop as a singleton. Every kWorkTick seconds each human and the ritual area do
 * their work, then food and water each drain by 1.5 and the HUD bars refresh. Every
 * kRainTurnDuration seconds a weather turn picks rain or dry at random, moves waterLevel one step
 * and fades the drought or flood overlay. A day is kDayDuration seconds of light followed by
 * kNightDuration of night, which toggles the bonfire and eases sunlight toward its target. Other
 * scripts reach it through the static instance, which Awake sets before any Start runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game : MonoBehaviour {

	SFX sfx;

	public static void PlaySfx(string name) {
		instance.sfx.play_sfx(name);
	}

	public const float kDayDuration = 40;
	public const float kNightDuration = 20;
	public const float kRainTurnDuration = 20;

	public const float kWorkTick = 2;

	public const float kMaxResource = 150;

	/// <summary>
	/// Absolute water level at which the disaster overlay reaches full opacity.
	/// </summary>
	public const int kFullDisasterWaterLevel = 7;
	/// <summary>
	/// The overlay appears at this absolute level, but its fade starts one step below, so level 3
	/// gives alpha 0.2.
	/// </summary>
	public const float kWaterLevelForVisualEffect = 3;

	/// <summary>
	/// waterLevel is clamped to plus or minus this value; a level at or below zero selects the
	/// drought overlay and a positive level selects flood.
	/// </summary>
	public const int kDisasterWaterLevelMax = 10;

	public const float kSunsetDuration = 0.5f;


	public Image foodBar;
	public Image waterBar;

	public float nextWorkTick;

	public List<Sprite> iconSprites;

	public List<Human> allHumans;

	public Image night;

	public SpriteRenderer srDrought, srFlood;

	SpriteRenderer srCurrentDisaster;

	public float dayStartedAt;
	public int dayNum;
	public bool daylight = true;

	public Player player1;
	public Player player2;

	/// <summary>
	/// Keeps growing through the night, so night runs from kDayDuration up to kDayDuration +
	/// kNightDuration, which is 60 seconds.
	/// </summary>
	public float TimeOfDay => Time.time - dayStartedAt;

	public ParticleSystem psRain;
	GameObject goRain;
	float nextRainTurnTime;

	public Light sunlight;
	float targetSunlightIntensity;

	public RitualArea ritualArea;

	public static Game instance;

	void Awake () {
		instance = this;
	}

	void Start () {
		sfx = this.GetComponent<SFX>();
		ritualArea = FindObjectOfType<RitualArea>();
		goRain = psRain.gameObject;
		nextRainTurnTime = Time.time + kRainTurnDuration;
		nextWorkTick = Time.time + kWorkTick;

		// Builds a separate list from both players' humans, so a removal has to touch each list,
		// as Kill does.
		allHumans = new List<Human>(player1.humans);
		allHumans.AddRange(player2.humans);

		// Starts day 1 in daylight; with dayNum at 1, NightEnd skips its music, and Update plays
		// it once instead.
		NightEnd();
		UpdateHUD();
	}

	void OnDestroy () {
		instance = null;
	}

	public int waterLevel;
	bool rain;

	bool musicStarted = false;

	/// <summary>
	/// Acts only on a change. Turning the rain object off and on restarts its particles; when rain
	/// stops at night, the bonfire is relit, because NightStart did not light it.
	/// </summary>
	public bool Rain {
		get { return rain; }
		set {
			if (rain == value)
				return;

			rain = value;

			if (rain) {
				goRain.SetActive(false);
				goRain.SetActive(true);
				ritualArea.BonfireOn = false;
			}
			else {
				psRain.Stop();
				if (!daylight)
					ritualArea.BonfireOn = true;
			}
		}
	}

	/// <summary>
	/// Both stocks start at kDayDuration, which is 40, out of the kMaxResource cap of 150.
	/// </summary>
	public Dictionary<string, float> resources =
		new Dictionary<string, float>() {
			{ "food", kDayDuration },
			{ "water", kDayDuration }
		};

	void UpdateHUD () {
		foodBar.fillAmount = Mathf.Clamp01(resources["food"] / kMaxResource);
		waterBar.fillAmount = Mathf.Clamp01(resources["water"] / kMaxResource);
	}

	void Update () {

		if (!musicStarted) {
			musicStarted = true;
			PlaySfx("music");
		}
			

		if (Input.GetKeyDown(KeyCode.Escape))
			UnityEngine.Application.LoadLevel("Intro");

		// Humans and the ritual add their yield first, then the fixed drain of 1.5 is applied and
		// clamped at 0.
		if (Time.time > nextWorkTick) {
			nextWorkTick = Time.time + kWorkTick;

			foreach (var human in allHumans)
				human.WorkTick();

			ritualArea.WorkTick();

			Harvest("water", -1.5f);
			Harvest("food", -1.5f);

			UpdateHUD();
		}

		if (Time.time > nextRainTurnTime) {
			nextRainTurnTime = Time.time + kRainTurnDuration;
			RainTurnEnd();
		}

		// NightEnd resets dayStartedAt, so TimeOfDay passing 60 starts the next day.
		if (daylight && TimeOfDay > kDayDuration)
			NightStart();
		else if (!daylight && TimeOfDay > kDayDuration + kNightDuration)
			NightEnd();

		if (Cheater.cheatMode && Cheater.forceDay)
			sunlight.intensity = 1;
		else if (sunlight.intensity != targetSunlightIntensity) {

			// Steps at 0.5 per second, so a full fade takes about two seconds; since the target is
			// only ever 0 or 1, the clamp lands exactly on it and the stepping stops.
			sunlight.intensity += 0.5f * Time.deltaTime * (targetSunlightIntensity > sunlight.intensity ? 1 : -1);
			sunlight.intensity = Mathf.Clamp01(sunlight.intensity);
		}

		UpdateQuickFixNight();
	}

	void UpdateQuickFixNight()
	{
		var col = night.color;

		// Full sunlight leaves the overlay clear, and full darkness raises its alpha to 0.66.
		col.a = (1f - sunlight.intensity) * 0.66f;

		night.color = col;
	}

	void RainTurnEnd () {

		// Cheat flags override the coin flip, and forceDry is checked first.
		Rain =
			Cheater.cheatMode && Cheater.forceDry ? false :
			Cheater.cheatMode && Cheater.forceRain ? true :
			Random.value > 0.5f;

		// Rain adds one and a dry turn subtracts one, kept within plus or minus 10.
		waterLevel = Mathf.Clamp(waterLevel + (Rain ? 1 : -1), -kDisasterWaterLevelMax, kDisasterWaterLevelMax);

		var wl = Mathf.Abs(waterLevel);
		var showDisaster = wl >= kWaterLevelForVisualEffect;

		// An overlay is picked or hidden only when visibility changes. The level moves one step
		// per turn, so its magnitude drops below 3, hiding the overlay, before its sign can flip.
		if ((srCurrentDisaster != null) != showDisaster) {

			if (showDisaster)
				srCurrentDisaster = waterLevel <= 0 ? srDrought : srFlood;

			srCurrentDisaster.enabled = showDisaster;

			if (!showDisaster)
				srCurrentDisaster = null;
		}

		if (showDisaster) {

			var colour = srCurrentDisaster.color;
			// Example: level -5 gives InverseLerp(2, 7, 5) = 0.6 as the drought overlay's alpha.
			var alpha = Mathf.InverseLerp(kWaterLevelForVisualEffect - 1, kFullDisasterWaterLevel, wl);
			colour.a = alpha;
			srCurrentDisaster.color = colour;
		}
	}

	void NightStart () {

		daylight = false;

		// in that case bonfire will be started by RainTurnEnd
		if (!Rain)
			ritualArea.BonfireOn = true;

		targetSunlightIntensity = 0;
	}

	void NightEnd () {

		daylight = true;
		dayNum++;
		dayStartedAt = Time.time;
		ritualArea.BonfireOn = false;

		targetSunlightIntensity = 1;

		if (dayNum > 1) {
			PlaySfx("music");
		}
	}

	/// <summary>
	/// Keeps the stock within 0 to kMaxResource; only the food and water keys are seeded in
	/// resources.
	/// </summary>
	public void Harvest (string resource, float amount) {

		resources[resource] += amount;
		resources[resource] = Mathf.Clamp(resources[resource], 0, kMaxResource);
	}

	/// <summary>
	/// RitualArea calls this on each bonfire toggle so that dancing animations refresh.
	/// </summary>
	public void OnBonfireChange () {

		foreach (var human in allHumans)
			human.UpdateDance();
	}

	public void Kill (Human human) {

		if (player1.humans.Contains(human)) {

			// Selection moves on before removal, and Player.Remove keeps the index on the selected
			// villager in the shrunk list.
			if (human.Selected)
				player1.SelectNext();

			player1.Remove(human);
		}

		if (player2.humans.Contains(human)) {

			if (human.Selected)
				player2.SelectNext();

			player2.Remove(human);
		}

		// Removes the human from the shared list too; Destroy takes effect at the end of the
		// frame.
		allHumans.Remove(human);

		Destroy(human.gameObject);
	}
}
