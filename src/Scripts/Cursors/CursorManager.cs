/*
 * Draws a custom cursor texture at the mouse position in place of the system cursor. Scripts pick
 * the cursor through the Instance singleton's ChangeCursor, and OnGUI draws the entry of Cursors
 * at that type's index each GUI pass. The texture is shifted so a chosen anchor point, such as a
 * corner, an edge midpoint or the centre, lands on the mouse position. The object survives scene
 * loads, and the system cursor is hidden again every frame while the custom cursor is enabled.
 */
using UnityEngine;

public class CursorManager : MonoBehaviour {
	
	// Static singleton property
	private static CursorManager instance = null;
	
	/// <summary>
	/// Set in Awake, so it stays null until a CursorManager has awoken, and the last one to wake
	/// replaces any earlier instance.
	/// </summary>
	public static CursorManager Instance{
		get{
			return instance;
		}
	}
	
	private CursorManager(){
	}
	
	/// <summary>
	/// cur_COUNT is not a cursor; it sizes the Cursors array, so each new type must go before it
	/// and needs a matching Cursors entry.
	/// </summary>
	public enum CursorType {
		cur_NORMAL = 0,
		cur_ATTACK,
		cur_DRAG,
		cur_COUNT
	}
	
	/// <summary>
	/// off_CUSTOM has no case in FindCursorOffset, so the entry's customOffset is used unchanged.
	/// </summary>
	public enum CursorOffset {
		off_TOP_LEFT = 0,
		off_TOP_CENTER,
		off_TOP_RIGHT,
		off_CENTER_LEFT,
		off_CENTER_CENTER,
		off_CENTER_RIGHT,
		off_BOTTOM_LEFT,
		off_BOTTOM_CENTER,
		off_BOTTOM_RIGHT,
		off_CUSTOM
	}
	
	[System.Serializable]
	public class MyCursor{
		CursorType type;
		public Texture2D texture;
		public CursorOffset offsetType;
		public Vector2 customOffset = new Vector2(0.0f, 0.0f);
	}
	
	public bool showCursor{
		get;
		set;
	}
	
	private CursorType currentCursor;
	/// <summary>
	/// Indexed by the integer value of CursorType, so slot 0 is the normal cursor, 1 attack and 2
	/// drag.
	/// </summary>
	public 		MyCursor[]	Cursors = new MyCursor[(int)CursorType.cur_COUNT];
	public 		bool showCustomCursor = true;
	
	void Awake(){
		instance = this;
		DontDestroyOnLoad(gameObject);
		
		if(showCustomCursor){
			UnityEngine.Screen.showCursor = false;
			// Only set true here, so with showCustomCursor off this property keeps its default of
			// false.
			showCursor = true;
		}
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Hides the system cursor again whenever something has turned it back on.
		if(showCustomCursor && UnityEngine.Screen.showCursor)UnityEngine.Screen.showCursor = false;
		
		
	}
	
	void OnGUI(){
		if(showCustomCursor && showCursor){
			
			// Every entry read here needs a texture assigned, since its size and image are used
			// directly.
			MyCursor cursor = Cursors[(int)currentCursor];
			Vector2 offset = FindCursorOffset(cursor);
			// Subtracting the offset puts the anchor under the mouse: a 32x32 texture with
			// off_CENTER_CENTER gives offset (16,16), so a mouse at (100,50) draws the texture at
			// (84,34).
			GUI.DrawTexture(new Rect(Event.current.mousePosition.x - offset.x, Event.current.mousePosition.y - offset.y,
									cursor.texture.width, 
									cursor.texture.height), 
									cursor.texture);
		}
	}
	
	public void ChangeCursor(CursorType cursor){
		currentCursor = cursor;
	}
	
	

	
	/// <summary>
	/// Starts from customOffset and overwrites both axes for every named anchor, using 0, half or
	/// all of the texture width and height.
	/// </summary>
	private Vector2 FindCursorOffset(MyCursor cursor){
		Vector2 offset = cursor.customOffset;
		Vector2 cursorSize = new Vector2(cursor.texture.width, cursor.texture.height);
		switch(cursor.offsetType){
		case CursorOffset.off_TOP_LEFT:
			offset.x = 0.0f;
			offset.y = 0.0f;
			break;
		case CursorOffset.off_TOP_CENTER:
			offset.x = cursorSize.x * 0.5f;
			offset.y = 0.0f;
			break;
		case CursorOffset.off_TOP_RIGHT:
			offset.x = cursorSize.x;
			offset.y = 0.0f;
			break;
		case CursorOffset.off_CENTER_LEFT:
			offset.x = 0.0f;
			offset.y = cursorSize.y * 0.5f;
			break;
		case CursorOffset.off_CENTER_CENTER:
			offset.x = cursorSize.x * 0.5f;
			offset.y = cursorSize.y * 0.5f;
			break;
		case CursorOffset.off_CENTER_RIGHT:
			offset.x = cursorSize.x;
			offset.y = cursorSize.y * 0.5f;
			break;
		case CursorOffset.off_BOTTOM_LEFT:
			offset.x = 0.0f;
			offset.y = cursorSize.y;
			break;
		case CursorOffset.off_BOTTOM_CENTER:
			offset.x = cursorSize.x * 0.5f;
			offset.y = cursorSize.y;
			break;
		case CursorOffset.off_BOTTOM_RIGHT:
			offset.x = cursorSize.x;
			offset.y = cursorSize.y;
			break;
		}
		return offset;
	}
	
}
