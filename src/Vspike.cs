/*
 * Tints a spike using the first stored ST1–ST6 preference equal to 1, and caches its Animator.
 * After a per-instance delay it plays a down and/or up animation at a set speed. Both Awake and
 * Start run the color chain, and because Start runs later its color is the one that remains.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Vspike : MonoBehaviour {

    public bool vspikedown;
    public bool vspikeup;

    public float animationSpeed;
    public float delay;

    /// <summary>
    /// Assigned in Awake and Start, before the delayed coroutine can call VSDown or VSUp.
    /// </summary>
    Animator Anim;


    /// <summary>
    /// Runs after Awake, so this chain decides the final color. It differs from Awake only for ST2,
    /// where it sets (255,222,0) instead of (253,145,6). PlayerPrefs.GetInt returns 0 for a missing
    /// key, so an unset preference counts as off, and with none at 1 the last else applies.
    /// </summary>
    void Start()
    {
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
                        else {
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

        Anim = GetComponent<Animator>();

        StartCoroutine(spikeAnimation(delay));
    }

    /// <summary>
    /// Uses the same ordered check as Start, in which the first flag equal to 1 decides the color.
    /// </summary>
    void Awake()
    {
        if (PlayerPrefs.GetInt("ST1") == 1)
        {
            GetComponent<SpriteRenderer>().color = new Color32(107, 120, 116, 255);
        }
        else
        {
            if (PlayerPrefs.GetInt("ST2") == 1)
            {
                GetComponent<SpriteRenderer>().color = new Color32(253, 145, 6, 255);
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

        Anim = GetComponent<Animator>();

        StartCoroutine(spikeAnimation(delay));
    }

    /// <summary>
    /// Waits waitTime seconds of scaled game time, so pausing with Time.timeScale = 0 also holds
    /// the spike. With neither flag set nothing plays. With both set, VSDown is called first and
    /// VSUp second.
    /// </summary>
    IEnumerator spikeAnimation(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        if (vspikedown)
        {
            VSDown();
        }

        if (vspikeup)
        {
            VSUp();
        }
    }

    /// <summary>
    /// Speed is set after Play and applies to the whole Animator, not just this state. An
    /// animationSpeed of 0 freezes it.
    /// </summary>
    void VSDown()
    {
        Anim.Play("VspikeDown");
        Anim.speed = animationSpeed;
    }

    void VSUp()
    {
        Anim.Play("VspikeUp");
        Anim.speed = animationSpeed;
    }
}
