using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of the game, each through the example's scenes and input steps, then the rules that each
/// job rests on. The engine's stand-in is global, so tests run one at a time.
/// </summary>
public class JobTests {

	static JobTests () {
		Scenes.Register();
	}

	static string Load (string scene) {
		Application.LoadLevel(scene);
		return Run("0.07");
	}

	static string Run (string line) => Capture(() => Program.Step(line));

	static string Capture (Action action) {
		var console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		}
		finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>Runs the steps in cheat mode, which is set back after them.</summary>
	static void Cheating (Action steps) {
		Cheater.cheatMode = true;
		try {
			steps();
		}
		finally {
			Cheater.cheatMode = false;
		}
	}

	static T Get<T> (string name) => Engine.objects.Find(o => o.name == name).GetComponent<T>();

	static bool Alive (string name) => Engine.objects.Exists(o => o.name == name);

	// Job 1
	[Fact]
	public void IntroHidesCreditsThenShowsHelpThenLoadsTheGame () {
		Intro.showCredits = true;
		Load("Intro");
		SpriteRenderer help = Get<SpriteRenderer>("help"), credits = Get<SpriteRenderer>("credits");
		Assert.True(credits.enabled);
		Run("0.1 Mouse0");
		Assert.False(credits.enabled || help.enabled);
		Run("0.1");
		Run("0.1 Space");
		Assert.True(help.enabled);
		Run("0.1");
		Run("0.1 Mouse0");
		Assert.NotNull(Game.instance);

		Load("Intro");
		Run("0.1 Escape");
		Assert.True(Engine.quit);
		Engine.quit = false;
		Intro.showCredits = false;
	}

	// Job 10
	[Fact]
	public void EscapeInTheGameGoesBackToTheIntroWithTheCredits () {
		Load("Intro");
		Run("0.1 Space");
		Run("0.1");
		Run("0.1 Space");
		Run("0.1 Escape");
		Assert.Null(Game.instance);
		Assert.True(Get<SpriteRenderer>("credits").enabled);
		Intro.showCredits = false;
	}

	// Job 2
	[Fact]
	public void NightFallsAfterFortySecondsAndDawnCountsADay () {
		Assert.Contains("sound: music 0.4", Load("Game"));
		var game = Game.instance;
		Cheating(() => {
			Run("40.5 LeftControl");
			Assert.False(game.daylight);
			Assert.True(game.ritualArea.BonfireOn);
			Assert.InRange(game.sunlight.intensity, 0.7f, 0.8f);
			Run("2.5 LeftControl");
			Assert.Equal(0, game.sunlight.intensity);
			Assert.Equal(0.66f, game.night.color.a, 3);
			Assert.Contains("sound: music 0.4", Run("17.5 LeftControl"));
			Assert.Equal(2, game.dayNum);
			Assert.True(game.daylight);
			Assert.False(game.ritualArea.BonfireOn);
		});
	}

	// Job 3
	[Fact]
	public void EachTickCostsFoodAndWaterAndNeverGoesBelowZero () {
		Load("Game");
		var game = Game.instance;
		Run("2.1");
		Assert.Equal(38.5f, game.resources["food"]);
		Assert.Equal(38.5f / 150, game.waterBar.fillAmount, 4);
		game.resources["food"] = game.resources["water"] = 1;
		Run("2");
		Assert.Equal(0, game.resources["food"]);
		Assert.Equal(0, game.resources["water"]);
	}

