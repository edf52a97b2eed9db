/*
 * Drives one gate through closed, opening, opened and closing states by setting Animator bools and
 * polling the current animation state each frame. openGate and closeGate set the transitional
 * state and update the neighbouring switches' sprites. Update then moves the gate to opened near
 * the end of the Run state, enabling the next switch. Near the end of ReverseRun it moves the gate
 * to closed and swaps the isClose and isStart bools.
 */
using UnityEngine;

public class GateController : MonoBehaviour {

	public GameObject prevGateSwitch;
	public GameObject nextGateSwitch;

	private Level3GateState gateState;
	private Animator animator;
	private AnimatorStateInfo stateInfo;
	private int runStateHash;
	private int reverseStateHash;
	
	// Use this for initialization
	void Start () 
	{
		gateState = Level3GateState.L3_GATE_CLOSED;
		animator = GetComponent<Animator>();
		runStateHash = Animator.StringToHash ("Base Layer.Run");
		reverseStateHash = Animator.StringToHash ("Base Layer.ReverseRun");
	}
	
	// Update is called once per frame
	void Update () 
	{	
		// Only layer 0 is checked. A normalizedTime close to 1 (0.95 for Run, 0.98 for ReverseRun)
		// is treated as the animation having finished.
		stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		if (stateInfo.nameHash == runStateHash) 
		{
			if(stateInfo.normalizedTime >= 0.95f)
			{
				gateState = Level3GateState.L3_GATE_OPENED;
				if (nextGateSwitch != null) 
				{
					nextGateSwitch.SetActive(true);
				}
			}
		}
		else if (stateInfo.nameHash == reverseStateHash) 
		{
			if(stateInfo.normalizedTime >= 0.98f)
			{
				gateState = Level3GateState.L3_GATE_CLOSED;
				animator.SetBool("isClose", false);
				animator.SetBool("isStart", true);
			}
		}
	}

	public void openGate()
	{
		animator.SetBool("isStart", false);
		if (prevGateSwitch) 
		{
			prevGateSwitch.GetComponent<NextGateSwitch>().changeNextSwitchSprite(true);
		}
		gateState = Level3GateState.L3_GATE_OPENING;
	}

	public void closeGate()
	{
		animator.SetBool("isClose", true);
		if (nextGateSwitch != null) 
		{
			nextGateSwitch.SetActive(false);
			nextGateSwitch.GetComponent<NextGateSwitch>().changeNextSwitchSprite(false);
		}

		if (prevGateSwitch) 
		{
			prevGateSwitch.GetComponent<NextGateSwitch>().changeNextSwitchSprite(false);
		}
		gateState = Level3GateState.L3_GATE_CLOSING;
	}

	public Level3GateState getGateState()
	{
		return gateState;
	}

}
