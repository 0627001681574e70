/*
 * Moves its GameObject in the XY plane toward a target at a fixed speed, one step per frame. GoTo
 * sets the target and starts a looping move sound if there is an AudioSource; UpdateGoing advances
 * until the object is close enough, then Stop ends the move and myDelegates is invoked.
 */
using UnityEngine;

public class GotoController : MonoBehaviour {
	
	public delegate void FinishDelegate();
	public delegate void FinishDelegateOneInt(int parameter);
	
	protected bool goTo = false;
	protected Vector2 goToPosition = new Vector2();
	/// <summary>
	/// Squared arrival distance, so the object counts as arrived within 0.1 units.
	/// </summary>
	protected float goToDeltaSqr = 0.01f;
	public float movingSpeed = 100.0f;
	
	public bool destroyOnFinish = false;
	
	public AudioClip moveSound;
	
	public FinishDelegate myDelegates;
	public FinishDelegateOneInt myDelegatesOneInt;
	
	public static GotoController AddGotoController(GameObject gameObject){
		return gameObject.AddComponent<GotoController>();
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	
	// Update is called once per frame
	void Update () {
		if(goTo){
			UpdateGoing();
		}
	}
	
	public void GoTo(Vector2 position){
		goTo = true;
		goToPosition = position;
		
		if(audio){
			audio.loop = true;
			audio.clip = moveSound;
			audio.Play();
		}
	}
	
	public void JumpTo(Vector2 position){
		// Keeps the current z, so depth ordering is unchanged.
		transform.position = new Vector3(position.x, position.y, transform.position.z);
	}
	
	public void Stop(){
		goTo = false;
		// Unity destroys the object at the end of the frame, so the delegates called after Stop
		// still run.
		if(destroyOnFinish) DestroyObject(gameObject);
		if(audio) audio.Stop();
	}
	
	protected void UpdateGoing(){
		Vector2 delta = goToPosition - new Vector2(this.transform.position.x, this.transform.position.y);
		

		
		if(delta.sqrMagnitude > goToDeltaSqr){
			// Capping the step at the remaining distance prevents overshoot: at speed 100 and
			// deltaTime 0.02 the step is 2 units, but with 1.5 units left it is 1.5.
			Vector2 step = delta.normalized * Mathf.Min(movingSpeed * Time.deltaTime, delta.magnitude);
			this.transform.position += new Vector3(step.x, step.y,0.0f);
		}
		else{
			Stop();
			
			if(myDelegates != null)myDelegates();
		}
		
	}
}
