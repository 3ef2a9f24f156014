/*
 * Holds the hint button's on and off sprites; Instance finds the scene's first ResourcePool once
 * and caches it.
 */
using UnityEngine;

public class ResourcePool : MonoBehaviour {
	
	public Sprite HintButtonOn;
	public Sprite HintButtonOff;

	static ResourcePool _myInstance;

	public static ResourcePool Instance {
		get {
			if(_myInstance == null) {
				_myInstance = FindObjectOfType(typeof(ResourcePool)) as ResourcePool;
			}

			return _myInstance;
		}
	}
}
