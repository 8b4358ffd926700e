using UnityEngine;

public abstract class Unit : MonoBehaviour {
	public SpriteRenderer healthBar;
	public bool isDead;
	// Ground position; z is the height above it.
	public Vector2 position;
	public float z;

	public void UpdateSortingOrder () {
		// Units lower on screen stand nearer, so they draw in front.
		foreach (SpriteRenderer r in GetComponentsInChildren<SpriteRenderer>()) {
			r.sortingOrder = (int) (-position.y * 100f);
		}
	}

	public abstract bool IsNotReceivingCommands();

	public abstract void Death();

	public abstract void UpdateDirectionFacing(int directionFacing);
}
