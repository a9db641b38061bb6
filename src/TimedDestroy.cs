using UnityEngine;

public class TimedDestroy : MonoBehaviour {

	public float Timer;					// Set in inspector
	
	// Use this for initialization
	void Start () {
		// Timer is in seconds; zero or a negative value destroys the object on the next frame.
		Invoke("DestroyMyObject", Timer);
	}
	
	void DestroyMyObject() {
		Destroy(this.gameObject);	
	}
}
