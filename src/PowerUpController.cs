/*
 * Handles pickups touched by this object. A magnet pickup enables the child Magnet's sphere
 * collider for the pickup's timer and updates the HUD. A mystery box starts its own animation and
 * removal, and adds or takes away score.
 */
using UnityEngine;

public class PowerUpController : MonoBehaviour {

	public static int NumMysteryBoxCollected ;
	private HUDController hudcontroller;
	private GameObject magnet;

	// Use this for initialization
	void Start () {
		NumMysteryBoxCollected = 0;
		hudcontroller = GameObject.Find("HUD").GetComponent<HUDController>();
		magnet=transform.Find("Magnet").gameObject;

		if (magnet != null) {
			magnet.GetComponent<SphereCollider>().enabled=false;
		}

	}



	void OnTriggerEnter(Collider other)
	{
	

		if(other.gameObject.tag=="MagnetPowerUp")
		{
			magnet.GetComponent<SphereCollider>().enabled=true;
			// Cancelling first lets a new magnet restart the full countdown, instead of an earlier
			// pending disable ending it early.
			CancelInvoke("DisableMagnet");
			Invoke("DisableMagnet",other.GetComponent<PowerUpTimer>().timer);
			hudcontroller.poweruptime=(int)other.GetComponent<PowerUpTimer>().timer;
			hudcontroller.ispowerupactive=true;
			hudcontroller.poweruptype="magnet";
			Destroy(other.gameObject);
			Debug.Log("Collision with magnet");
		}

		if(other.gameObject.tag=="MysteryBox")
		{
			other.gameObject.GetComponent<Animator>().enabled=true;
			other.gameObject.GetComponent<DestroyByTime>().enabled=true;
			int score=0;
			// The integer Range gives 0 to 9, and 0 to 7 are below 7.5, so 8 in 10 boxes add 10000
			// and the rest subtract it.
			float coin_box_prob =Random.Range(0,10);
			if(coin_box_prob<7.5)
			{
				score=10000;
			}
			else
			{
				score=-10000;
			}
			GameObject.Find("GameController").GetComponent<GameController>().addScore(score);
			NumMysteryBoxCollected++;
		}
	}

	private void DisableMagnet()
	{
		magnet.GetComponent<SphereCollider>().enabled=false;  
	}

}
