// Stand-in for the explosion asset: being enabled is the explosion; nothing is drawn.
using UnityEngine;

public class Detonator : MonoBehaviour { }
