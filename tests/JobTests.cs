/*
 * Checks each script's behaviour by stepping frames over a freshly built scene and asserting
 * positions, visibility, removal and sent requests. The constructor rebuilds the scene and runs
 * one frame, so the tower's Start has run before each test. Engine.time is not reset between
 * tests, and removal times are set relative to it.
 */
using Xunit;
using UnityEngine;
using static Scene;

// One class, so the tests share the engine's static state one at a time.
public class JobTests {
	public JobTests () {
		Build();
		Run(0.02f);
	}

	/// <summary>
	/// The sprite comes first, so Look finds its renderer. Every spawned script starts at z -1.
	/// </summary>
	static T Spawn<T> (float x, float y) where T : MonoBehaviour, new() {
		T script = MakeSprite("Spawned").AddComponent<T>();
		script.transform.position = new Vector3(x, y, -1f);
		return script;
	}

	static SpriteRenderer Look (Component c) {
		return c.GetComponentsInChildren<SpriteRenderer>()[0];
	}

	static void Near (float expected, float actual) {
		Assert.InRange(actual, expected - 0.01f, expected + 0.01f);
	}

	[Fact]
	public void CleanUpAfterTimeRemovesItsObjectAfterTwoSeconds () {
		CleanUpAfterTime c = Spawn<CleanUpAfterTime>(0f, 0f);
		// 95 frames is still short of 2 s; 10 more frames pass it.
		Run(1.9f);
		Assert.True(c);
		Run(0.2f);
		Assert.False(c);
	}

	[Fact]
	public void GemCollectEffectFliesOutThenToTheHomeBase () {
		GemCollectEffect e = Spawn<GemCollectEffect>(1f, 1f);
		// While flying out, it stays within 2.5 of its start (1, 1) on each axis.
		Run(1f);
		Assert.InRange(e.transform.position.x, -1.5f, 3.5f);
		Assert.InRange(e.transform.position.y, -1.5f, 3.5f);
		// After 3.46 s in all, it has reached the home base (-6, -3) set in Build, and it is
		// removed within the next 0.1 s.
		Run(2.46f);
		Near(-6f, e.transform.position.x);
		Near(-3f, e.transform.position.y);
		Run(0.1f);
		Assert.False(e);
	}

	[Fact]
	public void GemSoulExpiresAfterTwentySeconds () {
		GemSoul soul = Spawn<GemSoul>(0f, 0f);
		soul.Load(1, 1);
		Run(19.9f);
		Assert.True(soul);
		Run(0.2f);
		Assert.False(soul);
	}

	[Fact]
	public void CollectSoulPlaysOneSparkleAGemAndAlwaysTellsTheServer () {
		GemSoul soul = Spawn<GemSoul>(1f, 2f), empty = Spawn<GemSoul>(0f, 0f);
		soul.Load(3, 42);
		empty.Load(0, 9);
		// This soul is collected first and has no gems, so sent[0] is its request and all three
		// sparkles come from soul.
		empty.CollectSoul();
		soul.CollectSoul();
		Assert.False(soul);
		var sparkles = Engine.objects.FindAll(o => o.name == "GemCollectEffect(Clone)");
		Assert.Equal(3, sparkles.Count);
		Assert.All(sparkles, s => Assert.Equal(new Vector3(1f, 2f, -1f), s.transform.position));
		Assert.Equal(9, SFSManager.sfs.sent[0].parameters.GetInt("id"));
		var request = SFSManager.sfs.sent[1];
		Assert.Equal("gemSoul", request.command);
		Assert.Equal(42, request.parameters.GetInt("id"));
		Assert.Same(SFSManager.sfs.LastJoinedRoom, request.room);
	}

	[Fact]
	public void ProjectileWaitsAtItsSourceThenArcsToItsEnd () {
		Projectile p = Spawn<Projectile>(0f, 0f);
		p.Init(new Vector2(0f, 2f), new Vector2(4f, 2f), 1, -1, 1, 4f, 0.1f, false);
		// 0.06 s is inside the 0.1 s delay, so it is hidden and held at unit 1's position (-4, 0),
		// not at the given start (0, 2).
		Engine.Step(0.06f);
		Assert.False(Look(p).enabled);
		Assert.Equal(new Vector3(-4f, 0f, 0f), p.transform.position);
		Engine.Step(0.06f);
		// It is halfway from x 0 to x 4, with y and z raised by the arc. The next long frame ends
		// the flight.
		Engine.Step(0.44f);
		Assert.True(Look(p).enabled);
		Near(2f, p.transform.position.x);
		Near(2.65f, p.transform.position.y);
		Near(0.2f, p.transform.position.z);
		Engine.Step(0.5f);
		Assert.False(p);
	}

