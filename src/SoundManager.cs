using UnityEngine;

/// <summary>
/// Plays the game's sound effects by their clip names on this object's AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour
{
    [Header("SFX")]
    public AudioClip[] clips;

    public static SoundManager soundinstance;
    public static SoundManager Instance
    {
        get
        {
            if (soundinstance == null)
            {
                soundinstance = FindObjectOfType<SoundManager>();
            }

            return soundinstance;
        }
    }

    /// <summary>
    /// A name that no clip has plays nothing.
    /// </summary>
    public static void PlaySFX(string clipname)
    {
        foreach (AudioClip clip in Instance.clips)
        {
            if (clip.name == clipname)
            {
                Instance.GetComponent<AudioSource>().PlayOneShot(clip);
                return;
            }
        }
    }
}
