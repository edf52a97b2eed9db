/*
 * Base class for the play tests. Its constructor resets the engine host, and its static helpers
 * load a level through Level1.Build, read HUD text and audio sources, and turn touches, frames and
 * timed runs into walks, jumps, clicks, hits and stomps. Test parallelization is turned off for
 * the whole assembly because every test shares the one host, its prefs and its scene.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine and builds its level with the example's builder.
/// </summary>
public abstract class Play {

	protected Play() {
		Host.Reset();
	}

	/// <summary>
	/// Registers the builder under the name, loads it, and runs two frames so start-up code has
	/// placed the player and HUD. It returns PlayerAction, or null if no such object is active.
	/// </summary>
	protected static GameObject level(string name = "Level1") {
		Host.Level(name, Level1.Build);
		Application.LoadLevel(name);
		Host.Frame();
		Host.Frame();
		return GameObject.Find("PlayerAction");
	}

	protected static T find<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static string text(string name) {
		return find<TextMesh>(name).text;
	}

	/// <summary>
	/// Index 0 of the SoundManager sources is taken as music and index 1 as effects, so their order
	/// on the object matters.
	/// </summary>
	protected static AudioSource music { get { return GameObject.Find("SoundManager").GetComponents<AudioSource>()[0]; } }
	protected static AudioSource effects { get { return GameObject.Find("SoundManager").GetComponents<AudioSource>()[1]; } }

	protected static void soundOn() {
		PlayerPrefs.SetInt("music", 1);
		PlayerPrefs.SetInt("sound", 1);
	}

	protected static void hurt(int value) {
		PlayerMainController.getPlayerMainController().reduceHealth(value);
	}

	protected static int hearts() {
		int shown = 0;
		// Counts HUD_Life1 to HUD_Life6 that can still be found. A lost heart is hidden, so Find
		// misses it.
		for(int i = 1; i <= 6; i++) {
			shown += GameObject.Find("HUD_Life" + i) != null ? 1 : 0;
		}
		return shown;
	}

	// Touches the screen where the camera shows the object.
	protected static void press(string name, string camera = "Camera_HUD") {
		Vector3 point = find<Camera>(camera).WorldToScreenPoint(GameObject.Find(name).transform.position);
		Host.Touch(5, point.x, point.y);
		Host.Frame();
	}

	protected static void release() {
		Host.Lift(5);
		Host.Frame();
	}

	protected static void click(string name, string camera = "Camera_HUD") {
		press(name, camera);
		release();
	}

	protected static void walk(float seconds, float drag = 100f) {
		// Finger 0 goes down at (200, 200) for one frame, then moves by drag pixels and is held
		// for the given seconds. It stays down afterwards until lifted.
		Host.Touch(0, 200f, 200f);
		Host.Frame();
		Host.Touch(0, 200f + drag, 200f);
		Host.Run(seconds);
	}

	protected static void jump() {
		// Finger 1 taps at (1000, 300), down for one frame and up for one, apart from finger 0.
		Host.Touch(1, 1000f, 300f);
		Host.Frame();
		Host.Lift(1);
		Host.Frame();
	}

	// Runs frames until the condition holds, for at most the given seconds.
	protected static bool until(System.Func<bool> done, float seconds = 5f) {
		// Counts 0.02 s per frame, so one second allows about 50 frames. It returns the
		// condition's final value.
		for(float t = 0f; t < seconds && !done(); t += 0.02f) {
			Host.Frame();
		}
		return done();
	}

	// Drops the player onto the top of the object and waits for it to bounce off.
	protected static bool stomp(GameObject player, GameObject target) {
		player.transform.position = target.transform.position + new Vector3(0f, 1.6f, 0f);
		player.rigidbody.velocity = Vector3.zero;
		return until(() => player.rigidbody.velocity.y > 5f, 1f);
	}

	protected static GameObject solid(string name, float x, float y, float width, int layer, string tag = "Untagged") {
		GameObject o = Level1.make(name, x, y);
		Level1.body<BoxCollider>(o, layer).size = new Vector3(width, 1f, 1f);
		o.tag = tag;
		return o;
	}

	protected static GameObject trigger(string name, float x, float y, string tag = "Untagged") {
		GameObject o = Level1.make(name, x, y);
		Level1.body<BoxCollider>(o, 0, true);
		o.tag = tag;
		return o;
	}
}
