// The host's part, which Unity plays in the game: builds one scene in code, as a scene file would
// (objects, components, serialized field values), runs frames through the stand-in in
// stubs/UnityEngine and prints what the player would see.
//   dotnet run --project example -- SCENE [BUNDLE_FOLDER]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode> { { "space", KeyCode.Space }, { "right", KeyCode.RightArrow }, { "left", KeyCode.LeftArrow } };

	public static int Main(string[] args)
	{
		string scene = args.Length > 0 ? args[0] : "";
		string bundles = args.Length > 1 ? args[1] : Scenes.sampleBundles;
		switch (scene)
		{
			case "solver":
				SolverScene solver = Scenes.Solver(true);
				Host.Frame();
				Print(solver.Grid());
				string line;
				while ((line = Console.ReadLine()) != null)
				{
					if (!keys.TryGetValue(line.Trim(), out KeyCode key))
					{
						Console.WriteLine("keys: space, right, left");
						continue;
					}
					Console.WriteLine("> " + line.Trim());
					Host.Press(key);
					Host.Frame();
					Print(solver.Grid());
				}
				return 0;
			case "solve":
				SolverScene solve = Scenes.Solver(false);
				Host.Frame();
				Print(solve.Grid());
				return 0;
			case "game":
				Console.WriteLine("Settings and pictures in " + Application.persistentDataPath);
				GameScene game = Scenes.Game(bundles);
				Scenes.RunUntil(() => Host.activeScene != null);
				Print(game.Screen());
				break;
			case "level":
			case "variant":
			case "simple":
				Scenes.Level(scene, bundles, "hd");
				Scenes.RunUntil(() => Host.activeScene != null);
				break;
			default:
				Console.WriteLine("usage: dotnet run --project example -- solver|solve|game|level|variant|simple [BUNDLE_FOLDER]");
				return 1;
		}
		Console.WriteLine("Active scene: " + (Host.activeScene ?? "none"));
		return 0;
	}

	static void Print(IEnumerable<string> lines)
	{
		foreach (string line in lines)
		{
			Console.WriteLine(line);
		}
	}
}

/// <summary>
/// The solver's debug screen: its Text grid by rows, each a column of the screen.
/// </summary>
public class SolverScene
{
	public SolverAI solver;
	public List<(string name, Text[] slots)> rows = new List<(string name, Text[] slots)>();

	/// <summary>
	/// A line a row: the text of each slot that shows something, red text marked with *.
	/// </summary>
	public List<string> Grid()
	{
		return rows.Select(row => row.name + ": " + string.Join(" ", row.slots.Where(slot => slot.text != "").Select(slot => slot.text + (slot.color.Equals(Color.red) ? "*" : "")))).ToList();
	}
}

/// <summary>
/// The game's settings screen, the Image that LoadSpriteAB fills and the particle systems.
/// </summary>
public class GameScene
{
	public List<(string name, Toggle toggle)> toggles = new List<(string name, Toggle toggle)>();
	public List<(string name, Image image)> images = new List<(string name, Image image)>();
	public ParticleSystem[] particles;

	public Image Image(string name)
	{
		return images.First(image => image.name == name).image;
	}

	public List<string> Screen()
	{
		List<string> lines = toggles.Select(toggle => toggle.name + ": " + (toggle.toggle.isOn ? "on" : "off")).ToList();
		lines.AddRange(images.Select(image => image.name + ": " + (image.image.sprite == null ? "none" : image.image.sprite.name == "" ? "picture " + image.image.sprite.texture.width + "x" + image.image.sprite.texture.height : image.image.sprite.name)));
		lines.AddRange(particles.Select(system => system.name + ": emission " + (system.emission.enabled ? "on" : "off") + ", " + (system.isPlaying ? "playing" : "stopped")));
		return lines;
	}
}

public static class Scenes
{
	public static readonly string sampleBundles = Path.Combine(AppContext.BaseDirectory, "bundles");

