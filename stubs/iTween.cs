// Stand-in for the iTween library: MoveBy only, run over frames. Each tween moves its object by
// its own eased share each frame, so tweens on one object add up.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum LoopType { none }

	float x, y, time, delay, elapsed;
	string easeType;

	public static void MoveBy (GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.x = Convert.ToSingle(args["x"]);
		tween.y = Convert.ToSingle(args["y"]);
		// "time" comes as a float or an int.
		tween.time = Convert.ToSingle(args["time"]);
		tween.delay = Convert.ToSingle(args["delay"] ?? 0f);
		tween.easeType = (string) args["easeType"];
	}

	void Update () {
		float before = Ease(Mathf.Clamp01((elapsed - delay) / time));
		elapsed += Time.deltaTime;
		float step = Ease(Mathf.Clamp01((elapsed - delay) / time)) - before;
		transform.position = transform.position + new Vector3(x * step, y * step, 0f);
		if (elapsed >= delay + time) enabled = false;
	}

	float Ease (float t) {
		switch (easeType) {
		case "easeOutCubic":
			return (t - 1) * (t - 1) * (t - 1) + 1;
		case "easeInOutCirc":
			t *= 2;
			if (t < 1) return (1 - (float) Math.Sqrt(1 - t * t)) / 2;
			t -= 2;
			return ((float) Math.Sqrt(1 - t * t) + 1) / 2;
		default:
			return t;
		}
	}
}
