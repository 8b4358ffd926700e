/*
 * Unit that stands still as a building. It shows either its front or its back art and is mirrored
 * by a direction. It redraws from its position each frame and explodes into an effect when it
 * dies.
 */
using UnityEngine;
// ReSharper disable ConditionIsAlwaysTrueOrFalse

// ReSharper disable InconsistentNaming

public class Tower : Unit {

    public GameObject back;
	public GameObject front;

    // Use this for initialization
    void Start () {
	}

	override public bool IsNotReceivingCommands() {
		return false;
	}

	public void InitTower(string modifier, float dir) {
		// Only the exact string "Back" picks the back art; any other value shows the front.
		if (modifier == "Back") {
			front.SetActive(false);
			back.SetActive(true);
		} else {
			back.SetActive(false);
			front.SetActive(true);
		}

        Vector3 myScale = transform.localScale;
        // dir = 1 flips the x scale negative; dir = -1 keeps its sign.
        myScale.x *= -dir;
        transform.localScale = myScale;
     }

    public override void Death()
    {
		healthBar.enabled = false;
		healthBar.gameObject.SetActive(false);
		isDead = true;
		
		// The explosion is spawned separately, so it remains after the tower object is destroyed.
		GameObject myEffect = AssetCache.GetEffect ("BuildingExplosion");
        GameObject effectInstance = Instantiate(myEffect);
        effectInstance.transform.position = transform.position;
        
        Destroy (gameObject, 0f);
    }

    void Update() {
		UpdateSortingOrder ();
        // The depth component of the transform is kept; only x and y are driven by the position.
        transform.position = new Vector3(position.x, position.y + z, transform.position.z);
    }

    // do NOTHING
    public override void UpdateDirectionFacing(int directionFacing) {
    }
}
