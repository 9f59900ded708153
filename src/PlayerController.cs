using UnityEngine;

/// <summary>
/// Marks the player's vehicle.
/// </summary>
public class PlayerController : MonoBehaviour
{
}
