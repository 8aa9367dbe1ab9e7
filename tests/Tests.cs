/*
 * xUnit checks of the level's scripts. Each test builds a fresh Level, which resets the engine's
 * static world, and steps it with Engine.Frame at fixed lengths. It then reads back scene objects,
 * GUI.drawn, the frame-rate readout or Application.asked.
 */
using System;
using UnityEngine;
using Xunit;

public class Tests {
	static void Run (int frames, float seconds = 0.125f) { for (int i = 0; i < frames; i++) Engine.Frame(seconds); }
	/// <summary>
	/// Counts active clones of that floor's prefab that stand at that floor's height.
	/// </summary>
	static int Enemies (int floor) => GameObject.scene.FindAll(g => g.activeSelf && g.name == $"Enemy{floor}(Clone)" && g.transform.position.y == floor).Count;
	/// <summary>
	/// Alpha of the first texture drawn this frame; throws when nothing was drawn.
	/// </summary>
	static float Alpha () => GUI.drawn[0].color.a;
	static (string, Color) Readout (Level l) => (l.fps.guiText.text, l.fps.guiText.color);

	[Fact] public void SpawnerFillsTheRoomFromTheFloor () {
		Level l = new(3, null);
		l.spawner.minCount = l.spawner.maxCount = 2;
		Run(1);
		Assert.Equal(3, Enemies(3));
	}

	[Fact] public void SpawnerClampsTheFloorAndAddsNoneForItems () {
		Level l = new(99, null);
		l.spawner.items = true;
		l.spawner.minCount = l.spawner.maxCount = 2;
		Run(1);
		Assert.Equal((6, 2), (l.game.currentFloor, Enemies(6)));
	}

	[Fact] public void EyeOpensAfterItsDelayAndGoesHalfASecondAfterFading () {
		Level l = new(1, null);
		// Two 0.125 s frames bring the clock to 0.25, the eye's delayTime; the third takes it to
		// 0.375.
		Run(2);
		Assert.Equal(1f, Alpha());
		Run(1);
		Assert.Equal(0.875f, Alpha());
		// Twelve more frames reach 1.875 s; the eye's object is expected gone after the next
		// frame, at 2.0.
		Run(12);
		Assert.True(l.eye.gameObject);
		Run(1);
		Assert.False(l.eye.gameObject);
	}

	[Fact] public void EyeClosesAndGoesOnlyWhenStoppedAndDrawsOnlyAtNormalTime () {
		Level l = new(1, null);
		l.eye.open = false;
		Run(1, 0.25f);
		Assert.Equal(0.25f, Alpha());
		Run(5, 0.25f);
		Assert.False(l.eye.gameObject);
		l = new(1, null);
		l.eye.open = l.eye.stop = false;
		// Half time scale makes each 0.25 s frame 0.125 s of game time, 1.5 s over twelve frames;
		// the next Level's Reset restores 1.
		Time.timeScale = 0.5f;
		Run(12, 0.25f);
		Assert.True(l.eye.gameObject);
		Assert.Empty(GUI.drawn);
	}

	[Fact] public void SpriteFollowsThePingPongOfTime () {
		Level l = new(1, null);
		Run(5, 0.25f);
		Assert.Equal((0.25f, 15.75f), (l.sprite.color.r, l.sprite.transform.localScale.x));
	}

	[Fact] public void KeyZeroShowsTheFrameRateInItsColour () {
		Level l = new(1, null);
		Engine.Frame(0.25f, KeyCode.Alpha0);
		Run(1, 0.25f);
		Assert.Equal(("4", Color.red), Readout(l));
	}

	[Fact] public void ReadoutKeepsItsTextAt200AndClearsWhenHidden () {
		Level l = new(1, null);
		Engine.Frame(0.0625f, KeyCode.Alpha0);
		Run(7, 0.0625f);
		Assert.Equal(("16", Color.yellow), Readout(l));
		// 128 frames of 1/256 s add half a second at 256 frames per second.
		Run(128, 1 / 256f);
		Assert.Equal(("16", Color.green), Readout(l));
		Engine.Frame(0.0625f, KeyCode.Alpha0);
		Assert.Equal("", l.fps.guiText.text);
	}

	[Fact] public void CollectsEveryFrameFreqthFrame () {
		// At least 5 rather than exactly 5, since the runtime may also collect on its own.
		new Level(1, null).gc.frameFreq = 2;
		int before = GC.CollectionCount(2);
		Run(10);
		Assert.True(GC.CollectionCount(2) - before >= 5);
	}

	/// <summary>
	/// Returns the requests the lock made in one frame, joined by commas; empty when it made none.
	/// </summary>
	static string Asked (string page, string listed, string source) {
		Level l = new(1, page);
		l.siteLock.deezNuts = new[] { listed };
		l.siteLock.poop = "s";
		Application.srcValue = source;
		Run(1);
		return string.Join(", ", Application.asked);
	}

	[Fact] public void LockSendsAnUnlistedPageToTheStudio () {
		Assert.Equal("OpenURL http://studio.example, LoadLevel 0", Asked("http://a.example/", "http://b.example/", "s"));
	}

	[Fact] public void LockPassesAListedPageInAnyCaseWithTheRightSourceAndLeavesStandaloneAlone () {
		Assert.Equal("", Asked("http://a.example/", "HTTP://A.Example/", "s"));
		Assert.StartsWith("OpenURL", Asked("http://a.example/", "HTTP://A.Example/", "x"));
		Assert.Equal("", Asked(null, "", "x"));
	}

	[Fact] public void GateOpensForThePlayerWithin6 () {
		Level l = new(1, null);
		l.player.position = new Vector3(0, 0, -5);
		Run(3, 0.25f);
		Assert.True(l.gate.GetComponent<AudioSource>().played && !l.gate.GetComponent<Collider>().enabled && !l.door);
		// Half of moveBy's 4: two 0.25 s Updates of the gate's one-second move.
		Assert.Equal(2f, l.gate.transform.position.y);
	}

	/// <summary>
	/// Adds a 0.5-radius collider at x beside the gate's own 0.5, so a sweep along +x would touch
	/// it at x − 1.
	/// </summary>
	static bool Opens (int layer, string name, float x) {
		Level l = new(1, null);
		GameObject thing = new(name) { layer = layer };
		thing.AddComponent<Collider>();
		thing.transform.position = new Vector3(x, 0, 0);
		Run(1);
		return l.gate.GetComponent<AudioSource>().played;
	}

	[Fact] public void GateOpensOnSweepHitsAndGoesWithAnActiveConnectedDoor () {
		Assert.True(Opens(30, "Wall", 5) && Opens(25, "_Body", 2.5f));
		Assert.False(Opens(25, "_Body", 3.5f) || Opens(25, "Leg", 2.5f));
		Level l = new(1, null);
		l.door.conDoor = l.sprite.gameObject;
		Run(1);
		Assert.Null(GameObject.Find("Gate"));
	}
}
