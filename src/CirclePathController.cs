/*
 * Uses the trigger object's own name to pick its role on a loop track. Leaving Trigger_0 puts the
 * skateboard on its path, Trigger_1 draws two objects in the foreground and swaps the gates, and
 * Trigger_2 returns the board to normal movement.
 */
using UnityEngine;

public class CirclePathController : MonoBehaviour {
    public GameObject startGate;
    public GameObject[] backToFrontObject;
    public GameObject endGate;
	// Use this for initialization
	void Start () {
	
	}
	
    void OnTriggerExit(Collider other) {
        if(other.gameObject.tag.Equals("Player")) {
            PlayerSkateBoardController playerScript = (PlayerSkateBoardController)FindObjectOfType(typeof(PlayerSkateBoardController));
            if(playerScript == null) {
                return;
            }

            if(name.Equals("Trigger_0")) {
				playerScript.initSkateBoardState(SkateBoardStates.SKATE_FOLLOW_PATH);
				
			} if(name.Equals("Trigger_1")) {
                // backToFrontObject needs at least two entries.
                backToFrontObject[0].renderer.sortingLayerName = "ForeGround";
                backToFrontObject[1].renderer.sortingLayerName = "ForeGround";
                startGate.SetActive(false);
                endGate.SetActive(true);
			} else if(name.Equals("Trigger_2")) {
				playerScript.initSkateBoardState(SkateBoardStates.SKATE_MOVE);
			}
		}
	}
}
