using UnityEngine;

public class RevivalCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag.Equals("Player")){
			// Saves this object's name; each later checkpoint touched overwrites it.
			PlayerPrefs.SetString("currRevivalCheckPoint", this.name);
		}
	}

}
