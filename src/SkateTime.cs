using UnityEngine;

/// <summary>
/// The skateboard pickup's riding time in seconds.
/// </summary>
public class SkateTime : MonoBehaviour {

	public int skateEndTime;

	public int getSkateEndTime() {
		return skateEndTime;
	}
}
