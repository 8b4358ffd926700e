/*
 * Holds a gem count and id for a timed pickup; collecting it spawns one fly-to-base effect per
 * gem, sends the id to the server and removes the object.
 */
using UnityEngine;

public class GemSoul : MonoBehaviour {
	
	private int gems = 0;
	private int id;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Load(int gems, int id) {
		this.gems = gems;
		this.id = id;
		
		// Uncollected souls vanish 20 seconds after loading.
		Destroy(gameObject, 20f);
	}
	
	public void CollectSoul() {
		Debug.Log("Collect soul");
		Sfs2X.Entities.Data.SFSObject data = new Sfs2X.Entities.Data.SFSObject();
		data.PutInt("id", id);
		
		for (int i = 0; i < gems; i++) {
			GameObject effectPrefab = AssetCache.GetEffect("GemCollectEffect");
			GameObject obj = Instantiate(effectPrefab);
			obj.transform.position = new Vector3(transform.position.x, transform.position.y, obj.transform.position.z);
		}
		
		SFSManager.sfs.Send( new Sfs2X.Requests.ExtensionRequest("gemSoul", data, SFSManager.sfs.LastJoinedRoom));
		// Removed at once so it cannot be collected twice.
		DestroyImmediate(gameObject);
	}
}
