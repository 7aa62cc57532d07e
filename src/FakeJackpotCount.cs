using UnityEngine;

/// <summary>
/// Both Unity callbacks are empty, so this component has no effect at runtime.
/// </summary>
public class FakeJackpotCount : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
