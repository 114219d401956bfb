/*
 * Spins a spike at a constant rate and tints it by the stored theme. Awake uses the first
 * PlayerPrefs flag from ST1 to ST6 that equals 1. If none is set, it uses the same colour as ST2,
 * ST5 and ST6. Start gives rotspeed a default of 15 when it was left at 0.
 */
using UnityEngine;

public class Spike : MonoBehaviour {

    public float rotspeed;

    // Use this for initialization
    void Start () {
		if(rotspeed==0)
        {
            rotspeed = 15;
        }
	}
	
	void FixedUpdate () {
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so rotspeed is in degrees
        // per second.
        transform.Rotate(0, 0, rotspeed * Time.deltaTime);
	}

    void Awake()
    {
        if (PlayerPrefs.GetInt("ST1") == 1)
        {
            GetComponent<SpriteRenderer>().color = new Color32(107, 120, 116, 255);
          
        }else if(PlayerPrefs.GetInt("ST2") == 1)
        {
            GetComponent<SpriteRenderer>().color = new Color32(255, 222, 000, 255);
        }
        else if (PlayerPrefs.GetInt("ST3") == 1)
        {
            GetComponent<SpriteRenderer>().color = new Color32(225, 246, 011, 255);
        }
        else if (PlayerPrefs.GetInt("ST4") == 1)
        {
            GetComponent<SpriteRenderer>().color = new Color32(187, 052, 085, 255);
        }
        else if (PlayerPrefs.GetInt("ST5") == 1)
        {
            GetComponent<SpriteRenderer>().color = new Color32(255, 222, 000, 255);
        }
        else if (PlayerPrefs.GetInt("ST6") == 1)
        {
            GetComponent<SpriteRenderer>().color = new Color32(255, 222, 000, 255);
        }
        else
        {
            GetComponent<SpriteRenderer>().color = new Color32(255, 222, 000, 255);
        }
            
    }
}
