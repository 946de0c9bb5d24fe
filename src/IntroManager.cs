using UnityEngine;
using InControl;
using System.Collections.Generic;

/// <summary>
/// Runs the intro. A controller joins by taking the next free picker, and Menu from a joined player
/// starts the match once two or more have joined.
/// </summary>
public class IntroManager : MonoBehaviour
{
	public static List<InputDevice> playerDevices;
	public static List<GameObject> playerPrefabs;

	public IntroController[] introControllers;

	void Start()
	{
		// A new intro starts with nobody joined.
		playerDevices = new List<InputDevice>();
		playerPrefabs = new List<GameObject>();
	}

	void Update()
	{
		foreach(var device in InputManager.Devices)
		{
			if(playerDevices.Contains(device))
			{
				if(playerDevices.Count > 1 && device.MenuWasPressed)
				{
					// Each player takes the chicken its picker shows, in join order.
					for(int i = 0; i < playerDevices.Count; i++)
						playerPrefabs.Add(introControllers[i].chickenPrefabs[introControllers[i].chickenIndex]);
					Application.LoadLevel("Game");
					break;
				}
			}
			else if(device.Action1.WasReleased)//first button press joins
			{
				IntroController picker = introControllers[playerDevices.Count];
				playerDevices.Add(device);
				picker.device = device;
				picker.SpawnChicken();
			}
		}
	}
}
