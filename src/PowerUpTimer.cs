using UnityEngine;

public class PowerUpTimer : MonoBehaviour {
	/// <summary>
	/// Seconds a magnet stays on after pickup.
	/// </summary>
	public float timer=10F;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
