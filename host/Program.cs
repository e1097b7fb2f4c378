using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace RENNETRA.Host
{
	/// <summary>
	/// The program's start, doing Unity's part: registers the scenes, loads the splash scene and
	/// runs the engine loop in real time, taking typed commands between frames.
	/// </summary>
	public static class Program
	{
		private const float FrameSeconds = 1f / 30f;

		public static void Main(string[] args)
		{
			BlockingCollection<string> lines = new BlockingCollection<string>();
			new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null)
				{
					lines.Add(line);
				}
				lines.Add("quit");
			}) { IsBackground = true }.Start();

			Stopwatch clock = Stopwatch.StartNew();
			double lastFrame = 0;
			Commands.RunFor = seconds =>
			{
				double end = clock.Elapsed.TotalSeconds + seconds;
				do
				{
					Thread.Sleep(TimeSpan.FromSeconds(FrameSeconds));
					double now = clock.Elapsed.TotalSeconds;
					EngineLoop.Tick((float)(now - lastFrame));
					lastFrame = now;
				} while (clock.Elapsed.TotalSeconds < end && !Application.HasQuit);
			};

			Console.WriteLine(Commands.Help);
			Scenes.Register();
			SceneManager.LoadScene(RENNETRAScene.Splash);
			while (!Application.HasQuit)
			{
				string command;
				if (!lines.TryTake(out command))
				{
					Commands.RunFor(FrameSeconds);
					continue;
				}
				Console.WriteLine("> " + command);
				if (command.Trim() == "quit")
				{
					break;
				}
				string output = string.Empty;
				try
				{
					output = Commands.Run(command);
				}
				catch (Exception e)
				{
					// As the engine logs an exception in a script, and goes on.
					UnityEngine.Debug.LogException(e);
				}
				if (output.Length > 0)
				{
					Console.WriteLine(output.TrimEnd());
				}
			}
			EngineLoop.Quit();
		}
	}
}
