/*
 * Runs the game in a console against a server. It uses STANDIN_SERVER as the address when that is
 * set, and otherwise starts a GameServer.Server and uses the address it returns. It then loads the
 * scene and reads one command per line until input ends or quit is given. Each command maps to an
 * Engine call; drag and pinch build synthetic touches and run one frame per touch phase.
 */
using System;
using System.Globalization;
using System.IO;
using StandIn;
using UnityEngine;

string serverBase = Environment.GetEnvironmentVariable("STANDIN_SERVER");
GameServer.Server server = null;
if (string.IsNullOrEmpty(serverBase))
{
	server = new GameServer.Server();
	serverBase = server.Start();
}
Engine.ServerBase = serverBase;
Engine.ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
Console.WriteLine("server: " + serverBase);
Console.WriteLine(Scene.Load() ? "ready" : "data not loaded");

string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
{
	// Splitting into at most two parts keeps everything after the command as one argument, so
	// "type name hello world" passes "name hello world" on to the type case.
	string[] words = line.Trim().Split(' ', 2);
	string arg = words.Length > 1 ? words[1].Trim() : "";
	switch (words[0])
	{
	case "show":
		Console.Write(Engine.Dump());
		break;
	case "click":
		Console.WriteLine(Engine.Tap(arg) ? "clicked " + arg : "no such object: " + arg);
		break;
	case "wait":
		// Number parses with the invariant culture, so "0.5" means half a second on any system
		// locale.
		Engine.Run(Number(arg));
		break;
	case "type":
		string[] field = arg.Split(' ', 2);
		Console.WriteLine(Engine.TypeText(field[0], field.Length > 1 ? field[1] : "") ? "typed into " + field[0] : "no such input: " + field[0]);
		break;
	case "drag":
		// One finger from the middle of the screen, moved by DX DY pixels.
		string[] by = arg.Split(' ');
		float x = Screen.width / 2, y = Screen.height / 2;
		Touches(TouchPhase.Began, new Vector2(x, y));
		Touches(TouchPhase.Moved, new Vector2(x + Number(by[0]), y + Number(by[1])));
		Touches(TouchPhase.Ended, new Vector2(x + Number(by[0]), y + Number(by[1])));
		break;
	case "pinch":
		// Two fingers 200 pixels apart across the middle, moved to DISTANCE apart.
		float middle = Screen.width / 2, height = Screen.height / 2, half = Number(arg) / 2;
		Touches(TouchPhase.Began, new Vector2(middle - 100, height), new Vector2(middle + 100, height));
		Touches(TouchPhase.Moved, new Vector2(middle - half, height), new Vector2(middle + half, height));
		Touches(TouchPhase.Ended, new Vector2(middle - half, height), new Vector2(middle + half, height));
		break;
	case "back":
		Engine.Back();
		break;
	case "quit":
		Engine.QuitRequested = true;
		break;
	case "":
		break;
	default:
		Console.WriteLine("commands: show, click NAME, type NAME TEXT, drag DX DY, pinch DISTANCE, wait SECONDS, back, quit");
		break;
	}
}
// server stays null when STANDIN_SERVER was given, so only a server started here is disposed.
server?.Dispose();

static float Number(string text)
{
	return float.Parse(text, CultureInfo.InvariantCulture);
}

static void Touches(TouchPhase phase, params Vector2[] positions)
{
	Touch[] touches = new Touch[positions.Length];
	for (int i = 0; i < positions.Length; i++)
	{
		// fingerId comes from the position's index, so the same finger keeps the same id through
		// Began, Moved and Ended.
		touches[i] = new Touch { fingerId = i, position = positions[i], phase = phase };
	}
	Engine.SetTouches(touches);
	// Each call sets the touches and runs exactly one frame, so every phase is seen in a frame of
	// its own.
	Engine.Frame();
}
