using UnityEngine;

/// <summary>
/// A player's corner of the screen, switched on when the match spawns that player.
/// </summary>
public class PlayerUI : MonoBehaviour
{
}
