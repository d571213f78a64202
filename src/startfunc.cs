/*
 * Runs the start screen: Start caps the frame rate at 30, and startwork swaps the start panel for
 * the level menu. The menu opens on page 2 once "level15" has any stars saved. On a first run the
 * story panel is also added.
 */
using UnityEngine;

public class startfunc : MonoBehaviour {
    public GameObject startp;
    public GameObject storyp;
	// Use this for initialization
	void Start () {
        Application.targetFrameRate = 30;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void startwork()
    {
        Destroy(startp);

        GameObject newMenu = Resources.Load<GameObject>("choosep");
        GameObject newobj = Instantiate(newMenu);
        newobj.transform.SetParent(GameObject.Find("mypanel").transform);
        newobj.transform.localPosition = new Vector2(0, 0);
        if(PlayerPrefs.GetInt("level15",0)>0)
        {
            newobj.BroadcastMessage("changethings", 1);
        }
        if(PlayerPrefs.GetInt("story",0)==0)
        {
            // Added after the menu, so it becomes the later sibling and draws on top of it.
            GameObject newPanel = Resources.Load<GameObject>("storypad");
            GameObject newPanelObj = Instantiate(newPanel);
            newPanelObj.transform.SetParent(GameObject.Find("mypanel").transform);
            newPanelObj.transform.localPosition = new Vector2(0, 0);

        }
    }
}
