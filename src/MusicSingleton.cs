using UnityEngine;

public class MusicSingleton : MonoBehaviour {

	// Instance of MusicSingleton
	private static MusicSingleton instance = null;
	
	// Prevents uninstantiating the instance 
	//accidentially
	
	public static MusicSingleton Instance{
		get{return instance;}
	}
	

	// Destroy game object so 
	// dont have multiple instances
	
	void Awake(){
		// The first instance persists. Later copies, such as one made by reloading its scene, are
		// destroyed, and the return skips DontDestroyOnLoad for them.
		if (instance != null && instance != this) {

			Destroy (this.gameObject);
			return;




		} else {

			instance = this;

		}
		
		// It retains values between 
		// level loadings 
		DontDestroyOnLoad(this.gameObject);
		
	}
}
