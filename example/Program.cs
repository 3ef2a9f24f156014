using System;
using System.Globalization;
using UnityEngine;

// The start: builds the scene named on the command line (main, samples or adstest), loads it in the
// engine stand-in and plays it from typed commands, one frame after each.
Host.Load(Scenes.Build(args.Length > 0 ? args[0] : "main"));
Host.Frame();
string line;
while ((line = Console.ReadLine()) != null) {
	var words = line.Trim().Split(' ', 2);
	var argument = words.Length > 1 ? words[1].Trim() : null;
	switch (words[0]) {
		case "click": Host.Click(argument); break;
		case "wait": Host.Run(float.Parse(argument, CultureInfo.InvariantCulture)); break;
		case "show": Console.Write(Host.Show(argument)); break;
		case "background": Host.Pause(true); break;
		case "foreground": Host.Pause(false); break;
		case "quit": return;
		default: Console.WriteLine("commands: click NAME, wait SECONDS, show [NAME], background, foreground, quit"); break;
	}
	Host.Frame();
}
