/*
 * Slides the gate to endPoint over timeDelay seconds when a Player touches this switch. Six
 * seconds later it slides the gate back toward startPoint. isSwitchOn ignores further touches
 * until that reset.
 */
using UnityEngine;

public class GateOpen : MonoBehaviour {

	public GameObject gate;
	public Vector3 startPoint;
	public Vector3 endPoint;
	public float timeDelay;

	private bool isSwitchOn;
	private Vector3 startPosition;
	private Vector3 endPosition;
	private float progress;
	private bool isGateAnimate;

	// Use this for initialization
	void Start () {
		isSwitchOn = false;
		progress = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (isGateAnimate) 
		{
			progress += Time.deltaTime/timeDelay;
			gate.transform.position = Vector3.Lerp (startPosition, endPosition, progress);
			if (progress >= 1.0f) 
			{
				isGateAnimate = false;
				progress = 0;
			}
		}
	}

	void OnCollisionEnter(Collision other)
	{
		if (isSwitchOn) return;

		if (other.gameObject.tag.Equals("Player")) 
		{	
			isSwitchOn = true;
			isGateAnimate = true;

			// Starting from the gate's current position means a touch during the return slide
			// continues from wherever the gate is.
			startPosition = gate.transform.position;
			endPosition = endPoint;
			progress = 0;

			Invoke("resetSwitch", 6.0f);
		}
	}

	void resetSwitch()
	{
		Debug.Log ("resetSwitch: ");
		isSwitchOn = false;
		progress = 0;

		startPosition = gate.transform.position;
		endPosition = startPoint;
		isGateAnimate = true;
	}
}
