// Plays the engine's part: builds the scene, runs frames, and calls the scripts as the game would.
using System;
using UnityEngine;
using static Scene;

// Builds the scene, then runs each script in turn by stepping frames and printing its state: the
// tower's setup, an arrow and a rocket in flight, a gem soul that is collected and one left to
// expire, and the tower's death. Every section reads static state that Build sets up, so Build
// must run first. Timed removals are shown by running past their delays.
Build();
tower.InitTower("Back", 1f);
Run(0.02f);
Console.WriteLine($"tower: back {tower.back.activeSelf}, front {tower.front.activeSelf}, scale x {tower.transform.localScale.x}, at {P(tower.transform.position)}, sorting order {tower.GetComponentsInChildren<SpriteRenderer>()[0].sortingOrder}, not receiving commands {tower.IsNotReceivingCommands()}");

Fly("arrow", MakeSprite("Arrow").AddComponent<Projectile>(), 4f);
Fly("rocket", MakeSprite("Rocket").AddComponent<Rocket>(), 2f);

GemSoul soul = new GameObject("GemSoul").AddComponent<GemSoul>();
soul.transform.position = new Vector3(1f, 2f, 0f);
soul.Load(3, 42);
soul.CollectSoul();
var request = SFSManager.sfs.sent[0];
Console.WriteLine($"sent {request.command}, id {request.parameters.GetInt("id")}, room {request.room.Name}; soul gone {!soul}");
// Found before running, because a destroyed object leaves Engine.objects. The list keeps the
// references, so `!s` can still report removal.
var sparkles = Engine.objects.FindAll(o => o.name == "GemCollectEffect(Clone)");
Run(3.4f);
foreach (GameObject s in sparkles) Console.WriteLine($"sparkle at {P(s.transform.position)}");
Run(0.2f);
Console.WriteLine($"sparkles gone after 3.5 s {sparkles.TrueForAll(s => !s)}");
GemSoul lost = new GameObject("GemSoul").AddComponent<GemSoul>();
lost.Load(2, 43);
Run(20.1f);
Console.WriteLine($"uncollected soul gone after 20 s {!lost}");

tower.Death();
Run(0.02f);
GameObject boom = Engine.objects.Find(o => o.name == "BuildingExplosion(Clone)");
Console.WriteLine($"tower dead {tower.isDead}, gone {!tower}, health bar shown {tower.healthBar.enabled || tower.healthBar.gameObject.activeSelf}, explosion at {P(boom.transform.position)}");
Run(2f);
Console.WriteLine($"explosion gone after 2 s {!boom}");

string P (Vector3 v) { return $"({v.x:0.00}, {v.y:0.00}, {v.z:0.00})"; }

// Fired from the unit with id 1 at the tower, id 7.
void Fly (string name, Projectile p, float moveSpeed) {
	// Build places unit 1 at (-4, 0) and the tower at (4, 1). The loop below ends only when the
	// projectile is removed.
	p.Init(new Vector2(-4f, 0f), new Vector2(0f, 0f), 1, 7, 10, moveSpeed, 0.1f, false);
	SpriteRenderer look = p.GetComponentsInChildren<SpriteRenderer>()[0];
	for (float t = 0f; p; t += 0.2f) {
		Console.WriteLine($"{name} {t:0.0} s: at {P(p.transform.position)}, shown {look.enabled}");
		Run(0.2f);
	}
	Console.WriteLine($"{name} gone");
}
