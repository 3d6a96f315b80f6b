// The start: Unity's player's part. It builds the scenes, boots into scene 0, then reads commands from
// standard input, one a line, and prints the screen after each.
using System;
using System.Globalization;
using UnityEngine;

Scenes.register ();
Player.boot ();
Console.WriteLine (Player.screen ());
string line;
while (!Player.quit && (line = Console.ReadLine ()) != null) {
	string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 3 && words [0] == "click")
		Player.click (float.Parse (words [1], CultureInfo.InvariantCulture), float.Parse (words [2], CultureInfo.InvariantCulture));
	else if (words.Length == 3 && words [0] == "press")
		Player.press (words [1], words [2]);
	else if (words.Length == 2 && words [0] == "wait")
		Player.wait (float.Parse (words [1], CultureInfo.InvariantCulture));
	else if (line.Trim () == "key escape")
		Player.key (KeyCode.Escape);
	else {
		Console.WriteLine ("commands: wait S, click X Y, press NAME METHOD, key escape");
		continue;
	}
	Console.WriteLine (Player.screen ());
}
