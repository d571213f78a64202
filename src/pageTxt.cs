/*
 * Drives the two-page level menu of fifteen levels per page. changethings(1) goes to page 1 and
 * changethings(-1) to page 0. Any other value, such as the 0 sent from Start, keeps the page and
 * only refreshes it. Each refresh redraws the page label, the two-digit level sprites and every
 * slot's stars, and shows only the arrow toward the other page.
 */
using UnityEngine;
using UnityEngine.UI;

public class pageTxt : MonoBehaviour {
    public Text mytxt;

    public Image[] imagearr;


    public GameObject leftbtn;
    public GameObject rightbtn;
    public int pagenum;

    public choosepage[] paraChoosePage;
	// Use this for initialization
	void Start ()
    {
        changethings(0);
	}
    public void changethings(int para)
    {
        if (para == 1)
        {
            pagenum = 1;
        }
        else if(para==-1)
        {
            pagenum = 0;
        }
        mytxt.text = (pagenum + 1) + "/2";
        int tensnum, onesnum;
        // Each image pair needs a paraChoosePage entry at the same index.
        for (int i = 0; i < imagearr.Length/2; i++)
        {
            // E.g. page 1, i 2 gives level 18, loading sprites "51" and "58".
            tensnum = (pagenum * 15 + i + 1) / 10;
            onesnum = (pagenum * 15 + i + 1) % 10;
            imagearr[i * 2].sprite = Resources.Load<Sprite>("5"+tensnum);

            imagearr[i * 2 + 1].sprite = Resources.Load<Sprite>("5" + onesnum);
            paraChoosePage[i].updateLevelStars(pagenum);
        }
        if (pagenum == 0)
        {
            leftbtn.SetActive(false);
            rightbtn.SetActive(true);
        }
        else
        {
            leftbtn.SetActive(true);
            rightbtn.SetActive(false);
        }
    }
	// Update is called once per frame
	void Update () {
		
	}
}
