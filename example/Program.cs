// The host's part (what Unity does, and no more): starts the game server stand-in, loads the scene,
// runs frames in real time and takes lines from standard input:
//   send NAME [TEXT]   a notification, as the game's other screens would send it
//   click PATH         a touch on that object ("Main/UI Root/Panel/CardBrowser")
//   wait SECONDS       lets the game run that long
//   screen             prints the text screen
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

static class Program
{
	static void Main()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		using (new GameServer(port))
		{
			ApplicationVO.apiServer = "http://127.0.0.1:" + port + "/";
			UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Main"));
			Wait(0.5f);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string[] words = line.Trim().Split(new[] { ' ' }, 2);
				string rest = words.Length > 1 ? words[1] : null;
				// As Unity does with a script's exception: log it and go on.
				try
				{
					switch (words[0])
					{
						case "send":
							string[] note = rest.Split(new[] { ' ' }, 2);
							ApplicationFacade.Instance.SendNotification(note[0], note.Length > 1 ? note[1] : null);
							break;
						case "click":
							GameObject target = GameObject.Find(rest);
							if (target == null || !UICamera.Click(target)) Console.WriteLine("No touch on " + rest);
							break;
						case "wait":
							Wait(float.Parse(rest, CultureInfo.InvariantCulture));
							break;
						case "screen":
							Console.Write(Engine.Draw());
							break;
						case "":
							break;
						default:
							Console.WriteLine("Unknown command: " + line);
							break;
					}
				}
				catch (Exception e)
				{
					Debug.LogError(e);
				}
				Wait(Time.deltaTime);
			}
		}
	}

	static void Wait(float seconds)
	{
		for (float t = 0; t < seconds; t += Time.deltaTime)
		{
			Engine.Step();
			Thread.Sleep((int)(Time.deltaTime * 1000));
		}
	}
}
