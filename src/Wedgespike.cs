/*
 * Colors a wedge spike once from the first ST1–ST6 preference equal to 1. Every frame it then bobs
 * up and down above a reference transform while keeping its own x and z.
 */
using UnityEngine;

public class Wedgespike : MonoBehaviour {
    float Delay;
    [Header("Default Position")]
    public Transform pos;
    [Header("Target Height")]
    public float Height;
    [Header("Speed")]
    public float speed;

    [Header("TimeRelated values")]
    public float DELAY=1.0f;


    void Awake () {
        Delay = DELAY;

        // Flags are checked in order and the first equal to 1 decides. ST2, ST5, ST6 and the case
        // with no flag set all give (255,222,0).
        if (PlayerPrefs.GetInt("ST1") == 1)
        {
            GetComponent<SpriteRenderer>().color = new Color32(107, 120, 116, 255);
        }
        else
        {
            if (PlayerPrefs.GetInt("ST2") == 1)
            {
                GetComponent<SpriteRenderer>().color = new Color32(255, 222, 0, 255);
            }
            else
            {
                if (PlayerPrefs.GetInt("ST3") == 1)
                {
                    GetComponent<SpriteRenderer>().color = new Color32(225, 246, 11, 255);
                }
                else
                {
                    if (PlayerPrefs.GetInt("ST4") == 1)
                    {
                        GetComponent<SpriteRenderer>().color = new Color32(187, 52, 85, 255);
                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("ST5") == 1)
                        {
                            GetComponent<SpriteRenderer>().color = new Color32(255, 222, 0, 255);
                        }
                        else
                        {
                            if (PlayerPrefs.GetInt("ST6") == 1)
                            {
                                GetComponent<SpriteRenderer>().color = new Color32(255, 222, 0, 255);
                            }
                            else
                            {
                                GetComponent<SpriteRenderer>().color = new Color32(255, 222, 0, 255);

                            }
                        }
                    }
                }
            }
        }
    }

    private void Start()
    {
        // A speed of zero from the Inspector is replaced with 2 so the motion below does not
        // stall.
        if (speed == 0)
        {
            speed = 2;
        }
    }


    // Update is called once per frame
    void Update () {
        // PingPong bounces Time.time*speed between 0 and Height. With speed 2 and Height 3, the
        // offset is 2 at 1 s, peaks at 3 at 1.5 s, and is back to 2 at 2 s. pos is read every
        // frame, so moving it moves the baseline.
        transform.position = new Vector3(transform.position.x, pos.position.y + Mathf.PingPong(Time.time * speed, Height),
        transform.position.z);
	}

}
