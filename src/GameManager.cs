/*
 * Runs a match. While LAUNCHING, it creates one PlayerController and token for each device chosen
 * in IntroManager, then switches to PLAYING. Play goes in rounds: once every enabled player is
 * ready, all players execute. A round ends when no enabled player is ready and every token has
 * nearly stopped. gameTime grows only while a round is under way, and the scene returns to Intro
 * once at most one player is still enabled.
 */
using UnityEngine;
using InControl;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
	public static GameManager Instance;

	public enum GameStates
	{
		LAUNCHING,
		PLAYING
	}

	public GameStates gameState;

	public Coordinate[] spawnPoints;
	public Color[] spawnColors;
	public PlayerUI[] playerUICorners;
	
	public GameObject playerGraphicPrefab;
	public GameObject playerTrailPrefab;
	
	Dictionary<InputDevice, PlayerController> playerTable = new Dictionary<InputDevice, PlayerController>();
	public Dictionary<Coordinate, PlayerController> obstacles = new Dictionary<Coordinate, PlayerController>();

	/// <summary>
	/// True from the moment all players execute until IsAllClear reports the round settled.
	/// </summary>
	public bool executing = false;

	public float gameTime = 0;

	void Start()
	{
		Instance = this;
	}

	void Update()
	{
		switch(gameState)
		{
		case GameStates.LAUNCHING:
			LaunchLogic();
			break;
		case GameStates.PLAYING:
			GameLogic();
			break;
		}
	}

	void LaunchLogic()
	{
		// Runs in a single frame and ends with StartGame, so players are created only once;
		// IntroManager.playerDevices and playerPrefabs are read as parallel lists with matching
		// indices.
		for(int i = 0; i < IntroManager.playerDevices.Count; i++)
		{
			InputDevice device = IntroManager.playerDevices[i];
			GameObject prefab = IntroManager.playerPrefabs[i];

			// playerTable.Count is the slot index before this player is added, so the first player
			// takes spawn point, UI corner and colour 0, the second takes 1, and so on; Add throws
			// if a device appears twice.
			Coordinate startingLocation = spawnPoints[playerTable.Count];
			PlayerController controller = gameObject.AddComponent<PlayerController>();
			controller.device = device;
			controller.location = startingLocation;
			controller.ui = playerUICorners[playerTable.Count];
			controller.ui.gameObject.SetActive(true);
			controller.trailPrefab = playerTrailPrefab;

			Vector3 worldPosition = new Vector3(startingLocation.x, 0, startingLocation.y);
			GameObject playerToken = (GameObject) Instantiate(prefab, worldPosition, Quaternion.identity);
			controller.playerToken = playerToken;
			controller.SetColor(spawnColors[playerTable.Count]);
			playerTable.Add(device, controller);
		}

		StartGame();
	}

	void JoinLogic()
	{
		//assign keys
		foreach(var device in InputManager.Devices)
		{
			if(playerTable.ContainsKey(device))
			{
				// Menu starts the match only for a device that has already joined, and only once
				// at least two players have joined.
				if(playerTable.Count > 1 && device.MenuWasPressed)
				{
					StartGame();
					break;
				}
			}
			else if(device.Action1.WasReleased)//first button press joins
			{
				Coordinate startingLocation = spawnPoints[playerTable.Count];
				PlayerController controller = gameObject.AddComponent<PlayerController>();
				controller.device = device;
				controller.location = startingLocation;
				controller.ui = playerUICorners[playerTable.Count];
				controller.ui.gameObject.SetActive(true);
				controller.trailPrefab = playerTrailPrefab;

				Vector3 worldPosition = new Vector3(startingLocation.x, 0, startingLocation.y);
				GameObject playerToken = (GameObject) Instantiate(playerGraphicPrefab, worldPosition, Quaternion.identity);
				controller.playerToken = playerToken;
				controller.SetColor(spawnColors[playerTable.Count]);
				playerTable.Add(device, controller);
			}
		}
	}

	void StartGame()
	{
		Debug.Log("Start Game");
		gameState = GameStates.PLAYING;
	}

	void GameLogic()
	{
		if(!executing)
		{
			CheckForExecute();
		}
		else if(IsAllClear)
		{
			executing = false;
		}
		else
		{
			gameTime += Time.deltaTime;
		}

		// Checked every frame, whatever the round phase.
		if(Victory)
		{
			Debug.Log("Ended match");
			Application.LoadLevel("Intro");
		}
	}

	bool Victory
	{
		get
		{
			int count = playerTable.Count;
			foreach(var player in playerTable.Values)
			{
				if(!player.enabled)
				{
					count--;
				}
			}
			// Counts enabled players: with three players of which two are disabled, count is 1 and
			// the match ends.
			return count <= 1;
		}
	}

	void CheckForExecute()
	{
		bool allReady = true;
		foreach(var player in playerTable.Values)
		{
			// Disabled players are skipped; if every player is disabled, allReady stays true.
			if(!player.enabled)
				continue;

			allReady = player.IsReady;
			if(!allReady)
			{
				break;
			}
		}

		if(allReady)
		{
			foreach(var player in playerTable.Values)
			{
				player.Execute();
			}
			executing = true;
			Time.timeScale = 1;
		}
	}

	bool IsAllClear
	{
		get
		{
			foreach(var player in playerTable.Values)
			{
				if(!player.enabled)
					continue;
				if(player.IsReady)
					return false;
				if(player.playerToken.rigidbody.velocity.magnitude > 0.01f)
					return false;

			}
			return true;
		}
	}

	void OnGUI()
	{
		GUILayout.Label(gameTime.ToString());
	}
}