	// Job 4
	[Fact]
	public void PlayersMoveAndSelectTheirVillagers () {
		Load("Game");
		var villager = Get<Human>("villager2-0");
		Run("0.5 Horizontal2=-1 Vertical2=-0.2");
		Assert.InRange(villager.transform.position.x, -2.1f, -1.7f);
		Assert.Equal(-1, villager.transform.localScale.x);
		Assert.True(Get<Animator>("villager2-0").bools["Walking"]);
		Assert.Equal(-Mathf.FloorToInt(villager.transform.position.y * 25), Get<SpriteRenderer>("villager2-0").sortingOrder);
		Run("0.1 N");
		Assert.False(Get<Animator>("villager2-0").bools["Walking"]);
		Assert.False(Engine.objects.Find(o => o.name == "arrow2-0").activeSelf);
		Assert.True(Engine.objects.Find(o => o.name == "arrow2-1").activeSelf);
		Assert.Equal(Game.instance.player2.selectedColor, Get<SpriteRenderer>("arrow2-1").color);
		Run("0.5 Horizontal2=1");
		Assert.Equal(1, Get<Human>("villager2-1").transform.localScale.x);
		Assert.InRange(Get<Human>("villager2-1").transform.position.x, 4.7f, 5.1f);
	}

	// Job 5
	[Fact]
	public void VillagersHarvestTheAreaTheyStandIn () {
		Load("Game");
		var game = Game.instance;
		var sounds = Run("0.5 Horizontal1=-1 Vertical1=1 Vertical2=1") + Run("0.3 Vertical2=1");
		Assert.Contains("sound: wheat 0.4", sounds);
		Assert.Contains("sound: well 0.7", sounds);
		Assert.True(Get<Animator>("well").bools["Working"]);
		Run("1.5");
		Assert.Equal(40, game.resources["food"]);
		Assert.Equal(40.5f, game.resources["water"]);
		Assert.Equal("food", Get<SpriteRenderer>("icon1-0").sprite.name);
		Assert.Equal("water", Get<SpriteRenderer>("icon2-0").sprite.name);
		Assert.Contains("Show", Get<Animator>("icon2-0").triggers);
		Run("0.5 Vertical2=-1");
		Assert.False(Get<Animator>("well").bools["Working"]);
	}

	[Fact]
	public void ALargeHarvestShowsTheLargeIconAndIgnoredAreasDoNotCount () {
		Load("Game");
		Run("0.1 M");
		Run("0.5 Vertical2=1");
		var villager = Get<Human>("villager2-2");
		Run("0.5 Horizontal2=1");
		Run("1.5");
		Assert.Equal("food-large", Get<SpriteRenderer>("icon2-2").sprite.name);
		Assert.Equal(0, Get<Area>("goat-center").totalWorkForce);
		Run("0.2 Horizontal2=1");
		Assert.Equal("goats", villager.currArea.name);
	}

	// Job 6
	[Fact]
	public void RainComesAtRandomTurnsAndPutsTheBonfireOut () {
		Load("Game");
		var game = Game.instance;
		Run("20.1");
		Assert.Equal(game.Rain ? 1 : -1, game.waterLevel);
		Assert.Equal(game.Rain, game.psRain.isPlaying);
		Run("20.5");
		game.Rain = false;
		Assert.True(game.ritualArea.BonfireOn);
		game.Rain = true;
		Assert.True(game.psRain.isPlaying);
		Assert.False(game.ritualArea.BonfireOn);
		game.Rain = false;
		Assert.False(game.psRain.isPlaying);
		Assert.True(game.ritualArea.BonfireOn);
	}

	[Fact]
	public void SettingRainAgainChangesNothing () {
		Load("Game");
		var game = Game.instance;
		Run("40.5");
		game.Rain = false;
		game.ritualArea.BonfireOn = false;
		game.Rain = false;
		Assert.False(game.ritualArea.BonfireOn);
	}

	[Fact]
	public void CheatedDryWinsOverRainAndThreeDryTurnsShowTheDrought () {
		Load("Game");
		var game = Game.instance;
		Cheating(() => {
			for (int frame = 0; frame < 61 * 30; frame++) {
				Cheater.forceDry = Cheater.forceRain = true;
				Engine.Frame(Program.kFrame);
			}
			Assert.Equal(-3, game.waterLevel);
			Assert.True(game.srDrought.enabled);
			Assert.Equal(0.2f, game.srDrought.color.a, 3);
		});
	}

