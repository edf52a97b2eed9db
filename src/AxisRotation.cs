/*
 * Rotates the object about axis by speed degrees every physics step.
 */
using UnityEngine;
public class AxisRotation : MonoBehaviour
{
	public Vector3 axis;
	public float speed = 0f;

	void Start()
	{
	}

	void FixedUpdate()
	{
		transform.Rotate(axis, speed);
	}

}
