using UnityEngine;

/// <summary>
/// Starts the level scrolling at levelspeed, keeps the coin count, and on GameOver shows the
/// game-over screen and stops the level.
/// </summary>
public class GameManager : MonoBehaviour
{
    [Tooltip("speed the level sections and shockwaves scroll left at"), Header("Level")]
    public float levelspeed;

    [Header("GameOver")]
    public GameObject gameoverscreen;

    public static int coinscore;

    public static GameManager gminstance;
    public static GameManager Instance
    {
        get
        {
            if (gminstance == null)
            {
                gminstance = FindObjectOfType<GameManager>();
            }

            return gminstance;
        }
    }

    void Start()
    {
        sector.secspeed = levelspeed;
    }

    public void GameOver()
    {
        gameoverscreen.SetActive(true);
        sector.secspeed = 0;
    }
}
