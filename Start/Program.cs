using System;
using System.Globalization;
using System.IO;
using StandIn;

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
		Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
		break;
	case "type":
		string[] field = arg.Split(' ', 2);
		Console.WriteLine(Engine.TypeText(field[0], field.Length > 1 ? field[1] : "") ? "typed into " + field[0] : "no such input: " + field[0]);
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
		Console.WriteLine("commands: show, click NAME, type NAME TEXT, wait SECONDS, back, quit");
		break;
	}
}
server?.Dispose();
