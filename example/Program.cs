// The start: plays the host's part. Loads "Menus", then runs the commands read from standard
// input, with frames at 30 a second.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {

	const float FRAME = 1f/30f;

	public static void Main(){
		// Scenes.Build is handed to the engine as the scene builder before any level is loaded.
		Engine.SceneBuilder = Scenes.Build;
		Application.LoadLevel("Menus");
		// The first frame loads the scene, the second starts its scripts.
		Engine.Frame(FRAME);
		Engine.Frame(FRAME);
		// Tracks whether a Touch was sent since the last lift, so a run of stick commands touches
		// once and afterwards only moves.
		bool touching = false;
		string line;
		while((line = Console.ReadLine()) != null){
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0){
				continue;
			}
			switch(words[0]){
			case "tap":
				// A tap needs an object name and a message name; with fewer words, or when Find
				// gives null, it prints the error and runs no frame.
				GameObject target = words.Length > 2 ? GameObject.Find(words[1]) : null;
				if(target == null){
					Console.WriteLine("no active object " + (words.Length > 1 ? words[1] : ""));
					continue;
				}
				target.SendMessage(words[2]);
				break;
			case "stick":
			case "lift":
				GameObject stick = GameObject.Find("Joystick");
				if(stick == null){
					// A hidden joystick ends the touch too, so the next stick command begins with
					// a fresh Touch.
					touching = false;
					Console.WriteLine("the joystick is hidden");
					continue;
				}
				CNJoystick joystick = stick.GetComponent<CNJoystick>();
				if(words[0] == "lift"){
					joystick.Lift();
					touching = false;
					break;
				}
				if(!touching){
					joystick.Touch();
					touching = true;
				}
				joystick.Move(new Vector2(Number(words[1]), Number(words[2])));
				break;
			case "key":
				Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				break;
			case "wait":
				// The frame after the switch counts as one, so "wait 1" gives Math.Round(30) = 30:
				// this loop runs 29 frames, then one more.
				for(int i = 1; i < Math.Round(Number(words[1])*30); i++){
					Engine.Frame(FRAME);
				}
				break;
			case "show":
				Console.WriteLine("level: " + Application.loadedLevelName);
				foreach(TextMesh text in UnityEngine.Object.FindObjectsOfType<TextMesh>()){
					Console.WriteLine("  " + text.name + ": " + text.text);
				}
				continue;
			default:
				Console.WriteLine("unknown command: " + line);
				continue;
			}
			// Show, unknown commands and failed taps or sticks continue above and so advance no
			// frame.
			Engine.Frame(FRAME);
		}
	}

	static float Number(string word){
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}
