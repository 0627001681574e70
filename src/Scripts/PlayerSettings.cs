/*
 * Declares the Difficulty levels; per-level arrays use these values as slot indexes.
 */
using UnityEngine;

public class PlayerSettings : MonoBehaviour {
	
	public enum Difficulty {
		EASY = 0,
		MEDIUM,
		HARD
	}
}
