/*
 * Holds one difficulty number as a component field, defaulting to 0.
 */
using UnityEngine;

public class Difficulty : MonoBehaviour {
	public int difficulty = 0;
}