	// Job 7
	[Fact]
	public void TheNightFireSacrificesAVillagerOutsideTheRitual () {
		Load("Game");
		var game = Game.instance;
		Cheating(() => {
			Run("0.7 Vertical1=-1 Vertical2=-1 LeftControl");
			Run("0.1 N LeftControl");
			Run("0.7 Vertical2=-1 LeftControl");
			Run("0.1 X LeftControl");
			Run("37 LeftControl");
			Assert.Equal(6, game.allHumans.Count);
			var sounds = Run("4 LeftControl");
			Assert.Contains("sound: chant2 0.7", sounds);
			Assert.False(Alive("villager1-1"));
			Assert.True(Alive("villager1-0"));
			var next = Get<Human>("villager1-2");
			Assert.True(next.Selected);
			Run("0.5 Horizontal1=1 LeftControl");
			Assert.True(next.transform.position.x > 1);
			Assert.Equal(0, game.waterLevel);
			Assert.True(game.ritualArea.goBurnedBody.activeSelf);
			Assert.True(Get<Animator>("villager1-0").bools["Dancing"]);
			Run("18 LeftControl");
			Assert.False(game.ritualArea.goBurnedBody.activeSelf);
		});
	}

	[Fact]
	public void ASacrificeNeedsThreeInsideComesOnceADayAndKeepsTheSelection () {
		Load("Game");
		var game = Game.instance;
		Cheating(() => {
			Run("0.1 X LeftControl");
			Run("0.7 Vertical1=-1 Vertical2=-1 LeftControl");
			Run("0.1 C LeftControl");
			Run("41 LeftControl");
			Assert.Equal(6, game.allHumans.Count);
			Run("0.7 Vertical1=-1 LeftControl");
			Run("2.1 LeftControl");
			Assert.False(Alive("villager1-0"));
			Run("4 LeftControl");
			Assert.Equal(5, game.allHumans.Count);
			var selected = game.player1.humans.Single(h => h.Selected);
			var x = selected.transform.position.x;
			Run("0.5 Horizontal1=1 LeftControl");
			Assert.Equal("villager1-2", selected.gameObject.name);
			Assert.True(selected.transform.position.x > x + 2);
		});
	}

	// Job 8
	[Fact]
	public void GoatsAreGreyWanderAndComeBackToTheirCenter () {
		Load("Game");
		var colour = Get<SpriteRenderer>("goat0").color;
		Assert.InRange(colour.r, 0.75f, 1);
		Assert.True(colour.r == colour.g && colour.g == colour.b && colour.a == 1);
		var goat = Get<Goat>("goat0");
		goat.transform.position = new Vector3(6, -1);
		Run("0.1");
		Assert.True(goat.returningToCenter);
		Run("2");
		Assert.False(goat.returningToCenter);
	}

	// Job 9
	[Fact]
	public void FivePressesOfYTurnCheatsOn () {
		Load("Game");
		var game = Game.instance;
		try {
			for (int press = 0; press < 4; press++) {
				Run("0.1 Y");
				Run("0.1");
			}
			Assert.False(Cheater.cheatMode);
			Run("0.1 Y");
			Assert.True(Cheater.cheatMode);
			Run("20 LeftControl LeftShift");
			Assert.True(game.Rain);
			Run("22 Space");
			Assert.False(game.daylight);
			Assert.Equal(1, game.sunlight.intensity);
		}
		finally {
			Cheater.cheatMode = false;
		}
	}

	// SFX
	[Fact]
	public void SoundsPlayAtTheirVolumesAndUnknownOnesNotAtAll () {
		Load("Game");
		Assert.Equal("", Capture(() => Game.PlaySfx("drums")));
		Assert.Equal("sound: wheat 0.4", Capture(() => Game.PlaySfx("wheat")).Trim());
		Assert.Equal("sound: music 0.4", Capture(() => Game.PlaySfx("music")).Trim());
		Assert.Equal("sound: scream1 0.7", Capture(() => Game.PlaySfx("scream1")).Trim());
	}
}
