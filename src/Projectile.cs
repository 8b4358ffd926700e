/*
 * Flies a projectile in a straight line toward a target point, or toward a live target unit as it
 * moves, while adding a height arc on top. Init stores the route and hides the sprites. Each
 * Update then waits out the launch delay, re-aims at the target, advances, computes the arc height
 * and destroys the object on arrival.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {

	protected Vector2 startPosition;
	protected Vector2 endPosition;
	protected Vector2 position;
	protected int damage;
	protected float z;
	protected float launchDelay;
	/// <summary>
	/// -1 marks a projectile with no target unit; it keeps its fixed end point and gets no arc
	/// tilt.
	/// </summary>
	protected int targetUnitId = -1;
	protected float moveSpeed = 3;

	protected bool showTick;

	public virtual void Init(Vector2 startPosition, Vector2 endPosition, int sourceUnitId, int targetUnitId, int damage, float moveSpeed, float launchDelay, bool showTick) {
		this.position = this.startPosition = startPosition;
		this.endPosition = endPosition;
		this.targetUnitId = targetUnitId;
		this.damage = damage;
		this.moveSpeed = moveSpeed;
		this.launchDelay = launchDelay;
		transform.position = new Vector3(startPosition.x, startPosition.y, 0f);

		// If the source unit still exists, the visible start snaps to that unit, though the
		// logical path still begins at startPosition.
		if (Game.instance.units.ContainsKey(sourceUnitId)) {
			transform.position = new Vector3(Game.instance.units[sourceUnitId].transform.position.x, Game.instance.units[sourceUnitId].transform.position.y, 0f);
		}
		
		this.showTick = showTick;

		// Sprites stay hidden until Update finds the launch delay used up.
		foreach (SpriteRenderer r in GetComponentsInChildren<SpriteRenderer>()) {
			r.enabled = false;
		}
	}
	
	private void Update() {
		launchDelay -= Time.deltaTime;
		if (launchDelay > 0) {
			foreach (SpriteRenderer r in GetComponentsInChildren<SpriteRenderer>()) {
				r.enabled = false;
			}
			return;
		} else {
			foreach (SpriteRenderer r in GetComponentsInChildren<SpriteRenderer>()) {
				r.enabled = true;
			}
		}

		Unit t = null;
		// While the target lives, the end point follows it each frame, so the flight direction and
		// the progress fraction both shift.
		if (Game.instance.units.ContainsKey(targetUnitId)) {
			t = Game.instance.units[targetUnitId];
			endPosition = new Vector2(t.transform.position.x, t.transform.position.y);
		}

		Vector2 dir = endPosition - startPosition;
		dir.Normalize();
		dir *= moveSpeed * Time.deltaTime;
		position += dir;

		// do arch
		float currentMoveInterpolate = (position - startPosition).magnitude / (endPosition - startPosition).magnitude;
		// x runs 0..1; z = 0.4 - (x - 1 + (x - 1)^2) gives 0.4 at x=0, 0.65 at x=0.5 and 0.4 at
		// x=1.
		currentMoveInterpolate = Mathf.Clamp01(currentMoveInterpolate);
		float x = currentMoveInterpolate;
		z = 0.4f + -(x - 1f + Mathf.Pow((x - 1), 2)) * 1f;
		// Tilt goes from +1 at the start to -1 at arrival, nosing the sprite up, then down.
		float arcTilt = (1f - 2 * currentMoveInterpolate);
		
		// A path of zero length gives 0/0, and Clamp01 passes NaN through, so the object is
		// removed at once.
		if (float.IsNaN(currentMoveInterpolate)) {
			DestroyImmediate(gameObject);
			return;
		}

		// On arrival it is destroyed at the end of the frame but still placed below.
		if (currentMoveInterpolate >= 1) {
			Destroy(gameObject);
		}

		// Arc height lifts the drawn y only; the depth comes from ground y.
		transform.position = new Vector3(position.x, position.y + z, position.y / 10f);
		if (targetUnitId != -1) {
			// tilt the projectile along its arc
			transform.eulerAngles = new Vector3(0, 0, Mathf.Rad2Deg * Mathf.Atan2(dir.y + arcTilt / 18f, dir.x));
		} else {
			transform.eulerAngles = new Vector3(0, 0, Mathf.Rad2Deg * Mathf.Atan2(dir.y, dir.x));
		}
	}
}
