// The example: builds the scene, starts the game as the engine and the device would (one frame,
// then the device's DeviceLanguages message with the language given as the first argument,
// default "en"), then reads commands from standard input, one a line, until EOF or "quit".
using System;
using UnityEngine;

public static class Program
{
	const string Usage = "commands: send OBJECT METHOD [ARG] | open StageModeCell LEVEL INDEX ISLOCK STARS | scene UI_NAME | wait SECONDS | net on|off | show | quit";

	public static void Main(string[] args)
	{
		Scene.Build();
		Console.WriteLine("> start");
		Engine.Frame();
		Console.WriteLine("> send Setup DeviceLanguages " + (args.Length > 0 ? args[0] : "en"));
		Scene.Send("Setup", "DeviceLanguages", args.Length > 0 ? args[0] : "en");
		Console.WriteLine("Language " + Singleton<LanguageMgr>.Instance.LanguageType);

		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			try
			{
				Run(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e)
			{
				Console.WriteLine("Exception in command: " + e);
			}
		}
	}

	static void Run(string[] w)
	{
		switch (w[0])
		{
		case "send" when w.Length >= 3:
			Scene.Send(w[1], w[2], w.Length > 3 ? string.Join(" ", w[3..]) : null);
			break;
		case "open" when w.Length >= 2:
			Scene.Open(w[1], w[2..]);
			break;
		case "scene" when w.Length == 2:
			Scene.Change((GameData.UI_SCENE)Enum.Parse(typeof(GameData.UI_SCENE), w[1]));
			break;
		case "wait" when w.Length == 2:
			Engine.Run(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture));
			break;
		case "net" when w.Length == 2:
			Application.internetReachability = w[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
			break;
		case "show":
			Console.Write(Scene.Show());
			break;
		default:
			Console.WriteLine(Usage);
			break;
		}
	}
}
