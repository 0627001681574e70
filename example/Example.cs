// Plays the engine's part, and NGUI's, for the scripts in src/Scripts: builds one scene as the editor would,
// runs its frames, sends the input, and prints what the scripts do as it happens.
using System.Collections.Generic;
using UnityEngine;

class Example {
	
	/// <summary>
	/// Last value printed for each label; Show prints a label again only when its value differs, so
	/// the frame loop below logs changes rather than every frame.
	/// </summary>
	static Dictionary<string, string> shown = new Dictionary<string, string>();
	
	static void Show(string what, string value){
		string last;
		if(shown.TryGetValue(what, out last) && last == value) return;
		shown[what] = value;
		System.Console.WriteLine(what + ": " + value);
	}
	
	static void Main () {
		GameObject global = new GameObject("Global");
		global.AddComponent<SoundSettings>();
		global.AddComponent<RenderSettings>();
		global.AddComponent<PlayerSettings>();
		LevelsManager levelsManager = global.AddComponent<LevelsManager>();
		foreach(string name in new string[]{ "Forest", "Desert", "Castle" })
			levelsManager.levelDescriptions.Add(new LevelDescription{ name = name, sceneName = name.ToLower() + "_scene" });
		global.AddComponent<SaveManager>();
		global.AddComponent<GlobalSettings>();
		
		GameObject cursors = new GameObject("Cursors");
		CursorManager cursorManager = cursors.AddComponent<CursorManager>();
		// Cursor i gets offset value i * 4, so cursor 0 takes 0, cursor 1 takes 4 and cursor 2
		// takes 8; each cursor has its own texture, so the drawn one can be told apart below.
		for(int i = 0; i < cursorManager.Cursors.Length; i++){
			cursorManager.Cursors[i] = new CursorManager.MyCursor{ texture = new Texture2D(32, 32), offsetType = (CursorManager.CursorOffset)(i * 4) };
		}
		
		GameObject fade = new GameObject("Fade");
		FadeManager fadeManager = fade.AddComponent<FadeManager>();
		fadeManager.fader = fade.AddComponent<GUITexture>();
		fade.AddComponent<BoxCollider>();
		fadeManager.defaultFadeTime = 0.3f;
		
		GameObject button = new GameObject("Button");
		CursorHandler cursorHandler = button.AddComponent<CursorHandler>();
		cursorHandler.cursorHover = CursorManager.CursorType.cur_ATTACK;
		cursorHandler.cursorDrag = CursorManager.CursorType.cur_DRAG;
		
		GameObject character = new GameObject("Character");
		GotoController gotoController = character.AddComponent<GotoController>();
		AudioSource audio = character.AddComponent<AudioSource>();
		gotoController.moveSound = new AudioClip();
		// Called by GotoController when a move finishes; the GotoController test expects one call
		// on arrival.
		gotoController.myDelegates = delegate(){
			Show("Character", "arrived at " + character.transform.position.x + ", " + character.transform.position.y + ", move sound playing " + audio.isPlaying);
		};
		
		GameObject particles = new GameObject("Particles");
		particles.AddComponent<ParticleSystem>().duration = 0.5f;
		particles.AddComponent<AutoDestroyShuriken>();
		
		GameObject kept = new GameObject("Kept");
		kept.AddComponent<DontDestroyOnLoad>();
		GameObject plain = new GameObject("Plain");
		// Held so the report can list which objects survive; a destroyed one tests false through
		// Object's bool conversion.
		GameObject[] scene = { global, cursors, fade, button, character, particles, kept, plain };
		
		// The stub's only mouse input; the cursor is drawn relative to it, as the cursor test
		// checks.
		Event.current.mousePosition = new Vector2(100, 200);
		for(int frame = 0; frame < 20; frame++){
			// Messages are sent before the frame runs, so the cursor drawn in that same frame
			// already reflects them.
			if(frame == 2){
				Event.current.mousePosition = new Vector2(120, 150);
				button.SendMessage("OnHover", true);
			}
			if(frame == 3){
				Event.current.mousePosition = new Vector2(130, 150);
				button.SendMessage("OnDrag", new Vector2(10, 0));
			}
			if(frame == 4){
				button.SendMessage("OnPress", true);
				button.SendMessage("OnHover", false);
				// This report comes right after GoTo, so it shows the sound state before any frame
				// has moved the character.
				gotoController.GoTo(new Vector2(33, 40));
				Show("Character", "going to 33, 40, move sound playing " + audio.isPlaying);
			}
			// Index 1 is Desert, so this fades to desert_scene; the load itself follows a few
			// frames later, once the fade has run.
			if(frame == 12) FadeManager.Instance.FadeLevel(levelsManager.GetLevelDescription(1).sceneName);
			
			Application.RunFrame(0.1f);
			
			// Read after frame 0, once the scripts' Awake and Start have run; index 0 of each
			// per-level array is the EASY slot, and a best time of 75.5 would print as 01:15:50.
			if(frame == 0) foreach(LevelDescription level in GlobalSettings.Instance.levelsManager.levelDescriptions){
				System.Console.WriteLine("Level " + level.name + ": unlocked " + level.isUnlocked[0] + ", medal " + level.medal[0]
					+ ", best time " + LevelsManager.FormatTime(level.bestTime[0], true, 2));
			}
			Rect drawn = GUI.drawnRect;
			// RunFrame clears drawnTexture before OnGUI, so this finds the cursor drawn this
			// frame, or -1 if none was.
			int cursorType = System.Array.FindIndex(cursorManager.Cursors, cursor => cursor.texture == GUI.drawnTexture);
			Show("Cursor", (CursorManager.CursorType)cursorType + " drawn at " + drawn.x + ", " + drawn.y);
			Show("Fader alpha", fadeManager.fader.color.a.ToString("0.00"));
			Show("Particles", particles ? "alive" : "gone");
			Show("Level", Application.loadedLevelName);
			List<string> left = new List<string>();
			foreach(GameObject go in scene) if(go) left.Add(go.name);
			Show("Objects", string.Join(", ", left));
		}
	}
}
