using UnityEngine;

public class EffectDestroy : MonoBehaviour {
	public float valueTimeDestroy = 1;
	// Use this for initialization
	void Start () {
		// Removes this object valueTimeDestroy seconds after it starts, one by default.
		Destroy (gameObject, valueTimeDestroy);
	}
}
