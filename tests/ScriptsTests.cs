/*
 * xUnit tests that build objects as the editor would, run the scripts through the stub frame loop
 * and check what the stubs record: the drawn cursor texture and rect, fader alpha, positions,
 * audio flags, the loaded level and saved prefs. Every object goes through Make so that Dispose
 * can destroy it and run one more frame, because the stub's scene list is static. Parallel runs
 * are off because this and other static state is shared between tests. Frames steps 0.25 seconds
 * at a time, and the expected numbers are worked from that step.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its scene as the editor would and runs it through the stand-in's frames; what it made goes when it ends.
public class ScriptsTests : System.IDisposable {
	
	List<GameObject> made = new List<GameObject>();
	
	GameObject Make(string name){
		GameObject go = new GameObject(name);
		made.Add(go);
		return go;
	}
	
	public void Dispose(){
		foreach(GameObject go in made) Object.Destroy(go);
		// Destroy only queues the objects; they leave at the end of the frame, and a zero step
		// advances no timers.
		Application.RunFrame(0);
	}
	
	static void Frames(int count){
		for(int i = 0; i < count; i++) Application.RunFrame(0.25f);
	}
	
	CursorManager MakeCursors(){
		CursorManager cursorManager = Make("Cursors").AddComponent<CursorManager>();
		for(int i = 0; i < cursorManager.Cursors.Length; i++){
			// Distinct texture objects let Assert.Same tell the cursors apart; the 32 by 16 size
			// gives the anchor sums below.
			cursorManager.Cursors[i] = new CursorManager.MyCursor{ texture = new Texture2D(32, 16) };
		}
		return cursorManager;
	}
	
	static void AssertDrawn(CursorManager cursorManager, CursorManager.CursorType type){
		// The stub clears drawnTexture and sets it only during a frame's OnGUI pass.
		Frames(1);
		Assert.Same(cursorManager.Cursors[(int)type].texture, GUI.drawnTexture);
	}
	
	LevelsManager MakeLevels(GameObject go){
		LevelsManager levelsManager = go.AddComponent<LevelsManager>();
		for(int i = 0; i < 3; i++) levelsManager.levelDescriptions.Add(new LevelDescription());
		return levelsManager;
	}
	
	[Fact]
	public void AutoDestroyShurikenGoesWhenItsParticlesDie(){
		GameObject effect = Make("Effect");
		// Added first, so its Update runs first. After two 0.25 frames, time is 0.5 and it is
		// alive; the third frame makes it 0.75, no longer under 0.75, and the object is expected
		// to be gone.
		effect.AddComponent<ParticleSystem>().duration = 0.75f;
		effect.AddComponent<AutoDestroyShuriken>();
		Frames(2);
		Assert.True(effect);
		Frames(1);
		Assert.False(effect);
	}
	
	[Fact]
	public void CursorManagerHidesSystemCursorAndDrawsAtMouseLessAnchor(){
		CursorManager cursorManager = MakeCursors();
		Screen.showCursor = true;
		Frames(1);
		Assert.False(Screen.showCursor);
		Screen.showCursor = true;
		Event.current.mousePosition = new Vector2(100, 50);
		CursorManager.MyCursor normal = cursorManager.Cursors[0];
		normal.customOffset = new Vector2(5, 3);
		// top-left, center-center, bottom-right, custom
		int[] anchors = { 0, 4, 8, 9 };
		// Mouse at 100, 50 with a 32 by 16 texture: top-left draws at the mouse, center at 100 -
		// 16, 50 - 8, bottom-right at 100 - 32, 50 - 16, and custom at 100 - 5, 50 - 3.
		float[] x = { 100, 84, 68, 95 }, y = { 50, 42, 34, 47 };
		for(int i = 0; i < anchors.Length; i++){
			normal.offsetType = (CursorManager.CursorOffset)anchors[i];
			AssertDrawn(cursorManager, CursorManager.CursorType.cur_NORMAL);
			Assert.Equal(new Rect(x[i], y[i], 32, 16), GUI.drawnRect);
		}
		Assert.False(Screen.showCursor);
		cursorManager.ChangeCursor(CursorManager.CursorType.cur_DRAG);
		AssertDrawn(cursorManager, CursorManager.CursorType.cur_DRAG);
	}
	
	[Fact]
	public void CursorHandlerChangesCursorOnHoverDragAndPress(){
		CursorManager cursorManager = MakeCursors();
		GameObject button = Make("Button");
		CursorHandler cursorHandler = button.AddComponent<CursorHandler>();
		cursorHandler.cursorHover = CursorManager.CursorType.cur_ATTACK;
		cursorHandler.cursorDrag = CursorManager.CursorType.cur_DRAG;
		// One frame runs first so both scripts have had Awake and Start.
		Frames(1);
		button.SendMessage("OnHover", true);
		AssertDrawn(cursorManager, CursorManager.CursorType.cur_ATTACK);
		button.SendMessage("OnHover", false);
		AssertDrawn(cursorManager, CursorManager.CursorType.cur_NORMAL);
		button.SendMessage("OnDrag", new Vector2(4, 0));
		AssertDrawn(cursorManager, CursorManager.CursorType.cur_DRAG);
		button.SendMessage("OnPress", true);
		AssertDrawn(cursorManager, CursorManager.CursorType.cur_NORMAL);
		button.SendMessage("OnDrag", new Vector2(4, 0));
		button.SendMessage("OnPress", false);
		AssertDrawn(cursorManager, CursorManager.CursorType.cur_NORMAL);
	}
	
	[Fact]
	public void DontDestroyOnLoadKeepsItsObjectThroughALevelLoad(){
		GameObject kept = Make("Kept");
		kept.AddComponent<DontDestroyOnLoad>();
		GameObject plain = Make("Plain");
		Frames(1);
		Application.LoadLevel("next");
		Assert.True(kept);
		Assert.False(plain);
	}
	
	[Fact]
	public void FadeManagerFadesOutAtStartAndFadesToLoadALevel(){
		CursorManager cursorManager = MakeCursors();
		GameObject fade = Make("Fade");
		FadeManager fadeManager = fade.AddComponent<FadeManager>();
		GUITexture fader = fadeManager.fader = fade.AddComponent<GUITexture>();
		BoxCollider collider = fade.AddComponent<BoxCollider>();
		fadeManager.defaultFadeTime = 0.5f;
		// A 0.5 second fade at 0.25 seconds a frame moves alpha by 0.5 a frame: 0.5 after the
		// first frame, then 0 with the collider turned off.
		Frames(1);
		Assert.Equal(0.5f, fader.color.a);
		Assert.True(collider.enabled);
		Frames(1);
		Assert.Equal(0.0f, fader.color.a);
		Assert.False(collider.enabled);
		
		cursorManager.ChangeCursor(CursorManager.CursorType.cur_DRAG);
		// The level fade takes alpha to 0.5 in one frame; the load and full alpha come in the
		// second frame, by which the cursor is expected back to NORMAL.
		FadeManager.Instance.FadeLevel("faded");
		Frames(1);
		Assert.Equal(0.5f, fader.color.a);
		Assert.NotEqual("faded", Application.loadedLevelName);
		AssertDrawn(cursorManager, CursorManager.CursorType.cur_NORMAL);
		Assert.Equal(1.0f, fader.color.a);
		Assert.Equal("faded", Application.loadedLevelName);
		Frames(1);
		Assert.Equal(0.5f, fader.color.a);
		// Asked in the middle of a fade-out, alpha keeps falling, now by 0.25 a frame from the new
		// 1.0 time.
		fadeManager.FadeLevel("other", 1.0f);
		Frames(1);
		Assert.Equal(0.25f, fader.color.a);
		
		// FadeIn over 0.5 goes from 0.25 to 0.75, then to 1, where it stays; other never loads.
		fadeManager.FadeIn(0.5f);
		Frames(3);
		Assert.Equal(1.0f, fader.color.a);
		Assert.Equal("faded", Application.loadedLevelName);
		fadeManager.FadeOut(1.0f);
		Frames(1);
		Assert.Equal(0.75f, fader.color.a);
	}
	
	[Fact]
	public void GlobalSettingsGathersItsComponentsAndLoadsSavedProgress(){
		LevelsManager earlier = MakeLevels(Make("Earlier"));
		// Saved before the globals exist, so finding 42.5 later proves that GlobalSettings loaded
		// the saved progress.
		earlier.levelDescriptions[2].bestTime[1] = 42.5f;
		earlier.Save();
		GameObject[] globals = new GameObject[2];
		for(int i = 0; i < 2; i++){
			globals[i] = Make("Global");
			globals[i].AddComponent<SoundSettings>();
			globals[i].AddComponent<RenderSettings>();
			globals[i].AddComponent<PlayerSettings>();
			MakeLevels(globals[i]);
			globals[i].AddComponent<SaveManager>();
			globals[i].AddComponent<GlobalSettings>();
		}
		Frames(1);
		GlobalSettings settings = GlobalSettings.Instance;
		Assert.Same(globals[0].GetComponent<GlobalSettings>(), settings);
		Assert.Same(globals[0].GetComponent<SoundSettings>(), settings.soundSettings);
		Assert.Same(globals[0].GetComponent<RenderSettings>(), settings.renderSettings);
		Assert.Same(globals[0].GetComponent<PlayerSettings>(), settings.playerSettings);
		Assert.Equal(42.5f, settings.levelsManager.levelDescriptions[2].bestTime[1]);
		// The second Global is expected to be destroyed, and the first to survive a level load.
		Assert.False(globals[1]);
		Application.LoadLevel("next");
		Assert.True(globals[0]);
	}
	
	[Fact]
	public void GotoControllerMovesToTargetWithSoundAndFinishes(){
		GameObject character = Make("Character");
		GotoController gotoController = character.AddComponent<GotoController>();
		AudioSource audio = character.AddComponent<AudioSource>();
		gotoController.moveSound = new AudioClip();
		// A speed of 40 at 0.25 seconds a frame is 10 units a frame; the target is about 51.86
		// away, so five frames fall short, and arrival, the single delegate call and the destroy
		// are expected only after the seventh frame.
		gotoController.movingSpeed = 40;
		gotoController.destroyOnFinish = true;
		int finished = 0;
		gotoController.myDelegates = delegate(){ finished++; };
		character.transform.position = new Vector3(5, 5, 7);
		gotoController.JumpTo(new Vector2(0, 0));
		Assert.Equal(new Vector3(0, 0, 7), character.transform.position);
		
		gotoController.GoTo(new Vector2(33, 40));
		// GoTo starts the looping sound before any frame has run.
		Assert.True(audio.isPlaying && audio.loop && audio.clip == gotoController.moveSound);
		Frames(1);
		Vector3 position = character.transform.position;
		Assert.Equal(10.0f, new Vector2(position.x, position.y).magnitude, 3);
		Frames(5);
		Assert.Equal(0, finished);
		Assert.True(audio.isPlaying);
		Frames(1);
		Assert.Equal(33.0f, character.transform.position.x, 3);
		Assert.Equal(40.0f, character.transform.position.y, 3);
		Assert.Equal(1, finished);
		Assert.False(audio.isPlaying);
		Assert.False(character);
	}
	
	[Fact]
	public void LevelsManagerSavesLoadsResetsUnlocksAndFormatsTimes(){
		LevelsManager levelsManager = MakeLevels(Make("Levels"));
		// Each i fills level i / 3, slot i % 3: i = 5 gives level 1, slot 2, locked, medal 5, best
		// time 5.5.
		for(int i = 0; i < 9; i++){
			LevelDescription level = levelsManager.levelDescriptions[i / 3];
			level.isUnlocked[i % 3] = i % 2 == 0;
			level.medal[i % 3] = i;
			level.bestTime[i % 3] = i + 0.5f;
		}
		levelsManager.Save();
		LevelsManager loaded = MakeLevels(Make("Loaded"));
		loaded.Load();
		Assert.Equivalent(levelsManager.levelDescriptions, loaded.levelDescriptions);
		// After Reset, loading again gives default levels with every slot unlocked.
		levelsManager.Reset();
		loaded.Load();
		Assert.All(loaded.levelDescriptions, level => Assert.Equivalent(new LevelDescription{ isUnlocked = new bool[]{ true, true, true } }, level));
		
		LevelsManager locked = MakeLevels(Make("Locked"));
		// Fresh levels are all locked; UnlockAll opens only that difficulty's slot in each level.
		locked.UnlockAll(PlayerSettings.Difficulty.MEDIUM);
		Assert.All(locked.levelDescriptions, level => Assert.Equal(new bool[]{ false, true, false }, level.isUnlocked));
		Assert.True(locked.IsDifficultyAvailable(PlayerSettings.Difficulty.EASY));
		// With EASY medals 1, 1, 0 MEDIUM stays closed, and with 1, 1, 2 it opens; HARD stays
		// closed while no MEDIUM medals are set.
		locked.levelDescriptions[0].medal[0] = 1;
		locked.levelDescriptions[1].medal[0] = 1;
		Assert.False(locked.IsDifficultyAvailable(PlayerSettings.Difficulty.MEDIUM));
		locked.levelDescriptions[2].medal[0] = 2;
		Assert.True(locked.IsDifficultyAvailable(PlayerSettings.Difficulty.MEDIUM));
		Assert.False(locked.IsDifficultyAvailable(PlayerSettings.Difficulty.HARD));
		
		Assert.Same(locked.levelDescriptions[2], locked.GetLevelDescription(2));
		Assert.Null(locked.GetLevelDescription(3));
		
		// 75.5 seconds is 1 minute, 15 seconds and 50 hundredths; false drops the hundredths.
		Assert.Equal("01:15:50", LevelsManager.FormatTime(75.5f, true, 2));
		Assert.Equal("01:15", LevelsManager.FormatTime(75.5f, false, 2));
		Assert.Equal("00:00:00", LevelsManager.FormatTime(0.0f, true, 2));
	}
}
