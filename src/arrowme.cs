/*
 * Controls one flying arrow. While self-controlled it turns to face its velocity. A star of its
 * own color is switched off, plays a colored burst and scores through parathrow. A star of another
 * color (unless parathrow's buff id is 3) or the ground ends the flight: the arrow plays a burst,
 * asks parathrow to change color unless it is a sanarrow, and deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class arrowme : MonoBehaviour
{
    /// <summary>
    /// Color index matched against star.num; startfire also uses it for the tint (0 yellow, 1 red,
    /// 2 blue, 3 green).
    /// </summary>
    public int colornum;
    public throws parathrow;
    /// <summary>
    /// Pool of burst effects reused in turn; the cursor lives in parathrow.firenum, so arrows
    /// sharing one throws object share one cursor.
    /// </summary>
    public Animation[] fires;
    public Rigidbody2D myrigid;
    /// <summary>
    /// Gates the rotation in Update; cleared when the flight ends.
    /// </summary>
    public bool selfcontrol;
    public bool sanarrow;
    /// <summary>
    /// Indexed by holefunc.holenum; a true entry stops that hole from teleporting the arrow again
    /// until the arrow leaves it.
    /// </summary>
    public bool[] holebtn;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (selfcontrol&&(gameObject.active == true))
        {
            // With zero x velocity the last rotation is kept.
            if (myrigid.velocity.x != 0)
            {
                // Atan2 gives the full -180..180 degrees, so an arrow flying left faces left; e.g.
                // velocity (-1, 1) gives 135.
                float myangle = Mathf.Atan2(myrigid.velocity.y, myrigid.velocity.x) / Mathf.PI * 180;
                gameObject.transform.localRotation = Quaternion.Euler(0, 0, myangle);
            }
        }
        
    }
    /// <summary>
    /// Tints the next pooled effect, plays it at the arrow's local position and advances the shared
    /// cursor, wrapping to 0; e.g. with 4 effects and firenum 3, fires[3] plays and firenum becomes
    /// 0. A color outside 0..3 plays the effect with whatever tint it already has.
    /// </summary>
    public void startfire(int paracolor)
    {
        switch (paracolor)
        {
            case 0:
                fires[parathrow.firenum].gameObject.GetComponent<Image>().CrossFadeColor( Color.yellow, 0, true, true);
                break;
            case 1:
                fires[parathrow.firenum].gameObject.GetComponent<Image>().CrossFadeColor(Color.red, 0, true, true);
                break;
            case 2:
                fires[parathrow.firenum].gameObject.GetComponent<Image>().CrossFadeColor(Color.blue, 0, true, true);
                break;
            case 3:
                fires[parathrow.firenum].gameObject.GetComponent<Image>().CrossFadeColor(Color.green, 0, true, true);
                break;
            default:
                break;
        }
        fires[parathrow.firenum].Play();
        fires[parathrow.firenum].transform.localPosition = gameObject.transform.localPosition;
        parathrow.firenum++;
        if (parathrow.firenum == fires.Length)
        {
            parathrow.firenum = 0;
        }
    }
    public void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag=="stars")
        {
            if(other.gameObject.GetComponent<star>().num==colornum)
            {
                // Keeps a star that was already switched off from being counted again.
                if(other.gameObject.active==true)
                {
                    other.gameObject.SetActive(false);
                    startfire(colornum);
                    parathrow.pointsup(colornum);
                }
               
            }
            else
            {
                // With buff 3 the arrow passes through wrong-colored stars and keeps flying.
                if (parathrow.mybuffid != 3)
                {
                    selfcontrol = false;
                    myrigid.gravityScale = 0;
                    startfire(colornum);
                    if(sanarrow==false)
                    {
                        parathrow.changeColor();
                    }
                    gameObject.SetActive(false);
                }

            }
        }
       // Ground ends the flight whatever buff is active.
       if(other.gameObject.tag == "ground")
        {
            selfcontrol = false;
            myrigid.gravityScale = 0;
            startfire(colornum);
            if (sanarrow == false)
            {
                parathrow.changeColor();
            }

            gameObject.SetActive(false);
        }
        }
     

}
