/*
 * Drives Level1 with touches alone: finger 0 goes down and slides right, and finger 1 presses once
 * the chicken is within 11 units ahead of the player, then lifts. The loop ends after 1500 frames
 * or once the completion panel is findable, then prints the panel's three texts.
 */
using System;
using UnityEngine;

// The host's part: loads Level1 and plays it by touches only, printing the HUD once a second.
public static class Program {

	static string hearts() {
		int shown = 0;
		for(int i = 1; i <= 6; i++) {
			shown += GameObject.Find("HUD_Life" + i) != null ? 1 : 0;
		}
		return new string('*', shown);
	}

	public static void Main() {
		Host.Level("Level1", Level1.Build);
		PlayerPrefs.SetInt("currentLevel", 1);
		Application.LoadLevel("Level1");
		// LoadLevel takes effect at the end of this frame, so the touch below begins on the next
		// one, when the scene's scripts also get Start.
		Host.Frame();
		Host.Touch(0, 200f, 200f);
		Host.Frame();
		Host.Touch(0, 300f, 200f);
		bool jumped = false;
		for(int frame = 1; frame <= 1500 && GameObject.Find("LevelCompletion") == null; frame++) {
			Transform player = GameObject.Find("PlayerAction").transform;
			if(!jumped && GameObject.Find("Chicken").transform.position.x - player.position.x <= 11f) {
				jumped = true;
				Host.Touch(1, 1000f, 300f);
			} else if(jumped) {
				Host.Lift(1);
			}
			Host.Frame();
			if(frame % 50 == 0) {
				Console.WriteLine("time {0}  score {1}  hearts {2,-6}  x {3:F1}", GameObject.Find("HUD_Time").GetComponent<TextMesh>().text,
					GameObject.Find("HUD_Score").GetComponent<TextMesh>().text, hearts(), player.position.x);
			}
		}
		Host.Lift(0);
		Host.Frame();
		foreach(string name in new string[] { "Text_Score", "Text_Mysteries", "Text_Coins" }) {
			GameObject text = GameObject.Find(name);
			Console.WriteLine("{0}: {1}", name, text == null ? "(no completion panel)" : text.GetComponent<TextMesh>().text);
		}
	}
}
