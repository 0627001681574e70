using UnityEngine;

public class AutoDestroyShuriken : MonoBehaviour {
	
	private ParticleSystem ps;
	// Use this for initialization
	void Start () {
		ps = gameObject.transform.GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		// Once the particle system has no live particles left and is no longer emitting, the whole
		// object is removed.
		if(!ps.IsAlive()) Destroy(gameObject);
	}
}
