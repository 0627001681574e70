// Stand-in for NGUI's UIAtlas, which isn't here: an empty component, as the scripts only hold a reference to it.
using UnityEngine;

public class UIAtlas : MonoBehaviour {
}
