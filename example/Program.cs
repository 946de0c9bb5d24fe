// The host: plays the Unity player's part, building the levels and feeding the controllers.
using System;
using System.Collections.Generic;
using InControl;
using UnityEngine;

public static class Program
{
	static List<GameObject> chickens;
	static GameObject trail;

	public static void Main()
	{
		Setup();
		for(string line; (line = Console.ReadLine()) != null; )
			Play(line);
	}

	// Prefabs come before any level, so they stay out of every level.
	public static void Setup()
	{
		chickens = new();
		for(int i = 0; i < 3; i++)
		{
			var chicken = new GameObject("Chicken" + i);
			var token = chicken.AddComponent<PlayerToken>();
			token.animator = chicken.AddComponent<Animator>();
			token.graphicsRoot = chicken.transform;
			chicken.AddComponent<Rigidbody>();
			chicken.AddComponent<Renderer>();
			chickens.Add(chicken);
		}
		(trail = new GameObject("Trail")).AddComponent<Renderer>();
		InputManager.Devices = new() { new(), new(), new(), new() };
		Engine.LoadScene = Load;
		Application.LoadLevel("Splash");
	}

	static void Load(string level)
	{
		var root = new GameObject(level);
		if(level == "Splash")
			root.AddComponent<DelayedLoad>();
		if(level == "Intro")
		{
			// Blank placeholder clips, as the sounds are missing.
			root.AddComponent<SoundPalette>().clips = new AudioClip[] { new() { name = "Select/Cluck" }, new() { name = "Select/Peep" } };
			var pickers = root.AddComponent<IntroManager>().introControllers = new IntroController[4];
			for(int i = 0; i < 4; i++)
			{
				pickers[i] = new GameObject("Picker" + i).AddComponent<IntroController>();
				pickers[i].transform.position = new Vector3(i * 3, 0, 0);
				pickers[i].chickenPrefabs = chickens;
			}
		}
		if(level == "Game")
		{
			var manager = root.AddComponent<GameManager>();
			manager.spawnPoints = new Coordinate[] { new(0, 0), new(4, 0), new(0, 4), new(4, 4) };
			manager.spawnColors = new Color[] { new(1, 0, 0), new(0, 0, 1), new(0, 1, 0), new(1, 1, 0) };
			manager.playerTrailPrefab = trail;
			var corners = manager.playerUICorners = new PlayerUI[4];
			for(int i = 0; i < 4; i++)
			{
				corners[i] = new GameObject("Corner" + i).AddComponent<PlayerUI>();
				corners[i].gameObject.SetActive(false);
			}
		}
	}

	// "N Button" presses that button of controller N (1 to 4) for a frame; each line plays a second.
	public static void Play(string line)
	{
		for(int frame = 0; frame < 60; frame++)
		{
			for(int n = 0; n < 4; n++)
				foreach(var control in typeof(InputDevice).GetFields())
					((InputControl)control.GetValue(InputManager.Devices[n])).UpdateWithState(frame == 0 && line == n + 1 + " " + control.Name);
			Engine.Step(1 / 60f);
		}
		Engine.Draw();
	}
}
