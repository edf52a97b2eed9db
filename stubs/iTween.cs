// A small working replacement for the iTween tweening library, not the library itself, written from
// the scripts' calls. Each tween is a component on its object that moves, turns or scales it evenly
// over its time, frame by frame, then sends oncomplete to the object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType { linear }

	private string tweenName, kind, onComplete;
	private float time, elapsed;
	private object target;
	private Vector3 from, to;
	private Quaternion fromRotation;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		start(target, "move", args, args["position"]);
	}

	// Moves part of the way at once: the share of the gap that this frame is of the time.
	public static void MoveUpdate(GameObject target, Hashtable args) {
		Vector3 position = (Vector3)args["position"];
		float share = Mathf.Clamp(Time.deltaTime / Convert.ToSingle(args["time"]), 0f, 1f);
		target.transform.position += (position - target.transform.position) * share;
	}

	public static void RotateTo(GameObject target, Vector3 eulers, float time) {
		start(target, "rotate", Hash("time", time), eulers);
	}

	public static void RotateAdd(GameObject target, Vector3 eulers, float time) {
		start(target, "add", Hash("time", time), eulers);
	}

	// The amount is in full turns.
	public static void RotateBy(GameObject target, Hashtable args) {
		start(target, "add", args, (Vector3)args["amount"] * 360f);
	}

	public static void ScaleBy(GameObject target, Hashtable args) {
		start(target, "scale", args, args["amount"]);
	}

	public static void Stop() {
		foreach (iTween tween in FindObjectsOfType<iTween>()) {
			tween.end();
		}
	}

	public static void Stop(GameObject target) {
		foreach (iTween tween in target.GetComponents<iTween>()) {
			tween.end();
		}
	}

	public static void StopByName(string name) {
		foreach (iTween tween in FindObjectsOfType<iTween>()) {
			if (tween.tweenName == name) {
				tween.end();
			}
		}
	}

	// A new tween of a kind ends the one of that kind already running on the object.
	private static void start(GameObject target, string kind, Hashtable args, object goal) {
		foreach (iTween running in target.GetComponents<iTween>()) {
			if (running.kind == kind) {
				running.end();
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.target = goal;
		tween.time = Convert.ToSingle(args["time"]);
		tween.tweenName = args["name"] as string;
		tween.onComplete = args["oncomplete"] as string;
	}

	private void end() {
		enabled = false;
		Destroy(this);
	}

	void Start() {
		fromRotation = transform.rotation;
		switch (kind) {
		case "move":
			from = transform.position;
			to = target is Transform ? ((Transform)target).position : (Vector3)target;
			break;
		case "scale":
			from = transform.localScale;
			to = Vector3.Scale(from, (Vector3)target);
			break;
		default:
			to = (Vector3)target;
			break;
		}
	}

	void Update() {
		float before = Mathf.Clamp(elapsed / time, 0f, 1f);
		elapsed += Time.deltaTime;
		float done = Mathf.Clamp(elapsed / time, 0f, 1f);
		switch (kind) {
		case "move":
			transform.position = Vector3.Lerp(from, to, done);
			break;
		case "scale":
			transform.localScale = Vector3.Lerp(from, to, done);
			break;
		case "rotate":
			transform.rotation = Quaternion.Lerp(fromRotation, Quaternion.Euler(to), done);
			break;
		case "add":
			transform.Rotate(to * (done - before));
			break;
		}
		if (done >= 1f) {
			end();
			if (onComplete != null) {
				gameObject.SendMessage(onComplete);
			}
		}
	}
}
