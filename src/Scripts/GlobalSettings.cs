/*
 * Keeps one persistent object that holds the game's settings and managers. The first instance to
 * wake becomes Instance, survives scene loads and caches the SoundSettings, RenderSettings,
 * PlayerSettings, LevelsManager and SaveManager components on its own GameObject; any later copy
 * destroys itself. Saved data is loaded in Awake.
 */
using UnityEngine;

public class GlobalSettings : MonoBehaviour {
	
	[HideInInspector]
	public SoundSettings 	soundSettings;
	[HideInInspector]
	public RenderSettings 	renderSettings;
	[HideInInspector]
	public PlayerSettings playerSettings;
	[HideInInspector]
	public LevelsManager levelsManager;
	[HideInInspector]
	public SaveManager saveManager;
	
	private GlobalSettings(){
	}
	
	private static GlobalSettings instance = null;
	public static GlobalSettings Instance{
		get{
			return instance;
		}
	}
	void Awake(){
		if(instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
			soundSettings = GetComponent<SoundSettings>();
			renderSettings = GetComponent<RenderSettings>();
			playerSettings = GetComponent<PlayerSettings>();
			levelsManager = GetComponent<LevelsManager>();
			saveManager = GetComponent<SaveManager>();
			// Requires a SaveManager on this GameObject, and runs before any Start, so saved data
			// is in place before other scripts' Start methods run.
			saveManager.Load();
		}
		else {
			Destroy(gameObject);
		}
			
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
