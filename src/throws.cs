/*
 * Runs one aiming-and-shooting level. A press sets a drag anchor. Dragging down and to the left of
 * the anchor sets a launch angle of 0 to 80 degrees and a power of 1 to 6, and draws a dotted
 * preview path. Releasing pushes the arrow's Rigidbody2D with a force. Each shot carries a color:
 * pointsup counts a hit of one color, fades clouds as targets run out, and opens the win panel
 * once no color is left. changeColor loads the next shot, or opens the lose panel when no arrows
 * remain. touchbtn is cleared on release and set again only by changeColor.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
public class throws : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {
    /// <summary>
    /// True while a shot is loaded and input is accepted; false from release until changeColor
    /// loads the next shot.
    /// </summary>
    public bool touchbtn = true;

    public Rigidbody2D myrigid;
    public GameObject me;
    /// <summary>
    /// Pointer position at press time in the canvas's local space; every drag is measured from this
    /// anchor.
    /// </summary>
    public Vector2 oldv;
    public Vector2 newv;
    public RectTransform rect;
    public GameObject arrow;
    public float angle1;
    public GameObject arrow2;
    /// <summary>
    /// Shot power, the drag length divided by 50 and clamped to 1..6; it scales the power bar, the
    /// preview spacing and the launch force.
    /// </summary>
    public float beilv;
    public float sinme;
    public float cosme;
    public int nextArrowColor;
    public Image bigammo;
    public Image littleammo;
    public arrowme arrowme1;
    public GameObject arrowtip;
    public Text arrowtxt;
    public int points;
    public Text pointstxt;
    public Transform[] aimarr;
    public Transform man;
    /// <summary>
    /// True when no press is in progress, so a second press cannot restart an aim that is already
    /// running.
    /// </summary>
    private Boolean mousebtn = true;
    /// <summary>
    /// Set only while the latest drag point lies left of the anchor; a release with it false
    /// cancels the shot.
    /// </summary>
    private Boolean firebtn = false;
    public Image arrow3;
    private int currentArrowColor;
    public GameObject fatherobj;
    public Transform fatherpanel;
    public Image buffimage;
    public int mybuffid = 0;
    public GameObject skillBtns;
    public Rigidbody2D[] arrowArr;
    public int firenum;
    public Image[] clouds;
    /// <summary>
    /// One flag per cloud so each fades once; clouds must therefore hold at most five entries.
    /// </summary>
    private Boolean[] cloudsBtn = new Boolean[5];
    private int totalStar;
    public int star3points;
    public int star2points;
    public int arrownum;
    /// <summary>
    /// Remaining target count per color index; pointsup decrements the entry for the color that was
    /// hit.
    /// </summary>
    public int[] colorsTotalNum;
    /// <summary>
    /// Colors that can still be dealt as shots; a color is removed when its count reaches zero.
    /// </summary>
    public List<int> colorrandarr;
    public int mylevel;
    /// <summary>
    /// False until the first shot when the guideoff preference is unset, so the guide is dismissed
    /// only once.
    /// </summary>
    private Boolean guidebtn = true;
    GameObject soundobj;
    /// <summary>
    /// 变换箭的颜色
    /// </summary>
    public void changeArrow()
    {
        // Swapping needs a following shot, so it is skipped with one arrow left or while the arrow
        // is in flight.
        if(touchbtn && arrownum>1)
        {
            int tmp = nextArrowColor;
            nextArrowColor = currentArrowColor;
            currentArrowColor = tmp;
            // Sprites are named by number: color plus 20 for an arrow, color plus 30 for an aim
            // dot.
            arrow3.sprite = Resources.Load<Sprite>("" + (nextArrowColor + 20));
            arrowme1.colornum = currentArrowColor;
            bigammo.sprite = Resources.Load<Sprite>("" + (currentArrowColor + 20));
            littleammo.sprite = Resources.Load<Sprite>("" + (currentArrowColor + 20));
            // Keeps the spare multi-shot arrows in the color that was just swapped in.
            changeSanArrow();
            for (int i = 0; i < aimarr.Length; i++)
            {
                aimarr[i].gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("" + (currentArrowColor + 30));
            }
        }
    }
    // Use this for initialization
    void Start () {
        if(PlayerPrefs.GetInt("guideoff",0)==0)
        {
            guidebtn = false;
        }
        soundobj = GameObject.FindGameObjectWithTag("soundl");
        // totalStar is the starting number of targets and is the base for the cloud fade ratios in
        // pointsup.
        for(int i=0;i<colorsTotalNum.Length;i++)
        {
            totalStar += colorsTotalNum[i];
        }
        Debug.Log("total" + totalStar);
        transform.parent.BroadcastMessage("pausesetlvl", mylevel);
        rect = GameObject.Find("mycan").GetComponent<RectTransform>();
        fatherpanel = GameObject.Find("mypanel").GetComponent<Transform>();
        arrow.SetActive(false);
        arrow2.SetActive(false);
        me.SetActive(false);
        // changeColor copies nextArrowColor into the current shot, so a random next color has to
        // be chosen before it runs.
        nextArrowColor = colorrandarr[UnityEngine.Random.Range(0, colorrandarr.Count)];
        changeColor();
        arrowtxt.text = "left:" + arrownum;
        pointstxt.text = "" + points;
        for (int i = 0; i < aimarr.Length; i++)
        {
            if (aimarr[i].gameObject.active)
            {
                aimarr[i].gameObject.SetActive(false);
            }
        }

    }
    public void setlevel(int paralevel)
    {
        mylevel = paralevel;
    }
    public void pointsup(int paracolor)
    {
        // Each hit adds a flat 100 points, whatever its color.
        points += 100;
        pointstxt.text = "" + points;
        soundobj.SendMessage("playsound", 1);
        colorsTotalNum[paracolor]--;
        // When this color runs out, only the first matching entry is removed from colorrandarr.
        if (colorsTotalNum[paracolor]==0)
        {
            for(int i=0;i<colorrandarr.Count;i++)
            {
                if(paracolor==colorrandarr[i])
                {
                    colorrandarr.RemoveAt(i);
                    break;
                }
            }
            // An empty color list means every target is cleared, so the win panel gets the
            // remaining arrows for its star rating and this level object is destroyed.
            if(colorrandarr.Count==0)
            {
                GameObject winobj = Resources.Load<GameObject>("winpanel");
                GameObject newwinobj = GameObject.Instantiate(winobj);
                newwinobj.transform.SetParent(fatherpanel);
                newwinobj.transform.localPosition = new Vector2(0, 0);
                newwinobj.GetComponent<setpoints>().updateall(totalStar, arrownum, star3points, star2points, mylevel);
                transform.parent.parent.BroadcastMessage("pausesetlvl", mylevel);
                Destroy(fatherobj);
            }
            else
            {
                // Chooses a new next shot at once, because the preview may still show the color
                // that just ran out.
                nextArrowColor = colorrandarr[UnityEngine.Random.Range(0, colorrandarr.Count)];
                arrow3.sprite = Resources.Load<Sprite>("" + (nextArrowColor + 20));
            }
        }
        int leftStar = 0;
        for(int i=0;i<colorsTotalNum.Length;i++)
        {
            leftStar += colorsTotalNum[i];
        }
        for(int i=0;i<clouds.Length;i++)
        {
            // Cloud i fades once the share of targets left drops to (i+1)/(n+1). With five clouds
            // the thresholds are 1/6 to 5/6, so the last cloud fades first, when at most 5/6 of
            // the targets remain.
            float leftRate = 1.0f * leftStar / totalStar;
            float fadeRate = 1.0f * (i+1) / (clouds.Length + 1);
            if(leftRate<=fadeRate && cloudsBtn[i]==false)
            {
                cloudsBtn[i] = true;
                clouds[i].CrossFadeAlpha(0.0f, 1f, true);
            }
        }
    }
    public void changeColor()
    {
        // With no arrows left the level is lost: a lose panel is placed and this level object is
        // destroyed.
        if(arrownum==0)
        {
            GameObject losepanel = Resources.Load<GameObject>("losepanel");
            GameObject newpaobj = GameObject.Instantiate(losepanel);
            newpaobj.transform.SetParent(fatherpanel);
            newpaobj.transform.localPosition = new Vector2(0, 0);
            transform.parent.parent.BroadcastMessage("pausesetlvl", mylevel);
            Destroy(fatherobj);
        }
        else
        {
            touchbtn = true;
            bigammo.gameObject.SetActive(true);
            // Zero gravity holds the loaded arrow still until a shot sets gravity again.
            myrigid.gravityScale = 0;
            currentArrowColor = nextArrowColor;
            if(arrownum>1)
            {
                // If every color is cleared, color 0 is used as a placeholder.
                if(colorrandarr.Count>0)
                {
                    nextArrowColor = colorrandarr[UnityEngine.Random.Range(0, colorrandarr.Count)];
                }
                else 
                {
                    nextArrowColor = 0;
                }
                arrow3.sprite = Resources.Load<Sprite>("" + (nextArrowColor + 20));
            }
            else
            {
                // On the final arrow there is no next shot, so its preview is hidden.
                arrow3.gameObject.SetActive(false);
            }
            arrowme1.colornum = currentArrowColor;
            bigammo.sprite = Resources.Load<Sprite>("" + (currentArrowColor + 20));
            littleammo.sprite = Resources.Load<Sprite>("" + (currentArrowColor + 20));
            for (int i = 0; i < aimarr.Length; i++)
            {
                aimarr[i].gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("" + (currentArrowColor + 30));
            }
            if (skillBtns)
            {
                skillBtns.SetActive(true);
            }
            // Undoes the double size set by buff 2.
            me.transform.localScale = new Vector2(1, 1);
        }
        // A buff lasts only until the next call to this method.
        mybuffid = 0;
    }
    public void throwme()
    {
        

    }
    public void OnPointerDown(PointerEventData pointerEventData)
    {
        if (touchbtn == true && mousebtn == true)
        {
            mousebtn = false;
            bigammo.gameObject.SetActive(false);
            me.SetActive(true);
            // (-620, -260) is the launch point shared by the arrow, the aim dots and the extra
            // arrows.
            me.transform.localPosition = new Vector2(-620, -260);
            myrigid.velocity = new Vector2(0, 0);
            arrow.SetActive(true);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, pointerEventData.position, pointerEventData.pressEventCamera, out oldv);
            arrow.transform.localPosition = oldv;
            arrow2.transform.localPosition = me.transform.localPosition;
            arrow2.transform.localScale = new Vector3(1, 1, 1);
            angle1 = 0;
            beilv = 0;
            firebtn = false;
            for (int i = 0; i < aimarr.Length; i++)
            {
                aimarr[i].gameObject.SetActive(true);
                aimarr[i].localPosition = new Vector2(-620, -260);
            }
        }
    }
    public void OnDrag(PointerEventData pointerEventData)
    {

        if (touchbtn == true && mousebtn == false)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, pointerEventData.position, pointerEventData.pressEventCamera, out newv);
            // Converts the drag vector into degrees. Dragging left and down by equal amounts gives
            // atan(1) = 45, so the angle is -45 + 90 = 45. Dragging nearly straight down gives
            // close to 90, which the clamp below limits to 80.
            float tmpangle = -Mathf.Atan((newv.x - oldv.x) / (newv.y - oldv.y)) / Mathf.PI * 180 + 90;

            // Only a pull to the left of the anchor aims; a point to the right hides the preview
            // and disarms the shot.
            if (newv.x < oldv.x)
            {

                for (int i = 0; i < aimarr.Length; i++)
                {
                    if (!aimarr[i].gameObject.active)
                    {
                        aimarr[i].gameObject.SetActive(true);
                    }
                }
                if (newv.y >= oldv.y)
                {
                    // A drag up and to the left gives an angle above 90, and a level one 180.
                    // Taking off 180 makes it 0 or less, and the clamp below then pins it to 0.
                    tmpangle -= 180;

                }
                angle1 = Mathf.Min(Mathf.Max(tmpangle, 0), 80);

                arrow.transform.localRotation = Quaternion.Euler(0, 0, angle1);
                arrow2.transform.localRotation = Quaternion.Euler(0, 0, angle1);
                me.transform.localRotation = Quaternion.Euler(0, 0, angle1);
                man.localRotation = Quaternion.Euler(0, 0, angle1);
                bigammo.transform.localRotation = Quaternion.Euler(0, 0, angle1);
                // Example: a drag of 200 units gives power 4, and a drag of 400 gives 8, which is
                // clamped to 6.
                beilv = Mathf.Sqrt((newv.y - oldv.y) * (newv.y - oldv.y) + (newv.x - oldv.x) * (newv.x - oldv.x)) / 50;
                beilv = Mathf.Min(Mathf.Max(1, beilv), 6);
                arrow2.transform.localScale = new Vector3(beilv, 1, 1);
                sinme = Mathf.Sin(angle1 / 180 * Mathf.PI);
                cosme = Mathf.Cos(angle1 / 180 * Mathf.PI);
                if (mybuffid == 3)
                {
                    // Buff 3 removes gravity, so the preview is a straight line.
                    for (int i = 0; i < aimarr.Length; i++)
                    {
                        aimarr[i].localPosition = new Vector2
                            (
                            me.transform.localPosition.x + cosme * 7 * 2 * i * beilv,
                            me.transform.localPosition.y + sinme * 10 * 2 * i * beilv
                            );
                    }
                }
                else
                {
                    for (int i = 0; i < aimarr.Length; i++)
                    {
                        // Dot i steps 14·i·beilv along x and 20·i·beilv along y, minus 2.9·i² to
                        // bend the path like falling under gravity.
                        aimarr[i].localPosition = new Vector2
                            (
                            me.transform.localPosition.x + cosme * 7 * 2 * i * beilv,
                            me.transform.localPosition.y + sinme * 10 * 2 * i * beilv - 2.9f * i * i
                            );
                    }
                }
                if (firebtn == false)
                {
                    firebtn = !firebtn;
                }
            }
            else
            {

                for (int i = 0; i < aimarr.Length; i++)
                {
                    if (aimarr[i].gameObject.active)
                    {
                        aimarr[i].gameObject.SetActive(false);
                    }
                }
                if (firebtn == true)
                {
                    firebtn = !firebtn;
                }
            }
        }
    }
    public void OnPointerUp(PointerEventData pointerEventData)
    {

        // Only a release that ends a press accepted by OnPointerDown is handled.
        if (touchbtn == true && mousebtn == false)
        { 
            mousebtn = true;
            if (firebtn == true)
            {
                if(!guidebtn)
                {
                    transform.parent.BroadcastMessage("guideoff");
                    guidebtn = true;
                }
                soundobj.SendMessage("playsound", 5);
                // Locks input until changeColor loads the next shot.
                touchbtn = false;
                arrow.SetActive(false);
                arrow2.SetActive(false);
                // The horizontal force is scaled by 0.7 against the vertical one, and both grow
                // with the power.
                myrigid.AddForce(new Vector2( cosme * 130 * beilv*0.7f, sinme * 130 * beilv), ForceMode2D.Force);
                if (mybuffid != 3)
                {
                    // Buff 3 keeps gravity at zero, which matches its straight preview.
                    myrigid.gravityScale = 98;
                }
                arrowtip.SetActive(false);

                arrownum--;
                arrowtxt.text = "left:" + arrownum;

                for (int i = 0; i < aimarr.Length; i++)
                {

                    aimarr[i].gameObject.SetActive(false);
                }
                arrowme1.selfcontrol = true;
                if (mybuffid == 1)
                {
                    // Buff 1 launches each extra arrow from the same point, angle and color. Each
                    // one loses 15% more horizontal force: index 0 gets 0.85 and index 1 gets 0.7,
                    // so they land short of the main arrow.
                    for(int i = 0; i < arrowArr.Length;i++)
                    {
                        arrowArr[i].gameObject.GetComponent<arrowme>().selfcontrol = true;
                        arrowArr[i].gameObject.GetComponent<arrowme>().colornum = currentArrowColor;
                        arrowArr[i].transform.localRotation = Quaternion.Euler(0, 0, angle1);
                        arrowArr[i].transform.localPosition = new Vector2(-620, -260);

                        arrowArr[i].gameObject.SetActive(true);
                        arrowArr[i].AddForce(new Vector2(cosme * 130 * beilv * 0.7f*(1-0.15f*(i+1)), sinme * 130 * beilv),ForceMode2D.Force);
                        arrowArr[i].gravityScale = 98;
                    }
                }
                else if(mybuffid==2)
                {
                    me.transform.localScale = new Vector2(2, 2);
                }
                buffimage.transform.parent.gameObject.SetActive(false);
            }
            else
            {

                // Cancelled release: the arrow is not fired, arrownum is unchanged, and the aim
                // rotations go back to zero.
                arrow.SetActive(false);
                me.transform.localRotation = Quaternion.Euler(0, 0, 0);
                man.localRotation = Quaternion.Euler(0, 0, 0);
                bigammo.transform.localRotation = Quaternion.Euler(0, 0, 0);
            }
        }
    }
    public void getbuff(int buffid)

    {
        // The buff stays until changeColor resets mybuffid, and it shapes both the preview and the
        // next release.
        mybuffid = buffid;
        buffimage.transform.parent.gameObject.SetActive(true);
        switch(mybuffid)
        {
            // Buff icons are named 40 plus the buff id. Buff 1 also recolors the extra arrows to
            // the current shot.
            case 1:buffimage.sprite = Resources.Load<Sprite>("" + (40 + buffid));
                changeSanArrow();break;
            case 2: buffimage.sprite = Resources.Load<Sprite>("" + (40 + buffid)); break;
            case 3: buffimage.sprite = Resources.Load<Sprite>("" + (40 + buffid)); break;
        }
    }
    public void changeSanArrow()
    {
        // Gives every extra arrow the sprite of the current shot color.
        for(int i = 0; i < arrowArr.Length; i++)
        {
            arrowArr[i].gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("" + (currentArrowColor + 20));
        }
    }

	
	// Update is called once per frame
	void Update () {
		
	}
}
