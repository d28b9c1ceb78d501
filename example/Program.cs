// The host's start: builds the scene, then reads commands from standard input until it ends.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Before the first command, Host.Build clears the engine, builds the scene and runs one frame, so
/// every Start has run. Input ends when ReadLine returns null at end of stream.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Host.Build();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Split into at most two parts, so everything after the first space stays one
			// argument: "click Spin Now" gives the name "Spin Now".
			string[] words = line.Trim().Split(' ', 2);
			string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
			switch (words[0])
			{
				case "click":
					if (!Host.Click(argument))
						Console.WriteLine("no button to click: " + argument);
					break;
				case "wait":
					// The invariant culture always reads "0.5" as half a second. A malformed
					// number throws here, and nothing catches it.
					Host.Wait(float.Parse(argument, CultureInfo.InvariantCulture));
					break;
				case "pause":
					Engine.Pause(true);
					break;
				case "resume":
					Engine.Pause(false);
					break;
				case "screen":
					Console.Write(Host.Screen());
					break;
				// An empty or all-space line leaves words[0] empty and is ignored silently.
				case "":
					break;
				default:
					Console.WriteLine("commands: click NAME, wait SECONDS, pause, resume, screen");
					break;
			}
		}
	}
}
