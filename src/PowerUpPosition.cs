/*
 * Places this object at a random PowerUpSpawn point that has no collider within 3 units, drawing
 * one new index per frame until a free point is found.
 */
using UnityEngine;

public class PowerUpPosition : MonoBehaviour {
	public GameObject[] spawnpoints ;
	private int randomnumber;
	// Use this for initialization
	void Start () {
		spawnpoints=GameObject.FindGameObjectsWithTag("PowerUpSpawn");
		randomnumber=RandomGenerator();
		Debug.Log(randomnumber);

	}

	void Update () 
	{
		// Index 0 is redrawn before use.
		if(randomnumber==0)
		{
			randomnumber=RandomGenerator();
		}

		if(Physics.CheckSphere(spawnpoints[randomnumber].transform.position,3F))
		{
			Debug.Log("Another collider Exists");
			randomnumber=RandomGenerator();
		}
		else
		{

			gameObject.transform.position= new Vector3(spawnpoints[randomnumber].transform.position.x,spawnpoints[randomnumber].transform.position.y,0F);
			// Disabling the component stops Update, so the position is chosen only once.
			enabled = false;
		}
	}

	private int RandomGenerator()
	{
		Debug.Log("RandomGen called");
		randomnumber=Random.Range(0,spawnpoints.Length);
		return randomnumber;
	}

}
