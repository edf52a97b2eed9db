/*
 * A rolling spike that holds a constant x velocity, hurts the player on contact and destroys
 * itself when it leaves the trigger named Water.
 */
using UnityEngine;

public class SpikeController : MonoBehaviour {
	
	public Direction direction;
	public float speed;
	
	private PlayerActionController playerActionController;
	private float spikeVelocityX;

	// Use this for initialization
	void Start () 
	{
		if (direction == Direction.DIRECTION_LEFT) 
		{
			spikeVelocityX = Vector3.left.x * speed;
		}
		else 
		{
			spikeVelocityX = Vector3.right.x * speed;
		}
		
		playerActionController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerActionController>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Only x is replaced, so vertical motion from physics is kept.
		Vector3 tmpVelocity = rigidbody.velocity;
		tmpVelocity.x = spikeVelocityX;
		rigidbody.velocity = tmpVelocity;
	}

	void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.layer == GameConstants.LAYER_PLAYER)
		{
				// Contact from any side costs one health, with no stomp check.
				PlayerMainController.getPlayerMainController().reduceHealth(1);
		}
	}

	void OnTriggerExit(Collider other)
	{	
		if (other.gameObject.name.Equals("Water"))
		{
			Destroy(gameObject);
		}
	}
}
