/*
 * An empty component that GlobalSettings holds as its soundSettings field.
 */
using UnityEngine;

public class SoundSettings : MonoBehaviour {
}
