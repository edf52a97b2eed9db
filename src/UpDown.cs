/*
 * Bobs the object vertically on a sine of angle, which advances by speed degrees per second.
 */
using UnityEngine;

public class UpDown : MonoBehaviour 
{
	public float angle;
	public float startHeight;
	public float maxUpAndDown = -3;
	public float speed = 50f;
	private Vector3 newPosition;
	
	public float toDegrees = 0.017453292f;   //PI/180
	
	void Start ()
	{
		startHeight = transform.localPosition.y;
	}

	void Update ()
	{
		angle += speed * Time.deltaTime;
		if (angle > 270) angle -= 360;
		
		newPosition = transform.localPosition;
		// (1+sin)/2 runs from 0 to 1. For example, angle 90 gives the full maxUpAndDown, which is
		// -3 by default.
		newPosition.y = startHeight + maxUpAndDown*(1+Mathf.Sin(angle*toDegrees))/2;
		transform.localPosition = newPosition;
	}
}
