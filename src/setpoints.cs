/*
 * Scores a finished level from leftover arrows and collected stars, shows the parts and the total,
 * lights star images against two thresholds, and saves the best star rating per level in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;


public class setpoints : MonoBehaviour {
    public Text[] txtarr;
    public int totalpoints;
    public GameObject[] stars;
    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
        
    }
    public void updateall(int totalstar, int leftarrow, int star3points, int star2points, int mylevel) {
       
        // Each leftover arrow is worth 500 and each star 100; for example, 2 arrows and 3 stars
        // give 1000 + 300 = 1300.
        totalpoints = 500*leftarrow + 100*(totalstar);
        txtarr [0].text = (totalstar*100) + "分";
        txtarr [1].text = leftarrow*500 + "分";
        txtarr [2].text = totalpoints + "分";
        string mystr = "level" + mylevel;
        // The 3-star threshold is checked first, and only indexes 1 and 2 of stars are toggled.
        if (totalpoints>=star3points){
            stars[1].SetActive(true);
            stars[2].SetActive(true);
            // The saved rating is only raised, never lowered, so a weaker replay keeps the earlier
            // best.
            if (PlayerPrefs.GetInt(mystr,0)<3){
                PlayerPrefs.SetInt(mystr,3);
                Debug.Log("3star=" +mystr);
            }
        }else if(totalpoints>=star2points){
            stars[1].SetActive(true);
            stars[2].SetActive(false);
            if (PlayerPrefs.GetInt(mystr,0)<2){
                PlayerPrefs.SetInt(mystr,2);
                Debug.Log("2star=" +mystr);
            }
        }else{
            stars[1].SetActive(false);
            stars[2].SetActive(false);
            // Scores below both thresholds still record 1 star.
            if (PlayerPrefs.GetInt(mystr,0)<1){
                PlayerPrefs.SetInt(mystr,1);
                Debug.Log("1star=" +mystr);
            }
        }
    }
}
