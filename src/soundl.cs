/*
 * Plays sound effects by id. Ids 0 to 4 share the first five sources in rotation, so back-to-back
 * calls use different sources. Ids 5 and 6 each have their own source, and other ids play nothing.
 */
using UnityEngine;

public class soundl : MonoBehaviour {

    public AudioSource[] audioarr;
    int num = 0;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void playsound(int soundnum)
    {
        // The counter moves on every call, whatever the id; the first call uses source 1.
        num++;
        num = num % 5;
        switch(soundnum)
        {
            case 0:
                audioarr[num].Play();
                break;
            case 1:
                audioarr[num].Play();
                break;
            case 2:
                audioarr[num].Play();
                break;
            case 3:
                audioarr[num].Play();
                break;
            case 4:
                audioarr[num].Play();
                break;
            case 5:
                audioarr[5].Play();
                break;
            case 6:
                audioarr[6].Play();
                break;
            default:
                break;
        }
    }
}
