/*
 * An empty component that GlobalSettings picks up from its own object.
 */
using UnityEngine;

public class RenderSettings : MonoBehaviour {
}
