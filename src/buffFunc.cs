/*
 * Three skill buttons draw on one shared charge count. Each press with charges left lowers
 * skillnum, refreshes the counter text, hides the broBtns panel, passes the buff id (1, 2 or 3) to
 * myScri.getbuff and sends playsound 6 to the object tagged "soundl". With no charges left a press
 * does nothing.
 */
using UnityEngine.UI;
using UnityEngine;

public class buffFunc : MonoBehaviour {
    public throws myScri;
    public int skillnum;
    public Text numTxt;
    public GameObject broBtns;
	// Use this for initialization
	void Start () {
        numTxt.text = "" + skillnum;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public void sanbtn()
    {
        // At zero the panel stays open and no buff or sound is triggered.
        if (skillnum>0)
        {
            skillnum--;
            numTxt.text = "" + skillnum;
            broBtns.SetActive(false);
            myScri.getbuff(1);
            GameObject.FindGameObjectWithTag("soundl").SendMessage("playsound", 6);
        }
       
    }
    public void hugebtn()
    {
        if(skillnum>0)
        {
            skillnum--;
            numTxt.text = "" + skillnum;
            broBtns.SetActive(false);
            myScri.getbuff(2);
            GameObject.FindGameObjectWithTag("soundl").SendMessage("playsound", 6);
        } 
    }
    public void superbtn()
    {
        if(skillnum>0)
        {
            skillnum--;
            numTxt.text = "" + skillnum;
            broBtns.SetActive(false);
            myScri.getbuff(3);
            GameObject.FindGameObjectWithTag("soundl").SendMessage("playsound", 6);
        }
      
    }

}
