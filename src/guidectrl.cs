using UnityEngine;

public class guidectrl : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Once closed, the guide stays hidden in later sessions.
        if(PlayerPrefs.GetInt("guideoff",0)>0)
        {
            gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void guideoff()
    {
        gameObject.SetActive(false);
        PlayerPrefs.SetInt("guideoff", 1);
    }
}
