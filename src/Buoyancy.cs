/*
 * Makes a rigidbody float on a flat water level by sampling its collider into local-space points,
 * each of which gets an equal share of the buoyant force. Start briefly resets the transform to
 * the origin with no rotation so the collider bounds line up with the local axes. It adds a
 * MeshCollider and Rigidbody if missing, samples the points, restores the transform, merges points
 * down to voxelsLimit and then splits the force across the points that remain. Each FixedUpdate
 * maps every point to world space and pushes at any point whose lower edge is below the water,
 * adding velocity damping.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System;


[AddComponentMenu("Physics/Buoyancy")]
public class Buoyancy : MonoBehaviour
{
	/// <summary>
	/// Scales the damping force, which is -pointVelocity * 0.1 * mass, so it grows with both speed
	/// and mass.
	/// </summary>
	private const float DAMPFER = 0.1f;
	/// <summary>
	/// Also used as the ray length and start offset in PointIsInsideMeshCollider.
	/// </summary>
	private const float WATER_DENSITY = 1000f;
	
	/// <summary>
	/// Start derives volume as mass / density, so buoyancy depends on this ratio and not on mesh
	/// size: mass 1 and density 500 give volume 0.002 and, with gravity -9.81, a total upward force
	/// of 19.62, about twice the weight.
	/// </summary>
	public float density = 500;
	/// <summary>
	/// Sampling places slicesPerAxis cubed points in the bounds, for example 8 when this is 2.
	/// </summary>
	public int slicesPerAxis = 2;
	/// <summary>
	/// WeldPoints merges the nearest points until no more than this many remain.
	/// </summary>
	public int voxelsLimit = 16;

	/// <summary>
	/// Mark this object as concave if it has concave mesh collider. 
	/// </summary>
	public bool isConcave;
	
	public float waterLevel = -10.5f;
	/// <summary>
	/// Smallest bounds size divided by 2 * slicesPerAxis: bounds of 2 x 1 x 4 with 2 slices give 1
	/// / 4 = 0.25.
	/// </summary>
	float voxelHalfHeight;
	Vector3 localArchimedesForce;
	List<Vector3> voxels;
	bool isMeshCollider;

	/// <summary>
	/// Holds world position and applied force pairs, cleared and refilled on every FixedUpdate.
	/// </summary>
	List<Vector3[]> forces;
	
	void Start()
	{
		forces = new List<Vector3[]>();
	
		Quaternion currentRotation = transform.rotation;
		Vector3 currentPosition = transform.position;
		// With no rotation and a zero position, the world-space collider bounds match the local
		// axes, so the sampled points map back to local space correctly.
		transform.rotation = Quaternion.identity;
		transform.position = Vector3.zero;

		if (transform.collider == null)
			gameObject.AddComponent<MeshCollider>();
		isMeshCollider = this.GetComponent<MeshCollider>() != null;

		Bounds bounds = transform.collider.bounds;
		if (bounds.size.x < bounds.size.y)
			voxelHalfHeight = bounds.size.x;
		else
			voxelHalfHeight = bounds.size.y;
		if (bounds.size.z < voxelHalfHeight)
			voxelHalfHeight = bounds.size.z;
		voxelHalfHeight /= 2 * slicesPerAxis;

		if (transform.rigidbody == null)
			gameObject.AddComponent<Rigidbody>();
		// The first vector is always zero, so the centre of mass is the bounds centre converted to
		// local space.
		rigidbody.centerOfMass = new Vector3(0, -bounds.extents.y * 0f, 0) + transform.InverseTransformPoint(bounds.center);

		// The raycast inside test runs only for a MeshCollider marked concave; otherwise every
		// grid point is kept.
		voxels = SliceIntoVoxels(isMeshCollider && isConcave);

		transform.rotation =currentRotation;
		transform.position = currentPosition;

		float volume = rigidbody.mass / density;
		// Merging happens before the force is split below, so voxels.Count is already the final
		// divisor.
		WeldPoints(voxels, voxelsLimit);

		float archimedesForceMagnitude = WATER_DENSITY * Mathf.Abs(Physics.gravity.y) * volume;
		localArchimedesForce = new Vector3(0, archimedesForceMagnitude, 0) / voxels.Count;
	}
	
	
	/**
	* Fill object into voxels
	*/
	List<Vector3> SliceIntoVoxels(bool concave)
	{
		List<Vector3> list = new List<Vector3>(this.slicesPerAxis * this.slicesPerAxis * this.slicesPerAxis);
		if (concave)
		{
			MeshCollider collider = GetComponent<MeshCollider>();
			bool convex = collider.convex;
			// The raycasts must hit the real mesh and not its convex hull; the previous flag is
			// put back at the end.
			collider.convex = false;
			Bounds bounds = transform.collider.bounds;
			for (int x = 0; x < slicesPerAxis; x++)
			{
				for (int y = 0; y < slicesPerAxis; y++)
				{
					for (int z = 0; z < slicesPerAxis; z++)
					{
						// Points sit at cell centres: min.x -1, size 2 and 2 slices give x values
						// of -0.5 and 0.5.
						float pX = bounds.min.x + bounds.size.x / slicesPerAxis * (0.5f + x);
						float pY = bounds.min.y + bounds.size.y / slicesPerAxis * (0.5f + y);
						float pZ = bounds.min.z + bounds.size.z / slicesPerAxis * (0.5f + z);

						Vector3 point = transform.InverseTransformPoint(new Vector3(pX, pY, pZ));

						if (PointIsInsideMeshCollider(collider, point))
							list.Add(point);
					}
				}
			}

			// Falls back to the bounds centre so the list always has at least one point.
			if (list.Count == 0)
				list.Add(bounds.center);

			collider.convex = convex;
		}
		else
		{
			Bounds bounds = GetComponent<Collider>().bounds;

			for (int x = 0; x < slicesPerAxis; x++)
			{
				for (int y = 0; y < slicesPerAxis; y++)
				{
					for (int z = 0; z < slicesPerAxis; z++)
					{
						float pX = bounds.min.x + bounds.size.x / slicesPerAxis * (0.5f + x);
						float pY = bounds.min.y + bounds.size.y / slicesPerAxis * (0.5f + y);
						float pZ = bounds.min.z + bounds.size.z / slicesPerAxis * (0.5f + z);

						Vector3 point = transform.InverseTransformPoint(new Vector3(pX, pY, pZ));

						list.Add(point);
					}
				}
			}
		}

		return list;
	}
	
	static bool PointIsInsideMeshCollider(Collider c, Vector3 p)
	{
		Vector3[] directions = new Vector3[] { Vector3.up, Vector3.down, Vector3.left, Vector3.right, Vector3.forward, Vector3.back };
		RaycastHit hit;
		foreach (var direction in directions)
		{
			// Each ray starts 1000 units out and is 1000 units long, so it ends exactly at p. The
			// point counts as inside only if all six rays hit the collider before reaching it.
			if (!c.Raycast(new Ray(p - direction * WATER_DENSITY, direction), out hit, WATER_DENSITY))
				return false;
		}
		return true;
	}
	
	static void FindClosestPoints(IList<Vector3> list, out int firstIndex, out int secondIndex)
	{
		float minDistance = float.MaxValue;
		float maxDistance = float.MinValue;
		firstIndex = 0;
		secondIndex = 1;
		// Checks every pair with i < j and keeps the nearest pair. With fewer than two points it
		// returns the defaults 0 and 1.
		for (int i = 0; i < list.Count - 1; i++)
		{
			for (int j = i + 1; j < list.Count; j++)
			{
				float distance = Vector3.Distance(list[i], list[j]);
				if (distance < minDistance)
				{
					minDistance = distance;
					firstIndex = i;
					secondIndex = j;
				}
				if (distance > maxDistance)
					maxDistance = distance;
			}
		}
	}
	
	static void WeldPoints(IList<Vector3> list, int targetCount)
	{
		// Lists with two or fewer points, or a target below 2, are left as they are.
		if (list.Count <= 2 || targetCount < 2)
			return;

		// Each pass swaps the closest pair for its midpoint, so 8 points with a limit of 6 take
		// two passes.
		while (list.Count > targetCount)
		{
			int firstClosest;
			int secondClosest;
			FindClosestPoints(list, out firstClosest, out secondClosest);

			Vector3 newPoint = (list[firstClosest] + list[secondClosest]) * 0.5f;

			// secondClosest is always the larger index, so removing it first leaves firstClosest
			// pointing at the same element.
			list.RemoveAt(secondClosest);
			list.RemoveAt(firstClosest);
			list.Add(newPoint);
		}
	}

	float GetWaterLevel(float x, float z)
	{
		// x and z are ignored, so the water surface is flat.
		return waterLevel;
	}

	public void setWaterLevel(float value)
	{
		waterLevel = value;
	}

	/**
	* Calculate physics
	*/
	void FixedUpdate()
	{
		forces.Clear();
		foreach (var voxel in voxels)
		{
			Vector3 wp = transform.TransformPoint(voxel);
			float wl = GetWaterLevel(wp.x, wp.z);

			// A point counts as submerged once its centre minus voxelHalfHeight is below the
			// water.
			if (wp.y - voxelHalfHeight < wl)
			{
				// k is the submerged fraction of the point's height, clamped to 0 to 1. With half
				// height 0.25, water at 0 and wp.y at -0.1, k = 0.1 / 0.5 + 0.5 = 0.7, and sqrt(k)
				// is about 0.84 of the full share.
				float k = (wl - wp.y) / (2 * voxelHalfHeight) + 0.5f;
				if (k > 1)
					k = 1;
				else if (k < 0)
					k = 0;


				// Damping is applied in full to every submerged point, whatever the value of k.
				Vector3 localDamping = -rigidbody.GetPointVelocity(wp) * DAMPFER * rigidbody.mass;
				Vector3 force = localDamping + Mathf.Sqrt(k) * localArchimedesForce;
				rigidbody.AddForceAtPosition(force, wp);
				forces.Add(new Vector3[] { wp, force });
			}
		}

	}
}
