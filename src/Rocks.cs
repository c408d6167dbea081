/*
 * A hazard type that adds nothing to the inherited behaviour.
 */
using UnityEngine;

public class Rocks : Hazard {
}
