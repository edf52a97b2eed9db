/*
 * Translates the object by axis times speed every physics step, in local space.
 */
using UnityEngine;
public class AxisMovement : MonoBehaviour
{
    public Vector3 axis;
    public float speed = 0f;

	void Start()
    {
	}

	void FixedUpdate()
	{
		transform.Translate( axis * speed);

	}

}
