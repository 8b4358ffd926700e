/*
 * Animates a gem flying from its spawn point to the home base in two relative tweens, then removes
 * it.
 */
using UnityEngine;
using System.Collections;

public class GemCollectEffect : MonoBehaviour {
	Vector3 target = Vector3.zero;
	Vector3 startPosition = Vector3.zero;
	
	float flightTime = 0;

	// Use this for initialization
	void Start () {
		target = new Vector3(Game.instance.homeBasePosition.x, Game.instance.homeBasePosition.y, 0f);
		startPosition = transform.position;
		// Scatter point lies within 2.5 units of the start on x and y.
		Vector3 midPos = transform.position + new Vector3(Random.value * 5f - 2.5f, Random.value * 5f - 2.5f, 0f);
		Hashtable t = new Hashtable();
		t.Add("x", midPos.x - startPosition.x);
		t.Add("y", midPos.y - startPosition.y);
		t.Add("looptype", iTween.LoopType.none);
		t.Add("time", 1f);
		t.Add("easeType", "easeOutCubic");
		
		iTween.MoveBy(gameObject, t);
		
		Hashtable t2 = new Hashtable();
		// MoveBy is relative, so this leg is measured from the scatter point.
		t2.Add("x", target.x - midPos.x);
		t2.Add("y", target.y - midPos.y);
		t2.Add("looptype", iTween.LoopType.none);
		t2.Add("time", 2);
		t2.Add("delay", 1f + Random.value * 0.5f);
		t2.Add("easeType", "easeInOutCirc");
		
		iTween.MoveBy(gameObject, t2);
		
		// Latest delay 1.5 plus 2 seconds of flight ends at 3.5.
		Destroy(gameObject, 3.5f);
	}
}
