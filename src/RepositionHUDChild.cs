/*
 * Once in Start, multiplies the world x position of each hudChild entry by how much wider the
 * camera view is than a fixed base aspect, leaving y unchanged.
 */
using UnityEngine;

public class RepositionHUDChild : MonoBehaviour {

	private float xMulValue;
	private float yMulValue;

	public GameObject[] hudChild;

	// Use this for initialization
	void Start () {
		float baseAspect = 1.4222223f;
		float orthographicHeight = 2 * camera.orthographicSize;
		float baseWidth = orthographicHeight * baseAspect;
		float width = orthographicHeight * camera.aspect;
		
		// The orthographic height cancels out, leaving camera.aspect / 1.4222223; at aspect
		// 1.7777778 this gives 1.25, moving a child at x = 2 to x = 2.5.
		xMulValue = width/baseWidth;
		yMulValue = 1;
		
		repositionHUDChild();
	}

	private void repositionHUDChild(){
		for(int i = 0; i < hudChild.Length; i++){
			GameObject child = hudChild[i];
			
			Vector3 childPos = child.transform.position;
			
			childPos.x*=xMulValue;
			childPos.y*=yMulValue;
			child.transform.position = childPos;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
