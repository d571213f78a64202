/*
 * Acts as one slot of the level-select menu. choosefunc passes myfuncnum on to
 * pageTxt.changethings. chooselevel builds the level number from the slot and the current page,
 * then loads the matching prefab under "mypanel", sends it that number and removes the menu.
 * updateLevelStars shows the stars saved for the slot.
 */
using UnityEngine.UI;
using UnityEngine;

public class choosepage : MonoBehaviour
{
    public int myfuncnum;
    public pageTxt myParaPageTxt;
    public GameObject meobj;
    public Text mytxt;

    public GameObject[] stars;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void choosefunc()
    {
        myParaPageTxt.changethings(myfuncnum);

    }
    public void chooselevel()
    {
        // Fifteen levels per page; e.g. slot 3 on page 1 gives 18 and loads "level18".
        int levelnum = myfuncnum + 15 * myParaPageTxt.pagenum;

        GameObject newp = Resources.Load<GameObject>("level" + levelnum);
        GameObject newobj = Instantiate(newp);
        newobj.transform.SetParent(GameObject.Find("mypanel").transform);
        newobj.transform.localPosition = new Vector2(0, 0);
        newobj.BroadcastMessage("setlevel", levelnum);
        Destroy(meobj);
    }
    /// <summary>
    /// 更新显示当前关卡获得的星星数
    /// </summary>
    /// <param name="parapagenum"></param>
    public void updateLevelStars(int parapagenum)
    {
        string keyme = "level" + (parapagenum * 15 + myfuncnum);

        int starnum = PlayerPrefs.GetInt(keyme, 0);

        // All three are hidden first, so a stored value of 0 shows none.
        for (int i = 0; i < 3; i++)
        {
            stars[i].SetActive(false);
        }
        for (int i = 0; i < starnum; i++)
        {
            stars[i].SetActive(true);
        }
    }
}
