using UnityEngine;
using InControl;
using System.Collections;

/// <summary>
/// One player of the match. While no moves play, the d-pad picks a direction and Action1 locks it
/// in; Execute then moves the token one cell that way and leaves a trail on the cell it left.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public InputDevice device;
	public Coordinate location;
	public PlayerUI ui;
	public GameObject trailPrefab;
	public GameObject playerToken;
	public bool IsReady = false;

	public float moveSpeed = 4;

	Coordinate direction;

	void Update()
	{
		if(GameManager.Instance.executing || IsReady)
			return;

		if(device.DPadUp.WasPressed)
			direction = new Coordinate(0, 1);
		if(device.DPadDown.WasPressed)
			direction = new Coordinate(0, -1);
		if(device.DPadLeft.WasPressed)
			direction = new Coordinate(-1, 0);
		if(device.DPadRight.WasPressed)
			direction = new Coordinate(1, 0);

		// Nothing is locked in before a direction is picked; it stays picked for later turns.
		if(device.Action1.WasPressed && (direction.x != 0 || direction.y != 0))
			IsReady = true;
	}

	public void SetColor(Color color)
	{
		playerToken.renderer.material.color = color;
	}

	public void Execute()
	{
		if(IsReady)
			StartCoroutine(Move());
	}

	IEnumerator Move()
	{
		GameManager.Instance.obstacles[location] = this;
		Instantiate(trailPrefab, new Vector3(location.x, 0, location.y), Quaternion.identity);

		location = new Coordinate(location.x + direction.x, location.y + direction.y);
		playerToken.rigidbody.velocity = new Vector3(direction.x, 0, direction.y) * moveSpeed;
		yield return new WaitForSeconds(1 / moveSpeed);

		// Stops the token on the new cell; a player who lands on a trail is out.
		playerToken.rigidbody.velocity = Vector3.zero;
		playerToken.transform.position = new Vector3(location.x, 0, location.y);
		if(GameManager.Instance.obstacles.ContainsKey(location))
			enabled = false;
		IsReady = false;
	}
}
