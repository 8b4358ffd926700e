using UnityEngine;
using System.Collections.Generic;

public class Game : MonoBehaviour {
	public static Game instance;

	public Vector2 homeBasePosition;
	// Every live unit by its id, so projectiles can find their source and target.
	public Dictionary<int, Unit> units = new Dictionary<int, Unit>();

	void Awake () {
		instance = this;
	}
}
