using UnityEngine;

/// <summary>
/// Star to collect; num is the colour an arrow must match.
/// </summary>
public class star : MonoBehaviour {
    public int num;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
