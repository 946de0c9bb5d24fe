using UnityEngine;

/// <summary>
/// What a chicken carries: its animator and the part that turns to face its way.
/// </summary>
public class PlayerToken : MonoBehaviour
{
	public Animator animator;
	public Transform graphicsRoot;
}
