using UnityEngine;

public class GoldPile : MonoBehaviour {

	private SpriteRenderer sprite;
	public int sortingOrder;

	// Use this for initialization
	void Start () {
		sprite = GetComponent<SpriteRenderer>();
		// Objects lower on screen get a higher sorting order and draw in front; the float y is
		// truncated toward zero.
		sortingOrder = (int)transform.position.y;
		sprite.sortingOrder = -sortingOrder;
	}

	
	// Update is called once per frame
	void Update () {
	}
}
