using UnityEngine;

public class SaveManager : MonoBehaviour {
	
	// Loads the saved progress: the levels', kept by the LevelsManager beside it
	public void Load(){
		// Needs a LevelsManager on the same object; without one this throws.
		GetComponent<LevelsManager>().Load();
	}
}
