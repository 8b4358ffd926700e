// What a scene and its prefabs would hold, built as Unity would load them, and the host's frames.
using System;
using Sfs2X;
using Sfs2X.Entities;
using UnityEngine;

public static class Scene {
	public static Tower tower;

	public static void Build () {
		Engine.objects.Clear();
		// Awake runs inside AddComponent, so Game.instance is set before MakeTower registers units
		// in it.
		Game game = new GameObject("Game").AddComponent<Game>();
		game.homeBasePosition = new Vector2(-6f, -3f);
		// Prefabs stay inactive, so only their copies run.
		GameObject sparkle = Prefab("GemCollectEffect");
		sparkle.AddComponent<GemCollectEffect>();
		GameObject explosion = Prefab("BuildingExplosion");
		explosion.AddComponent<CleanUpAfterTime>();
		// GetEffect matches by name, so these prefab names must match the names the scripts ask
		// for.
		new GameObject("AssetCache").AddComponent<AssetCache>().effects = new[] { sparkle, explosion };
		// A fresh connection on each Build, so sent starts empty and sent[0] is the first request.
		SFSManager.sfs = new SmartFox { LastJoinedRoom = new Room { Name = "Battle" } };
		MakeTower(1, new Vector2(-4f, 0f));
		tower = MakeTower(7, new Vector2(4f, 1f));
		// The tower's height lifts it on screen: ground y 1 plus 0.5 gives the 1.5 that the tests
		// expect.
		tower.z = 0.5f;
	}

	public static void Run (float seconds) {
		// Rounds to whole 0.02 s frames: Run(3.4f) steps 170 frames, and Run(0.02f) steps one.
		for (int i = 0; i < Math.Round(seconds / 0.02f); i++) Engine.Step(0.02f);
	}

	static GameObject Prefab (string name) {
		GameObject prefab = new GameObject(name);
		prefab.transform.position = new Vector3(0f, 0f, -1f);
		prefab.SetActive(false);
		return prefab;
	}

	public static GameObject MakeSprite (string name) {
		GameObject o = new GameObject(name);
		o.AddComponent<SpriteRenderer>();
		return o;
	}

	static Tower MakeTower (int id, Vector2 position) {
		Tower t = MakeSprite("Tower").AddComponent<Tower>();
		t.front = new GameObject("Front");
		t.back = new GameObject("Back");
		t.healthBar = new GameObject("HealthBar").AddComponent<SpriteRenderer>();
		t.position = position;
		Game.instance.units[id] = t;
		return t;
	}
}
