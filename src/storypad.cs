/*
 * Plays the intro story. Start hides every image, each playstory call fades the next one in over
 * one second, and the fifth call removes the parent panel. It also saves the "story" flag that
 * startfunc checks.
 */
using UnityEngine;
using UnityEngine.UI;
public class storypad : MonoBehaviour
{
    int storynum = 0;
    public Image[] storyarr;
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < storyarr.Length; i++)
        {
            storyarr[i].CrossFadeAlpha(0, 0, true);
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void playstory()
    {
        if (storynum == 4)
        {
            Destroy(transform.parent.gameObject);
            PlayerPrefs.SetInt("story", 1);
        }
        else
        {
            storyarr[storynum].CrossFadeAlpha(1, 1, true);
            storynum++;
        }
       
            }
}
