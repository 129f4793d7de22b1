// Example host: does the part of Unity and the Android app. It builds the scene in code, sends Start,
// then runs one frame for each line of standard input (see README).
using System;
using UnityEngine;

Camera main = new GameObject { tag = "MainCamera" }.AddComponent<Camera>();
Camera left = new GameObject { tag = "left" }.AddComponent<Camera>();
Camera right = new GameObject { tag = "right" }.AddComponent<Camera>();
left.depth = right.depth = -1;
MediaPlayerCtrl player = new GameObject().AddComponent<MediaPlayerCtrl>();
GameObject script = new GameObject();
script.AddComponent<MedaiPlayerSampleSphereGUI>().scrMedia = player;
script.SendMessage("Start");

for (string line; (line = Console.ReadLine()) != null;) {
	string[] w = line.Split(' ');
	Input.touches = new Touch[0];
	switch (w[0]) {
	case "state":
		player.state = Enum.Parse<MediaPlayerCtrl.MEDIAPLAYER_STATE>(w[1]);
		break;
	case "position":
		player.position = int.Parse(w[1]);
		break;
	case "duration":
		player.duration = int.Parse(w[1]);
		break;
	case "touch":
		Input.touches = new[] { new Touch { phase = Enum.Parse<TouchPhase>(w[1]), deltaPosition = new Vector2 { x = float.Parse(w[2]), y = float.Parse(w[3]) } } };
		break;
	default:
		script.SendMessage(w[0], w.Length > 1 ? w[1] : string.Empty);
		break;
	}
	script.SendMessage("Update");
	Vector3 e = script.transform.localEulerAngles;
	Console.WriteLine($"view: angles ({e.x}, {e.y}, {e.z}) depth main {main.depth} left {left.depth} right {right.depth} head {script.GetComponent<CardboardHead>() != null}");
}
