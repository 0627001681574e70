/*
 * Maps pointer messages to cursor types on the CursorManager singleton: hover shows cursorHover,
 * ending hover or pressing shows cur_NORMAL, and dragging shows cursorDrag, so a CursorManager
 * must exist before any of these messages arrive.
 */
using UnityEngine;

public class CursorHandler : MonoBehaviour {
	
	public CursorManager.CursorType cursorHover;
	public CursorManager.CursorType cursorDrag;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnHover(bool isOver){
		if(isOver)CursorManager.Instance.ChangeCursor(cursorHover);
		else CursorManager.Instance.ChangeCursor(CursorManager.CursorType.cur_NORMAL);
	}
	void OnDrag(Vector2 delta){
		CursorManager.Instance.ChangeCursor(cursorDrag);
	}
	void OnPress(bool isDown){
		if(isDown)CursorManager.Instance.ChangeCursor(CursorManager.CursorType.cur_NORMAL);
		else CursorManager.Instance.ChangeCursor(CursorManager.CursorType.cur_NORMAL);
	}
}
