using UnityEngine;

public class SpikeSpawner : MonoBehaviour {
	
	public Transform spikeBall;
	public float spawnDelay;
	
	private float spawnDelayDeltaTime;

	// Use this for initialization
	void Start () 
	{
		spawnDelayDeltaTime = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		spawnDelayDeltaTime += Time.deltaTime;
		// Resetting to 0 drops leftover frame time, and a spawnDelay of 0 spawns every frame.
		if (spawnDelayDeltaTime >= spawnDelay) 
		{
			Instantiate(spikeBall, transform.position, transform.rotation);
			spawnDelayDeltaTime = 0;
		}

	}
}
