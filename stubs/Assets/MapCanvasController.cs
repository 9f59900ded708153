// Stand-in for the mini-map asset: a component; nothing of it is called.
using UnityEngine;

public class MapCanvasController : MonoBehaviour { }
