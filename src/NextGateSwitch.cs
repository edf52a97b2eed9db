/*
 * A switch that opens its gate when a Player touches it while the gate is closed. buttonSprite[0]
 * shows the on state and buttonSprite[1] the off state. GateController calls
 * changeNextSwitchSprite to keep this sprite in step with the gate.
 */
using UnityEngine;
public class NextGateSwitch : MonoBehaviour {

	public Sprite[] buttonSprite;
	public GateController gateController;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag.Equals("Player")) 
		{	
			GetComponent<SpriteRenderer>().sprite = buttonSprite[0];
			
			if (gateController.getGateState() == Level3GateState.L3_GATE_CLOSED)
			{
				gateController.openGate();
			}
		}
	}
	
	void OnCollisionExit(Collision other)
	{	

	}

	public void changeNextSwitchSprite(bool isSwitchOn)
	{
		if (isSwitchOn) 
		{
			GetComponent<SpriteRenderer>().sprite = buttonSprite[0];
		}
		else
		{
			GetComponent<SpriteRenderer>().sprite = buttonSprite[1];
		}
	}
}
