using UnityEngine;

public class ScareCrowController : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnCollisionEnter (Collision other)
	{
		if (other.gameObject.tag.Equals ("Player")) {
			// iTween RotateBy amounts are in full turns, so this is a quarter turn about y over 1
			// s.
			iTween.RotateBy (gameObject, iTween.Hash ("time", 1.0f, "amount", new Vector3 (0f, -0.25f, 0f)));
			// Becoming a trigger stops further collision callbacks, so it tips over only once.
			collider.isTrigger = true;	
		}
	}
}
