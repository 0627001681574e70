/*
 * Fades a full-screen GUITexture to hide scene changes, driven as a small state machine in Update.
 * FadeLevel raises alpha from 0 to 1 over the fade time, then loads the named scene;
 * OnLevelWasLoaded then starts FADE_OUT, which lowers alpha back to 0 and returns to IDLE. The
 * fader's BoxCollider is enabled at the start of every fade and disabled only when a fade-out
 * ends. Start begins with a fade-out, so the first scene appears from an opaque screen.
 */
using UnityEngine;

public class FadeManager : MonoBehaviour {
	
	private static FadeManager instance = null;
	
	public static FadeManager Instance{
		get{
			return instance;
		}
	}
	
	private FadeManager(){
	}
	
	public GUITexture fader;
	
	public float defaultFadeTime;
	private float fadeTime;
	private float currentFadeTime;
	private string nextScene = string.Empty;
	
	private FadeState fadeState;
	public enum FadeState{
		IDLE = 0,
		FADE_IN,
		FADE_OUT,
		SCENE_LOADING
	};
	
	private BoxCollider myCollider;
	
	// Use this for initialization
	
	void Awake(){
		instance = this;
		DontDestroyOnLoad(gameObject);
		
		// Both the texture and its collider are sized to the screen once here, in pixels.
		myCollider = fader.gameObject.GetComponent<BoxCollider>();
		fader.transform.localScale = new Vector3(UnityEngine.Screen.width, UnityEngine.Screen.height, 1);
		myCollider.size = new Vector3(UnityEngine.Screen.width, UnityEngine.Screen.height, 1);
	}
	
	void Start () {
		fadeTime = defaultFadeTime;
		currentFadeTime = defaultFadeTime;
		myCollider.enabled = true;
		fadeState = FadeState.FADE_OUT;
	}
	
	void OnLevelWasLoaded(){

		fadeState = FadeState.FADE_OUT;
	}
	
	
	// Update is called once per frame
	void Update () {
			
		if(fadeState == FadeState.FADE_IN){
			currentFadeTime -= Time.deltaTime;
			// Alpha rises as time runs out: with fadeTime 2, after 0.5 s currentFadeTime is 1.5
			// and alpha is (2-1.5)/2 = 0.25.
			fader.color = new Color(fader.color.r, fader.color.g, fader.color.b, Mathf.Clamp((fadeTime - currentFadeTime)/fadeTime, 0.0f, 1.0f));
			if(currentFadeTime <= 0){
				fadeState = FadeState.SCENE_LOADING; 
				// Resetting the timer here lets the FADE_OUT started by OnLevelWasLoaded run for
				// the same duration.
				currentFadeTime = fadeTime;
				CursorManager.Instance.ChangeCursor(CursorManager.CursorType.cur_NORMAL);
				// With an empty name, as FadeIn passes, the state stays SCENE_LOADING over an
				// opaque screen until FadeOut is called.
				if(nextScene != string.Empty)Application.LoadLevel(nextScene);
			}
		}
		else if (fadeState == FadeState.FADE_OUT){	
			currentFadeTime -= Time.deltaTime;
			fader.color = new Color(fader.color.r, fader.color.g, fader.color.b, Mathf.Clamp(currentFadeTime/fadeTime, 0.0f, 1.0f));
			if(currentFadeTime <= 0){
				fadeState = FadeState.IDLE;
				myCollider.enabled = false;
			}
		}
	}
	
	
	public void FadeLevel(string name, float time = -1){
		// A negative time, including the default -1, means defaultFadeTime.
		if(time < 0)time = defaultFadeTime;
		nextScene = name;
		
		fadeTime = time;
		currentFadeTime = time;
		fadeState = FadeState.FADE_IN;
		myCollider.enabled = true;
	}
	
	public void FadeIn(float time){
		FadeLevel(string.Empty, time);
	}
	public void FadeOut(float time){
		fadeTime = time;
		currentFadeTime = time;
		myCollider.enabled = true;
		fadeState = FadeState.FADE_OUT;
	}
}
