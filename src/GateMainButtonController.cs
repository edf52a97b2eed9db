/*
 * A floor button that opens or closes a chain of gates, one gate at a time. A Player touching it
 * schedules openGate every 5 seconds, and an Enemy schedules closeGate instead. Each touch first
 * cancels both schedules, and leaving cancels them too. Gates open in array order and close in
 * reverse order.
 */
using UnityEngine;

public class GateMainButtonController : MonoBehaviour {
	public Sprite[] buttonSprite;
	public GateController[] gateController;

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
			CancelInvoke("openGate");
			CancelInvoke("closeGate");
			InvokeRepeating("openGate", 0.1f, 5.0f);
		}
		else if (other.gameObject.tag.Equals("Enemy"))
		{
			GetComponent<SpriteRenderer>().sprite = buttonSprite[0];
			CancelInvoke("openGate");
			CancelInvoke("closeGate");
			InvokeRepeating("closeGate", 0.1f, 5.0f);
		}
	}
	
	void OnCollisionExit(Collision other)
	{
		if (other.gameObject.tag.Equals("Player")) 
		{	
			GetComponent<SpriteRenderer>().sprite = buttonSprite[1];
			CancelInvoke("openGate");
			CancelInvoke("closeGate");
		}
		else if (other.gameObject.tag.Equals("Enemy"))
		{
			GetComponent<SpriteRenderer>().sprite = buttonSprite[1];
			CancelInvoke("openGate");
			CancelInvoke("closeGate");
		}
	}

	void openGate()
	{
		// Skips opened gates, opens the first closed one and stops at one still opening. A closing
		// gate matches no branch, so it is skipped as well.
		for (int index = 0; index < gateController.Length; index++)
		{
			if (gateController[index].getGateState() == Level3GateState.L3_GATE_CLOSED)
			{
				gateController[index].openGate();
				break;
			}
			else if (gateController[index].getGateState() == Level3GateState.L3_GATE_OPENING)
			{
				break;
			}
			else if (gateController[index].getGateState() == Level3GateState.L3_GATE_OPENED)
			{
				continue;
			}
		}
	}

	void closeGate()
	{
		// Mirrors openGate from the end. For example, with gates A, B and C all opened, successive
		// calls close C, then B once C has finished closing, then A.
		for (int index = gateController.Length - 1; index >= 0; index--)
		{
			if (gateController[index].getGateState() == Level3GateState.L3_GATE_OPENED)
			{
				gateController[index].closeGate();
				break;
			}
			else if (gateController[index].getGateState() == Level3GateState.L3_GATE_CLOSING)
			{
				break;
			}
			else if (gateController[index].getGateState() == Level3GateState.L3_GATE_CLOSED)
			{
				continue;
			}
		}
	}
}
