/*
 * Serves as both the in-level pause button and the pause panel it opens. pausebtn loads "pausep"
 * under "mypanel" and broadcasts levelnum, which pausesetlvl stores on the new panel. backfunc
 * removes the panel to resume. menufunc opens the level menu on the page holding the level, then
 * removes the panel and the object tagged "level".
 */
using UnityEngine;

public class pausefunc : MonoBehaviour {
    public GameObject fatherobj;

    public int levelnum;
	// Use this for initialization
	void Start () {
		
	}
    public void pausesetlvl(int lvl)
    {
        levelnum = lvl;
    }
	// Update is called once per frame
	void Update () {
		
	}
    public void backfunc()
    {
        Destroy(fatherobj);
    }
    public void menufunc()
    {
        GameObject menu = Resources.Load<GameObject>("choosep");
        GameObject newMenu = Instantiate(menu);
        newMenu.transform.SetParent(GameObject.Find("mypanel").transform);
        newMenu.transform.localPosition = new Vector2(0, 0);
        // Levels above 15 sit on the second menu page.
        if(levelnum>15)
        {
            newMenu.BroadcastMessage("changethings", 1);
        }

        Destroy(fatherobj);
        Destroy(GameObject.FindGameObjectWithTag("level"));
    }
    public void pausebtn()
    {
        GameObject newParaPanel = Resources.Load<GameObject>("pausep");
        GameObject newObj = Instantiate(newParaPanel);
        newObj.transform.SetParent(GameObject.Find("mypanel").transform);
        newObj.transform.localPosition = new Vector2(0, 0);
        newObj.BroadcastMessage("pausesetlvl", levelnum);
    }

}
