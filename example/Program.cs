// The host's part that Unity plays: builds the level in code, then runs a frame for each line of input.
using System;
using System.Linq;
using UnityEngine;

// First argument is the floor, second the page URL; with neither, the level is floor 1 and runs
// standalone.
Level level = new(args.Length > 0 ? int.Parse(args[0]) : 1, args.Length > 1 ? args[1] : null);
for (string line; (line = Console.ReadLine()) != null;) {
	string[] words = line.Split(' ');
	// Frame length is the largest number on the line, with non-numbers counting 0, so "0.5 Alpha0"
	// gives 0.5 s; a line with no positive number falls back to 1/60 s.
	float seconds = words.Select(w => float.TryParse(w, out float s) ? s : 0).Max();
	if (seconds <= 0) seconds = 1 / 60f;
	// The player moves at 10 units per second before the frame, so a 0.5 s line takes it from z
	// -20 to -15.
	level.player.position += Vector3.forward * (10 * seconds);
	// Words that name a KeyCode are held this frame; the rest become KeyCode.None.
	Engine.Frame(seconds, words.Select(w => Enum.TryParse(w, out KeyCode k) ? k : KeyCode.None).ToArray());
	// One line per frame: clones with positions, gate, sound, first overlay alpha or "gone",
	// sprite, readout and gen-2 GC count.
	Console.WriteLine($"{Time.frameCount} enemies {string.Join(" ", GameObject.scene.Where(g => g.name.EndsWith("(Clone)")).Select(g => g.name + g.transform.position))}" +
		$" gate {level.gate.transform.position} sound {level.gate.GetComponent<AudioSource>().played} overlay {(GUI.drawn.Count > 0 ? $"{GUI.drawn[0].color.a:F2}" : "gone")}" +
		$" sprite {level.sprite.color} {level.sprite.transform.localScale} fps '{level.fps.guiText.text}' {level.fps.guiText.color} gc {GC.CollectionCount(2)}");
}

// The scene, each script placed and set as the level's inspector would.
class Level {
	public PlayerClass game;
	public Transform player;
	public EnemySpawner spawner;
	public GameObject gate;
	public GateDoor door;
	public EyeCloseOpen eye;
	public SpriteRenderer sprite;
	public FramesPerSecond fps;
	public GarbageCollectManager gc;
	public FuckYou siteLock;

	public Level (int floor, string page) {
		// Empties the static scene, routines and clock, so each Level starts at frame 0 with
		// nothing left from the last one.
		Engine.Reset();
		game = new GameObject("_Game").AddComponent<PlayerClass>();
		game.currentFloor = floor;
		player = new GameObject("_Player").transform;
		player.position = new Vector3(0, 0, -20);
		spawner = new GameObject("Spawner").AddComponent<EnemySpawner>();
		spawner.minCount = 2;
		spawner.maxCount = 4;
		// Prefab i, for floors 0 to maxFloors, sits at height i and stays inactive, so it gets no
		// messages and Find skips it.
		for (int i = 0; i <= spawner.maxFloors; i++) {
			GameObject prefab = new("Enemy" + i);
			prefab.SetActive(false);
			prefab.transform.position = new Vector3(0, i, 0);
			spawner.enemies.Add(new EnemySpawner.FloorEnemies { enemy = new[] { prefab } });
		}
		gate = new GameObject("Gate");
		gate.AddComponent<AudioSource>();
		gate.AddComponent<Collider>();
		gate.AddComponent<Rigidbody>();
		gate.AddComponent<MoveRotateScale>().moveBy = new Vector3(0, 4, 0);
		door = gate.AddComponent<GateDoor>();
		eye = new GameObject("Eye").AddComponent<EyeCloseOpen>();
		eye.open = true;
		eye.delayTime = 0.25f;
		eye.face = new Texture2D();
		sprite = new GameObject("Sprite").AddComponent<SpriteRenderer>();
		sprite.gameObject.AddComponent<FadeColorBounce>().colorBounce = true;
		fps = new GameObject("FPS").AddComponent<FramesPerSecond>();
		gc = new GameObject("GC").AddComponent<GarbageCollectManager>();
		siteLock = new GameObject("SiteLock").AddComponent<FuckYou>();
		siteLock.deezNuts = new string[0];
		// Without a page, Application stays as Reset left it: not a web player, with an empty URL.
		if (page != null) {
			Application.isWebPlayer = true;
			Application.absoluteURL = page;
		}
	}
}
