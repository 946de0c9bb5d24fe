/*
 * Waits half a second after starting, then loads the Intro scene.
 */
using UnityEngine;
using System.Collections;

public class DelayedLoad : MonoBehaviour
{
	IEnumerator Start()
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("Intro");
	}
}