	/// <summary>
	/// Runs frames until done or until ten seconds of the game's clock have passed.
	/// </summary>
	public static void RunUntil(Func<bool> done)
	{
		while (!done() && Host.time < 10f)
		{
			Host.Frame();
		}
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform);
		return child;
	}

	/// <summary>
	/// A canvas with the four parents that AITestUI reads, a SolverAI and an AITestUI.
	/// </summary>
	public static SolverScene Solver(bool runTestMode, int stockSlots = 24)
	{
		SolverScene scene = new SolverScene();
		GameObject canvas = new GameObject("Canvas");
		GameObject hidden = Columns(canvas, "Hidden", 6, scene);
		GameObject piles = Columns(canvas, "Pile", 13, scene);
		GameObject foundations = Column(canvas, "Foundations", 4, scene);
		GameObject stock = Column(canvas, "Stock", stockSlots, scene);
		AITestUI testUI = Host.Add<AITestUI>(canvas, ("hiddenParent", hidden.transform), ("pilesParent", piles.transform), ("foundationParent", foundations.transform), ("stockParent", stock.transform));
		scene.solver = Host.Add<SolverAI>(canvas, ("testUI", testUI), ("runTestMode", runTestMode));
		Host.Set(testUI, ("solver", scene.solver));
		return scene;
	}

	/// <summary>
	/// Seven columns and a child named Indices.
	/// </summary>
	static GameObject Columns(GameObject canvas, string name, int slots, SolverScene scene)
	{
		GameObject parent = Child(canvas, name);
		Child(parent, "Indices");
		for (int i = 1; i <= 7; i++)
		{
			Column(parent, name + " " + i, slots, scene);
		}
		return parent;
	}

	/// <summary>
	/// A child named Header and a Text a card slot.
	/// </summary>
	static GameObject Column(GameObject parent, string name, int slots, SolverScene scene)
	{
		GameObject column = Child(parent, name);
		Child(column, "Header");
		Text[] texts = new Text[slots];
		for (int i = 0; i < slots; i++)
		{
			texts[i] = Child(column, "Slot " + (i + 1)).AddComponent<Text>();
		}
		scene.rows.Add((name, texts));
		return column;
	}

	/// <summary>
	/// The game's manager object with its settings screen, an Image that LoadSpriteAB fills from
	/// kl_textures, a LoadScene for the table scene and a particle effect.
	/// </summary>
	public static GameScene Game(string bundles)
	{
		GameScene scene = new GameScene();
		GameObject screen = new GameObject("Settings");
		Image cardBack = AddImage(screen, "Card back", scene), table = AddImage(screen, "Table", scene);
		Image cardFrame = AddImage(screen, "Card frame", scene), cardFront = AddImage(screen, "Card front", scene);
		GameObject manager = new GameObject("GameManager");
		Host.Add<AssetManager>(manager, ("pathToBundles", bundles + "/"));
		Host.Add<GUIController>(manager, ("vegasToggle", AddToggle(screen, "Vegas", scene)), ("rightHandToggle", AddToggle(screen, "Right hand", scene)),
			("cardBackToggleList", AddToggles(screen, "Card back", 3, scene)), ("tableImageToggleList", AddToggles(screen, "Table", 3, scene)),
			("cardFrontToggleList", AddToggles(screen, "Card front", 2, scene)),
			("cardBackImage", cardBack), ("tableImage", table), ("cardFrameImage", cardFrame), ("cardFrontImage", cardFront),
			("cardBacks", Sprites("back", 3)), ("tableImages", Sprites("table", 3)), ("cardFrames", Sprites("frame", 2)), ("cardFronts", Sprites("front", 2)));
		Host.Add<GameScript>(manager);
		Host.Add<PhotoLoader>(manager, ("cardBackImage", cardBack), ("tableImage", table));
		Host.Add<GameManager>(manager);
		Host.Add<GamePrefs>(manager);

		Image fromBundle = AddImage(new GameObject("Board"), "Sprite from kl_textures", scene);
		Host.Add<LoadSpriteAB>(fromBundle.gameObject, ("spriteSheet", "cards"), ("spriteName", "card_back"));
		Host.Add<LoadScene>(new GameObject("Scene loader"), ("sceneBundle", "table_scene"), ("sceneName", "Table"));

		GameObject effect = new GameObject("Effect");
		scene.particles = new[] { Child(effect, "Sparks").AddComponent<ParticleSystem>(), Child(effect, "Smoke").AddComponent<ParticleSystem>() };
		Host.Add<CFX_ShurikenThreadFix>(effect);
		return scene;
	}

	static Image AddImage(GameObject parent, string name, GameScene scene)
	{
		Image image = Child(parent, name + " image").AddComponent<Image>();
		scene.images.Add((name, image));
		return image;
	}

	static Toggle AddToggle(GameObject parent, string name, GameScene scene)
	{
		Toggle toggle = Child(parent, name).AddComponent<Toggle>();
		scene.toggles.Add((name, toggle));
		return toggle;
	}

	static Toggle[] AddToggles(GameObject parent, string name, int count, GameScene scene)
	{
		return Enumerable.Range(1, count).Select(i => AddToggle(parent, name + " " + i, scene)).ToArray();
	}

	static Sprite[] Sprites(string name, int count)
	{
		return Enumerable.Range(1, count).Select(i => new Sprite { name = name + "_" + i }).ToArray();
	}

	/// <summary>
	/// One of the three level loaders, pointed at the bundles of the platform Android.
	/// </summary>
	public static void Level(string loader, string bundles, string variant)
	{
		GameObject level = new GameObject("Level loader");
		string path = Path.Combine(bundles, "Android") + "/";
		if (loader == "level")
		{
			Host.Add<LevelAndManifestLoader>(level, ("path", path), ("manifestName", "Android"), ("bundleName", "table_scene"), ("sceneName", "Table"));
		}
		else if (loader == "variant")
		{
			Host.Add<LevelVariantLoader>(level, ("path", path), ("manifestName", "Android"), ("bundleName", "table_scene"), ("sceneName", "Table"), ("variant", variant));
		}
		else
		{
			Host.Add<SimpleLevelLoader>(level, ("path", path + "table_scene"), ("sceneName", "Table"));
		}
	}
}
