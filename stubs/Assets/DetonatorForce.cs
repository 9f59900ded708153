// Stand-in for the explosion asset's force: being enabled is the push; nothing is simulated.
using UnityEngine;

public class DetonatorForce : MonoBehaviour { }
