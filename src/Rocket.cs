/*
 * Variant projectile that flies for a fixed time, not at a fixed speed. For the first half of that
 * time it curls along a turning velocity. It then goes straight from wherever it ended up to the
 * target, which is tracked each frame. The arc height is recomputed from each phase's own
 * progress.
 */
using UnityEngine;

public class Rocket : Projectile {

	private float timeLeftToHitTarget;
	private float timeTillHitTarget;
	private bool isInCrazyMode;
	private Vector2 velocity;
	
	override public void Init(Vector2 startPosition, Vector2 endPosition, int sourceUnitId, int targetUnitId, int damage, float moveSpeed, float launchDelay, bool showTick) {
		this.position = this.startPosition = startPosition;
		this.endPosition = endPosition;
		this.targetUnitId = targetUnitId;
		this.damage = damage;
		// The moveSpeed argument is used as the total flight time in seconds.
		this.timeLeftToHitTarget = this.timeTillHitTarget = moveSpeed;
		this.launchDelay = launchDelay;
		transform.position = new Vector3(startPosition.x, startPosition.y, 0f);
		
		this.showTick = showTick;
		
		foreach (SpriteRenderer r in GetComponentsInChildren<SpriteRenderer>()) {
			r.enabled = false;
		}

		isInCrazyMode = true;
		// Initial speed is 4 units per second along the straight line to the target.
		this.velocity = (endPosition - startPosition).normalized*4;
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
		if (Game.instance.units.ContainsKey(targetUnitId)) {
			t = Game.instance.units[targetUnitId];
			endPosition = new Vector2(t.transform.position.x, t.transform.position.y);
		}
		
		// Checked before the timer drops, so the rocket lives one more frame after its time runs
		// out.
		if (timeLeftToHitTarget <= 0) {
			Destroy(gameObject);
			return;
		}
		Vector2 dir = endPosition - startPosition;

		timeLeftToHitTarget -= Time.deltaTime;
		dir.Normalize();
		// do arch
        float currentMoveInterpolate = (timeTillHitTarget - timeLeftToHitTarget) / timeTillHitTarget;

		if (isInCrazyMode) {
			// Adding the perpendicular (y, -x) each frame turns the velocity clockwise and slowly
			// grows its length.
			velocity += (new Vector2(velocity.y, -velocity.x)) * Time.deltaTime * 3;
			position += velocity*Time.deltaTime;
            // With a 2 s flight this switches once more than 1 s has passed. Resetting the start
            // and duration makes the progress restart near 0 over the remaining time.
            if (currentMoveInterpolate > 0.5f) {
				isInCrazyMode = false;
				startPosition = position;
				timeTillHitTarget = timeLeftToHitTarget;
			}
			dir = velocity.normalized;
		} else {
			// Linear move from the curl's end point toward the current target position.
			position = (endPosition - startPosition) * currentMoveInterpolate + startPosition;
		}

        currentMoveInterpolate = Mathf.Clamp01(currentMoveInterpolate);
        float x = currentMoveInterpolate;
        // Same arc as the base class, so the height rises and falls again in the second phase.
        z = 0.4f + -(x - 1f + Mathf.Pow((x-1), 2)) * 1f;

        transform.position = new Vector3(position.x, position.y + z, position.y/10f);
		if (targetUnitId != -1) {
			transform.eulerAngles = new Vector3(0, 0, Mathf.Rad2Deg * Mathf.Atan2(dir.y, dir.x));
		}
		else {
			transform.eulerAngles = new Vector3(0, 0, Mathf.Rad2Deg * Mathf.Atan2(dir.y, dir.x));
		}
	}
}
