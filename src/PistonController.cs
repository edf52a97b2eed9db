/*
 * Drives a piston Animator from a pressure switch. While a collider touches the switch, Run plays
 * on into End. On the player leaving, the animation freezes and DelayTime later resetPosition
 * plays it back by reversing the speed. Update sets the Start and End bools when Run or ReverseRun
 * reaches normalized time 0.95 or above, or 0.05 or below. Start hashes the state paths once, and
 * they are compared with stateInfo.nameHash.
 */
using UnityEngine;

public class PistonController : MonoBehaviour 
{
	public Animator animator;
	private AnimatorStateInfo stateInfo;
	private int startStateHash;
	private int runStateHash;
	private int endStateHash;
	private int reverseStateHash;
	
	public float DelayTime;
	
	private bool isSwitchPushed = false;
	void Start () 
	{
		startStateHash = Animator.StringToHash("Base Layer.Start");
		runStateHash = Animator.StringToHash("Base Layer.Run");
		endStateHash = Animator.StringToHash("Base Layer.End");
		reverseStateHash = Animator.StringToHash("Base Layer.ReverseRun");
	}
	
	private void changeAnimatorSpeed(float speed)
	{
		animator.speed = speed;
	}
	
	void Update () 
	{
		// Read fresh each frame, since the speed and state change between calls.
		stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		if (isSwitchPushed)
		{
			// While pressed, Run nearing its end moves on to End, and ReverseRun played back to
			// its start also moves to End at normal speed.
			if (stateInfo.normalizedTime >= 0.95f && stateInfo.nameHash == runStateHash)
			{
				animator.SetBool("End", true);
			}
			else if (stateInfo.normalizedTime <=0.05f && stateInfo.nameHash == reverseStateHash)
			{
				animator.SetBool("End", true);
				changeAnimatorSpeed(1.0f);
			}
		}
		else
		{
			// While released, Run played backwards to its start sets Start and restores forward
			// speed.
			if (stateInfo.normalizedTime <=0.05f && stateInfo.nameHash == runStateHash)
			{
				animator.SetBool("Start", true);
				changeAnimatorSpeed(1.0f);
			}
			else if (stateInfo.normalizedTime >= 0.95f && stateInfo.nameHash == reverseStateHash)
			{
				animator.SetBool("Start", true);
			}
		}
	}
	
	void OnCollisionEnter(Collision other)
	{
		// Set for any collider, while only the player reaches the animator changes below.
		isSwitchPushed = true;
		stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		if (other.gameObject.tag.Equals("Player"))
		{
			// Pressing again cancels a pending return.
			CancelInvoke("resetPosition");
			if (stateInfo.nameHash == startStateHash)
			{
				animator.SetBool("Start", false);
			}
			else if (stateInfo.nameHash == runStateHash)
			{
				changeAnimatorSpeed(1.0f);
			}
			else if (stateInfo.nameHash == reverseStateHash)
			{
				// A negative speed plays ReverseRun backwards, so the piston heads out again.
				changeAnimatorSpeed(-1.0f);
			}
		}
	}
	
	void OnCollisionExit(Collision other)
	{
		stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		if (other.gameObject.tag.Equals("Player"))
		{
			if (stateInfo.nameHash == runStateHash)
			{
				changeAnimatorSpeed(0.0f);
				// Freezes the piston where it is and starts the return after DelayTime.
				Invoke("resetPosition", DelayTime);
			}
			else if (stateInfo.nameHash == endStateHash)
			{
				changeAnimatorSpeed(0.0f);
				Invoke("resetPosition", DelayTime);
			}
		}
		// Cleared when any collider leaves.
		isSwitchPushed = false;
	}
	
	private void resetPosition()
	{
		stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		// Run reverses, End clears its bool and resumes, and ReverseRun plays forward.
		if (stateInfo.nameHash == runStateHash)
		{
			changeAnimatorSpeed(-1.0f);
		}
		else if (stateInfo.nameHash == endStateHash)
		{
			animator.SetBool("End", false);
			changeAnimatorSpeed(1.0f);
		}
		else if (stateInfo.nameHash == reverseStateHash)
		{
			changeAnimatorSpeed(1.0f);
		}
	}
}
