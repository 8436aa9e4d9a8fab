using UnityEngine;

/// <summary>
/// Sits on a hazard and may drop one of its pickups where the hazard was shot.
/// </summary>
public class ItemSpawn : MonoBehaviour {
	public GameObject[] items;			//<<CALLED IN INSPECTOR: the pickups this hazard may drop
	public float dropChance = 0.1f;		//<<CALLED IN INSPECTOR: 0 never drops, 1 always drops

	void Start () {
	
	}

	// Drops one item, picked at random, when Random.value falls within the drop chance.
	public void spawnItem(Vector3 position, Quaternion rotation){
		if(items.Length > 0 && Random.value < dropChance){
			Instantiate(items[Random.Range(0, items.Length)], position, rotation);
		}
	}

	void Update () {
	
	}
}
