using System.Collections.Generic;
using UnityEngine;

/// <summary>The waypoints of one enemy path, on the objects tagged Path, Path2 … Path8.</summary>
public class Paths : MonoBehaviour {
	public List<Transform> pathArr = new List<Transform>();
}
