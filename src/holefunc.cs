/*
 * Teleports arrows between linked holes. An arrow entering a hole that hasn't flagged it is moved
 * to a random hole from otherhole. That target is flagged on the arrow so it won't throw the arrow
 * back on arrival. Leaving a hole clears its flag. transferme only returns a random linked
 * position and moves nothing.
 */
using UnityEngine;

public class holefunc : MonoBehaviour {
    public GameObject[] otherhole;
    public int holenum;
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("sep");
        if(other.gameObject.tag=="arrow"&&(other.gameObject.GetComponent<arrowme>().holebtn[holenum] == false))
        {
            int targethole = Random.Range(0, otherhole.Length);
            int targetholenum = otherhole[targethole].GetComponent<holefunc>().holenum;
            // Set before moving so the entry trigger at the target hole sees the flag.
            other.gameObject.GetComponent<arrowme>().holebtn[targetholenum] = true;
            other.transform.localPosition = otherhole[targethole].transform.localPosition;

        }
    }
    public void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "arrow")
        {
            other.gameObject.GetComponent<arrowme>().holebtn[holenum] = false;
        }
    }
    public Vector2 transferme()
    {
        int targethole = Random.Range(0, otherhole.Length);
        return otherhole[targethole].transform.localPosition;
    }
}
