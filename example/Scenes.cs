using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The two scenes as the engine would load them, built in code: scene 0 the splash, scene 1 the
/// game. Art and sounds are blank placeholders named after the field they fill.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Host.Register(0, Splash);
		Host.Register(1, Game);
	}

	static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null)
	{
		var g = new GameObject(name);
		g.transform.parent = parent?.transform;
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	/// <summary>Adds the component and fills its empty art and sound fields with placeholders.</summary>
	static T Add<T>(GameObject g) where T : Component, new()
	{
		T c = g.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields())
			if (f.GetValue(c) == null && (typeof(Texture).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(AudioClip) || f.FieldType == typeof(Sprite)))
			{
				var placeholder = (UnityEngine.Object)Activator.CreateInstance(f.FieldType);
				placeholder.name = f.Name;
				f.SetValue(c, placeholder);
			}
		return c;
	}

	static void MainCamera()
	{
		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		Add<Camera>(camera).orthographicSize = 10;
	}

	static void Splash()
	{
		MainCamera();
		Add<splash>(Make("splash"));
	}

	/// <summary>A level object with a box collider and a body; set picks its kind.</summary>
	static GameObject Item(string name, float x, float y, float w, float h, bool trigger, Action<LevelObj> set, GameObject parent = null)
	{
		GameObject g = Make(name, x, y, parent);
		Collider2D box = Add<Collider2D>(g);
		box.size = new Vector2(w, h);
		box.isTrigger = trigger;
		Add<Rigidbody2D>(g);
		set(Add<LevelObj>(g));
		return g;
	}

	static GameObject Coin(float x, float y, GameObject parent) => Item("Coin", x, y, 1, 1, true, o => o.Coin = true, parent);
	static GameObject Obstacle(float x, float y, float h, GameObject parent) => Item("Obstacle", x, y, 2, h, true, o => o.Obstacle = true, parent);

	static GameObject Pickup(string name, Action<LevelObj> set) => Host.Prefab(Item(name, 0, 0, 1.5f, 1.5f, true, set));

	static GameObject Wave(string name, float posY)
	{
		GameObject wave = Host.Prefab(Make(name));
		Add<WaveSettings>(wave).PosY = posY;
		return wave;
	}

	static GameObject Effect(string name)
	{
		GameObject g = Host.Prefab(Make(name));
		Add<ParticleSystem>(g);
		return g;
	}

	static MissionsManager.GoalsVars Goal(Action<MissionsManager.GoalsVars> set)
	{
		var goal = new MissionsManager.GoalsVars();
		set(goal);
		return goal;
	}

	static MissionsManager.MissionsVars Mission(params MissionsManager.GoalsVars[] goals) => new MissionsManager.MissionsVars { Goal = goals };

	static GameObject Character(string name, GameObject[] effects, Action<PlayerMovement> set)
	{
		GameObject player = Make(name, 0, 3);
		player.tag = "Player";
		player.SetActive(false);
		Add<SpriteRenderer>(player);
		Add<Collider2D>(player).size = new Vector2(1.5f, 1.5f);
		Add<Rigidbody2D>(player);
		PlayerMovement movement = Add<PlayerMovement>(player);
		movement.enabled = false;
		movement.DeathObj = effects[0];
		movement.Shockwave = effects[1];
		movement.CoinFlare = effects[2];
		movement.PowerUPFlare = effects[3];
		movement.ReviveEffect = effects[4];
		movement.Bubble = Make("Bubble", 0, 0, player);
		movement.HeadStartFlame = Make("HeadStartFlame", 0, 0, player);
		set(movement);
		return player;
	}

	static void Game()
	{
		MainCamera();

		GameObject audio = Make("AudioManager");
		Add<AudioSource>(audio);
		Add<AudioManager>(audio);

		Add<MissionsManager>(Make("MissionsManager")).Missions = new[]
		{
			Mission(Goal(g => g.PlayGames = 2), Goal(g => g.OneDistance = 300), Goal(g => g.TotalDistance = 1000)),
			Mission(Goal(g => g.OneCoins = 5), Goal(g => g.TotalCoins = 20), Goal(g => g.UseHeadStart = 1)),
			Mission(Goal(g => g.OnePowerUPs = 1), Goal(g => g.TotalPowerUPs = 3), Goal(g => g.BlankScore = 500)),
			Mission(Goal(g => g.UseNitro = 1), Goal(g => g.UseShield = 1), Goal(g => g.UseDouble = 1)),
			Mission(Goal(g => g.UseMagnet = 1), Goal(g => g.BeatScore = 1), Goal(g => g.PlayGames = 5)),
		};

		LevelManager level = Add<LevelManager>(Make("LevelManager"));
		GameObject stars = Wave("Stars", 0);
		for (int i = 0; i < 5; i++) Coin(i * 2, 0, stars);
		Obstacle(12, -6, 4, stars);
		Add<PowerUPSpawn>(Make("PowerUPSpawn", 10, 3, stars));
		GameObject pillars = Wave("Pillars", -2);
		Obstacle(0, -5, 6, pillars);
		Obstacle(10, 9, 6, pillars);
		Coin(5, 3, pillars);
		Coin(5, 5, pillars);
		Add<PowerUPSpawn>(Make("PowerUPSpawn", 5, 0, pillars));
		level.Wave = new[] { new LevelManager.WaveVars { Name = "Stars", Obj = stars }, new LevelManager.WaveVars { Name = "Pillars", Obj = pillars } };
		level.Rocket = Host.Prefab(Item("Rocket", 0, 0, 2, 1, true, o => { o.Rocket = true; o.Obstacle = true; }));
		level.RocketAlert = Host.Prefab(Make("RocketAlert"));
		level.RocketReload = 6;
		level.RocketChance = 3;
		level.PowerUP = new[]
		{
			new LevelManager.PowerUPVars { Obj = Pickup("Nitro", o => { o.PowerUP = true; o.Nitro = true; }) },
			new LevelManager.PowerUPVars { Obj = Pickup("Shield", o => { o.PowerUP = true; o.Shield = true; }) },
			new LevelManager.PowerUPVars { Obj = Pickup("Double", o => { o.PowerUP = true; o.Double = true; }) },
			new LevelManager.PowerUPVars { Obj = Pickup("Magnet", o => { o.PowerUP = true; o.Magnet = true; }) },
		};
		level.DailyItem = Pickup("DailyItem", o => o.DailyItem = true);
		level.ItemMinScore = 500;
		level.ItemMaxScore = 1500;
		level.Speed.Default = 10;
		level.Speed.Max = 15;
		level.Speed.Changeable = true;
		level.Speed.ChangeValue = 1;

		UIManager menu = Add<UIManager>(Make("UIManager"));
		GameObject death = Host.Prefab(Make("DeathObj"));
		Add<Rigidbody2D>(death);
		Add<DeathObj>(death);
		GameObject[] effects = { death, Effect("Shockwave"), Effect("CoinFlare"), Effect("PowerUPFlare"), Effect("ReviveEffect") };
		menu.Players = new[]
		{
			new UIManager.PlayersVars { Obj = Character("Bird", effects, p => { }), Unlocked = true, Description = "Bird: the first flyer." },
			new UIManager.PlayersVars { Obj = Character("Jet", effects, p => { p.NitroBonus = 2; p.HeadStartDiscount = 100; }), Price = 5000, Description = "Jet: longer nitro, cheaper head start." },
		};
		menu.Skin = new GUISkin { name = "Skin" };
		menu.HeadStartTimer = 5;

		GameObject layer = Make("Background");
		Add<LevelObj>(layer).Background = true;
		Add<BackgroundManager>(Make("BackgroundManager")).Background = new[] { new BackgroundManager.BackgroundVars { Obj = layer } };
		GameObject slide = Make("image_slide");
		Add<Renderer>(slide);
		Add<image_slide>(slide);
		GameObject menuBackground = Make("menu_bg");
		Add<Renderer>(menuBackground);
		Add<menu_bg>(menuBackground);
		Add<AdmobInterstitial>(Make("AdmobInterstitial"));
		Add<ChartBoost>(Make("ChartBoost"));
		Add<HeyZap>(Make("HeyZap"));
	}
}
