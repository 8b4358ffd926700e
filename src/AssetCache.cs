using UnityEngine;

public class AssetCache : MonoBehaviour {
	static AssetCache instance;

	// Filled in the scene with the effect prefabs.
	public GameObject[] effects;

	void Awake () {
		instance = this;
	}

	public static GameObject GetEffect(string name) {
		foreach (GameObject effect in instance.effects) {
			if (effect.name == name) return effect;
		}
		return null;
	}
}
