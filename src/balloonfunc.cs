using UnityEngine;

/// <summary>
/// Balloon that pushes any arrow passing through it by forceme.
/// </summary>
public class balloonfunc : MonoBehaviour
{
    public int balloonNum;

    public Vector2 forceme;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag =="arrow")
        {
            // ForceMode2D.Force is applied once on entry, so the push is one step long rather than
            // a steady push.
            other.gameObject.GetComponent<Rigidbody2D>().AddForce(forceme, ForceMode2D.Force);
        }
    }


}