	[Fact]
	public void ProjectileFollowsItsTargetNoseUpThenDown () {
		Projectile p = Spawn<Projectile>(0f, 0f);
		p.Init(new Vector2(0f, 1.5f), new Vector2(0f, 0f), -1, 7, 1, 4f, 0f, false);
		Run(0.02f);
		Assert.True(p.transform.eulerAngles.z > 0f);
		Run(0.9f);
		Assert.True(p.transform.eulerAngles.z < 0f);
		// Moving the target up pulls the projectile up, so it tracks the unit, not the given end.
		tower.position = new Vector2(0f, 5f);
		Run(0.04f);
		Assert.True(p.transform.position.y > 2f);
		// Start and end at one point: removed at once.
		p.Init(new Vector2(1f, 1f), new Vector2(1f, 1f), -1, -1, 1, 4f, 0f, false);
		Engine.Step(0.02f);
		Assert.False(p);
	}

	[Fact]
	public void RocketSpiralsClockwiseThenHomesOnItsTarget () {
		Rocket r = Spawn<Rocket>(0f, 0f);
		r.Init(new Vector2(0f, 0f), new Vector2(4f, 0f), -1, 7, 1, 1f, 0f, false);
		Run(0.4f);
		// Still spiralling, turned clockwise from its start along +x.
		Assert.True(r.transform.eulerAngles.z < -45f);
		tower.position = new Vector2(4f, 3f);
		Run(0.3f);
		// Past half its flight it heads up to the target.
		Assert.True(r.transform.eulerAngles.z > 0f);
		Run(0.3f);
		Near(4f, r.transform.position.x);
		// The tower stands 0.5 above its ground, the rocket 0.4 above the tower.
		Near(3.9f, r.transform.position.y);
		Run(0.04f);
		Assert.False(r);
	}

	[Fact]
	public void RocketHidesDuringItsDelayAndWithNoFlightTimeIsRemoved () {
		Rocket r = Spawn<Rocket>(0f, 0f);
		r.Init(new Vector2(0f, 0f), new Vector2(4f, 0f), -1, -1, 1, 1f, 0.1f, false);
		// Three frames, all within the delay.
		Run(0.06f);
		Assert.False(Look(r).enabled);
		// The delay counts frame time: one long frame ends it.
		Engine.Step(0.06f);
		Assert.True(Look(r).enabled);
		// Speed 0 leaves no flight time, so one frame removes it.
		r.Init(new Vector2(0f, 0f), new Vector2(4f, 0f), -1, -1, 1, 0f, 0f, false);
		Run(0.02f);
		Assert.False(r);
	}

	[Fact]
	public void InitTowerShowsTheBackForBackOnlyAndMirrorsByDir () {
		tower.InitTower("Back", 1f);
		Assert.True(tower.back.activeSelf);
		Assert.False(tower.front.activeSelf);
		Assert.Equal(-1f, tower.transform.localScale.x);
		// Lowercase "back" does not count as Back, and dir 2 sets the scale directly.
		tower.InitTower("back", 2f);
		Assert.True(tower.front.activeSelf);
		Assert.False(tower.back.activeSelf);
		Assert.Equal(2f, tower.transform.localScale.x);
	}

	[Fact]
	public void TowerDeathHidesItsBarExplodesAndRemovesIt () {
		tower.Death();
		Assert.False(tower.healthBar.enabled);
		Assert.False(tower.healthBar.gameObject.activeSelf);
		Assert.True(tower.isDead);
		GameObject boom = Engine.objects.Find(o => o.name == "BuildingExplosion(Clone)");
		// The tower's ground (4, 1), lifted in y by its z of 0.5.
		Assert.Equal(new Vector3(4f, 1.5f, 0f), boom.transform.position);
		Run(0.02f);
		Assert.False(tower);
	}

	[Fact]
	public void TowerStandsLiftedByZAndSortsByGroundY () {
		tower.transform.position = new Vector3(0f, 0f, 3f);
		tower.UpdateDirectionFacing(1);
		Run(0.02f);
		// The frame rebuilds x and y from the ground position and z, and keeps the transform's own
		// z.
		Assert.Equal(new Vector3(4f, 1.5f, 3f), tower.transform.position);
		Assert.False(tower.IsNotReceivingCommands());
		Assert.Equal(1f, tower.transform.localScale.x);
		int order = Look(tower).sortingOrder;
		// Unit.UpdateSortingOrder gives (int)(-y × 100): ground y 1 gives -100, and y -1 gives
		// 100.
		tower.position = new Vector2(4f, -1f);
		Run(0.02f);
		Assert.True(Look(tower).sortingOrder > order);
	}
}
