/*
 * Lets one input device cycle through chicken prefabs on the intro screen. Each Action1 press
 * sends the current chicken running off to be destroyed and spawns the next one, which runs
 * forward and then slows to idle. A shared counter tags each spawn, so coroutines for a chicken
 * that has since been replaced stop early.
 */
using UnityEngine;
using InControl;
using System.Collections;
using System.Collections.Generic;

public class IntroController : MonoBehaviour
{
	public InputDevice device;
	public PlayerToken playerToken;
	public List<GameObject> chickenPrefabs;
	public int chickenIndex = 0;
	/// <summary>
	/// Incremented per spawn; a move whose id no longer matches belongs to a replaced chicken,
	/// while int.MaxValue marks walk-off moves that are never cut short.
	/// </summary>
	int counter = 0;

	public float moveInterpolation = 18;
	public float moveSpeed = 10;
	
	void Update ()
	{
		if(device == null)
		{
			return;
		}

		if(device.Action1.WasPressed)
		{
			Cycle ();
		}
	}

	void Cycle()
	{
		if(playerToken != null)
		{
			StartCoroutine(ChickenWalkOff(playerToken));
		}
		
		SpawnChicken();
	}

	public void SpawnChicken()
	{
		counter++;
		// Incremented before use, so from the default 0 the first spawn shows prefab 1; with three
		// prefabs the sequence wraps 1, 2, 0.
		chickenIndex++;

		if(chickenIndex == chickenPrefabs.Count)
			chickenIndex = 0;

		//spawn new chicken
		GameObject chickenObject = (GameObject) Instantiate(chickenPrefabs[chickenIndex], transform.position, Quaternion.identity);
		playerToken = chickenObject.GetComponent<PlayerToken>();

		SoundPalette.PlaySound("Select/Random");

		StartCoroutine(ChickenWalkOn(playerToken, counter));
	}

	IEnumerator ChickenWalkOn(PlayerToken token, int id)
	{
		yield return StartCoroutine (Move (token, transform.forward * moveSpeed, 1.2f, "Run", "Idle", id));
		
		//this chicken was thrown away, dont count againts the timeout
		if(counter != id)
			yield break;

		yield return StartCoroutine (Move (token, Vector3.zero, 1.5f, "Idle", "Idle", id));
	}

	IEnumerator Move(PlayerToken token, Vector3 targetVelocity, float duration, string startAnim, string endAnim, int id)
	{
		//this chicken was thrown away, dont walk off
		if(counter != id && id != int.MaxValue)
			yield break;

		token.animator.Play(startAnim);

		float startTime = Time.time;
		float endTime = startTime + duration;
		while(Time.time < endTime)
		{
			if(counter != id && id != int.MaxValue)
				break;

			// Keeps the current vertical velocity so only horizontal motion is steered and gravity
			// still acts.
			targetVelocity.y = token.rigidbody.velocity.y;

			// Velocity changes by at most moveInterpolation per second; with 18 and a target of
			// 10, reaching full speed from rest takes about 0.56 s.
			token.rigidbody.velocity = Vector3.MoveTowards(token.rigidbody.velocity,
			                                               targetVelocity, 
			                                               moveInterpolation * Time.deltaTime);

			Vector3 forwardVelocity = token.rigidbody.velocity;
			forwardVelocity.y = 0;
			if(forwardVelocity.magnitude > 0.05f)
			{
				forwardVelocity.Normalize();
				token.graphicsRoot.rotation = Quaternion.LookRotation(forwardVelocity);
			}
			yield return new WaitForFixedUpdate();
		}
		if(counter == id)
		{
			token.animator.Play(endAnim);
		}
	}

	IEnumerator ChickenWalkOff(PlayerToken token)
	{		
		yield return StartCoroutine (Move (token, transform.forward * moveSpeed, 1.2f, "Run", "Idle", int.MaxValue));

		Destroy(token.gameObject);
	}
}
