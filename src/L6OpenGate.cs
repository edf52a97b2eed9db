using UnityEngine;

public class L6OpenGate : MonoBehaviour 
{
	/// <summary>
	/// The first move runs from the scene position to endPoint. startPoint is only used once
	/// toggleEndPoint has swapped the ends.
	/// </summary>
	public Vector3 startPoint;
	public Vector3 endPoint;
	public float timeDelay;
	private Vector3 startPosition;
	private Vector3 endPosition;
	
	private float progress;
	private bool isStart;
	private bool isAnimating;
	void Start () 
	{
		isStart = true;
		progress = 0.0f;
		isAnimating = false;
		startPosition = transform.position;
		endPosition = endPoint;
	}
	
	public void toggleEndPoint()
	{
		if (isStart)
		{
			startPosition = endPoint;
			endPosition = startPoint;
		}
		else
		{
			startPosition = startPoint;
			endPosition = endPoint;
		}
		isStart = !isStart;
		progress = 0.0f;
		isAnimating = true;
	}
	
	void Update () 
	{
		if (isAnimating)
		{
			// Progress per second is 1/timeDelay. For example, timeDelay 2 puts the gate halfway
			// after 1 s. Lerp clamps t to 1, so overshoot lands exactly on the end.
			progress += Time.deltaTime / timeDelay;
			transform.position = Vector3.Lerp(startPosition, endPosition, progress);
			if (progress >= 1.0f)
			{
				isAnimating = false;
			}
		}
	}
	
	/// <summary>
	/// progress is not reset here. Once the gate has arrived, a later call leaves it at the end
	/// and clears isAnimating on the next frame.
	/// </summary>
	public void startGateAnimating()
	{
		isAnimating = true;
	}
	
	public bool getIsAnimating()
	{
		return isAnimating;
	}
}
