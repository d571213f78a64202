using UnityEngine;
using UnityEngine.UI;
public class changeArrowFunc : MonoBehaviour
{
    public throws scriThrow;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Button hook that forwards to throws.changeArrow.
    /// </summary>
    public void changeFunc()
    {
       
        scriThrow.changeArrow();
    }
}
