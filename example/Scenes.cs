using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes Intro and Game, built in code from the scripts with the field values that they read.
/// The layout is the README's.
/// </summary>
public static class Scenes {

	public static void Register () {
		Engine.scenes["Intro"] = Intro;
		Engine.scenes["Game"] = Game;
	}

	static void Intro () {
		var intro = Add<Intro>("intro");
		intro.help = Sprite("help");
		intro.credits = Sprite("credits");
	}

	static void Game () {
		var game = Add<Game>("game");
		var sfx = game.gameObject.AddComponent<SFX>();
		game.gameObject.AddComponent<AudioSource>();
		game.gameObject.AddComponent<Cheater>();
		foreach (var field in typeof(SFX).GetFields())
			if (field.FieldType == typeof(AudioClip))
				field.SetValue(sfx, new AudioClip { name = field.Name });

		game.iconSprites = new List<Sprite>();
		foreach (var name in new[] { "food", "food-large", "water", "water-large" })
			game.iconSprites.Add(new Sprite { name = name });
		game.foodBar = Add<Image>("food-bar", -8, 8);
		game.waterBar = Add<Image>("water-bar", 8, 8);
		game.night = Add<Image>("night");
		game.night.color = new Color(0, 0, 0, 0);
		game.srDrought = Sprite("drought");
		game.srDrought.enabled = false;
		game.srFlood = Sprite("flood");
		game.srFlood.enabled = false;
		var rain = Make("rain");
		rain.SetActive(false);
		game.psRain = rain.AddComponent<ParticleSystem>();
		game.sunlight = Add<Light>("sunlight");

		Area<Area>("wheat", "food", 1.5f, -6, 3, 4, 3);
		Area<Area>("goats", "food", 3, 6, 3, 6, 4);
		Area<Area>("goat-center", "IGNORE", 0, 6, 3, 1, 1);
		var well = Area<WellArea>("well", "water", 2, 0, 5, 2, 2);
		well.anim = well.gameObject.AddComponent<Animator>();
		var ritual = Area<RitualArea>("ritual", null, 0, 0, -4, 8, 3);
		ritual.goBonfire = Sprite("bonfire", 0, -4).gameObject;
		ritual.bonfireLight = Add<Light>("bonfire-light", 0, -4);
		ritual.goSparks = Add<ParticleSystem>("sparks", 0, -4).gameObject;
		ritual.goBurnedBody = Sprite("burned-body", 0, -4).gameObject;

		for (int i = 0; i < 4; i++) {
			var goat = Movable<Goat>("goat" + i, 4.5f + i, 2.5f + i % 2);
			goat.speed = 1;
			goat.baby = i == 3;
		}

		game.player1 = Player(1, new Color(1, 0, 0, 1), -3, KeyCode.Z, KeyCode.X, KeyCode.C);
		game.player2 = Player(2, new Color(0, 0, 1, 1), 1, KeyCode.B, KeyCode.N, KeyCode.M);
	}

	static Player Player (int num, Color colour, float x, KeyCode keyA, KeyCode keyB, KeyCode keyC) {
		var player = Add<Player>("player" + num);
		player.playerNum = num;
		player.selectedColor = colour;
		(player.keyA, player.keyB, player.keyC) = (keyA, keyB, keyC);
		player.humans = new List<Human>();
		for (int i = 0; i < 3; i++) {
			var human = Movable<Human>($"villager{num}-{i}", x + i, 0);
			var icon = Add<Animator>($"icon{num}-{i}", 0, 0.8f, human.transform);
			icon.gameObject.AddComponent<SpriteRenderer>();
			human.gameObject.AddComponent<Icon>().anim = icon;
			human.selectedArrow = Sprite($"arrow{num}-{i}", 0, 1.2f, human.transform).transform;
			player.humans.Add(human);
		}
		return player;
	}

	static T Movable<T> (string name, float x, float y) where T : Movable, new() {
		var go = Make(name, x, y);
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<Collider2D>().size = new Vector2(0.5f, 0.5f);
		go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = typeof(T).Name };
		go.AddComponent<Animator>();
		return go.AddComponent<T>();
	}

	static T Area<T> (string name, string resource, float harvestRate, float x, float y, float width, float height) where T : Area, new() {
		var collider = Add<Collider2D>(name, x, y);
		collider.isTrigger = true;
		collider.size = new Vector2(width, height);
		var area = collider.gameObject.AddComponent<T>();
		(area.name, area.resource, area.harvestRate) = (name, resource, harvestRate);
		return area;
	}

	static SpriteRenderer Sprite (string name, float x = 0, float y = 0, Transform parent = null) {
		var sr = Add<SpriteRenderer>(name, x, y, parent);
		sr.sprite = new Sprite { name = name };
		return sr;
	}

	static T Add<T> (string name, float x = 0, float y = 0, Transform parent = null) where T : Component, new() =>
		Make(name, x, y, parent).AddComponent<T>();

	static GameObject Make (string name, float x = 0, float y = 0, Transform parent = null) {
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y);
		return go;
	}
}
