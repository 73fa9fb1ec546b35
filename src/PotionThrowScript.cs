using UnityEngine;

/// <summary>
/// On the "Pause" object. Throws the poison potion onto the tile the player faces, where an enemy
/// touched by it is poisoned (Enemy_v2 checks the "Projectile" tag); the callers spend the potion.
/// </summary>
public class PotionThrowScript : MonoBehaviour {

	public GameObject potion;

	public void PotionThrow () {
		GameObject player = GameObject.Find ("player(Clone)");
		Vector3 target = player.transform.position;
		string faceing = player.GetComponent<Controls> ().faceing;
		// A tile is 16 units.
		if (faceing == "up") {
			target.y = target.y + 16;
		}
		if (faceing == "down") {
			target.y = target.y - 16;
		}
		if (faceing == "left") {
			target.x = target.x - 16;
		}
		if (faceing == "right") {
			target.x = target.x + 16;
		}
		GameObject thrown = Instantiate (potion, target, player.transform.rotation);
		Destroy (thrown, 0.5f);
	}
}
