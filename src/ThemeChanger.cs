/*
 * Applies one of six visual themes when the scene starts. Start picks the theme from the first of
 * the static flags theme1 to theme6 that is true, and uses Theme5 when none is set. Each ThemeN
 * method reskins three groups of scene objects (FG, MS and MS2G) with sprites from FGE, MSE and
 * MS2E plus a tint, and may hide or reposition some of them. It then calls the same-numbered
 * method on CameraFollow2D.Instance and Ship.Instance, so both singletons must already exist when
 * Start runs. Afterwards Start colors the score, coins, best-score texts and both lines.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThemeChanger : MonoBehaviour
{
    /// <summary>
    /// These flags are static, so their values persist across scene loads. If more than one is
    /// true, Start applies only the lowest-numbered one.
    /// </summary>
    public static bool theme1, theme2, theme3, theme4, theme5, theme6;
    public GameObject score, coins;
    public Text Todaysbest, Topscore;
    public GameObject Line, Line2;
    /// <summary>
    /// Theme2 loops to a fixed count of 4 over FG, MS and MS2G, so each needs at least four
    /// entries. Theme3, Theme5 and Theme6 do the same on MS2G.
    /// </summary>
    public GameObject[] FG,MS, MS2G;

    [Header("Theme_Elements")]
    public Sprite[] FGE;
    public Sprite[] MSE; 
    public Sprite[] MS2E;



    void Start()
    {




        // Each branch reskins the scene first and then sets the HUD colors. The chain stops at the
        // first true flag.
        if (theme1==true)
        {
            Theme1();

            score.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
            coins.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
            Todaysbest.color = new Color32(255, 255, 255, 255);
            Topscore.color = new Color32(255, 255, 255, 255);

            Line.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            Line2.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        }
        else if (theme2 == true)
        {
            Theme2();

            score.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
            coins.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
            Todaysbest.color = new Color32(255, 255, 255, 255);
            Topscore.color = new Color32(255, 255, 255, 255);

            Line.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            Line2.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        }
        else if (theme3 == true)
        {
            Theme3();

            score.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
            coins.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
            Todaysbest.color = new Color32(255, 255, 255, 255);
            Topscore.color = new Color32(255, 255, 255, 255);

            Line.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            Line2.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        }
        else if (theme4 == true)
        {
            // Theme 4 is the only branch that sets the texts and lines to black (0,0,0) rather
            // than white.
            Theme4();

            score.GetComponent<Text>().color = new Color32(0, 0, 0, 255);
            coins.GetComponent<Text>().color = new Color32(0, 0, 0, 255);
            Todaysbest.color = new Color32(0, 0, 0, 255);
            Topscore.color = new Color32(0, 0, 0, 255);

            Line.GetComponent<SpriteRenderer>().color = new Color32(0, 0, 0, 255);
            Line2.GetComponent<SpriteRenderer>().color = new Color32(0, 0, 0, 255);
        }
        else if (theme5 == true)
        {
            Theme5();

            score.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
            coins.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
            Todaysbest.color = new Color32(255, 255, 255, 255);
            Topscore.color = new Color32(255, 255, 255, 255);

            Line.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            Line2.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        }
        else if (theme6 == true)
        {
            Theme6();

            score.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
            coins.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
            Todaysbest.color = new Color32(255, 255, 255, 255);
            Topscore.color = new Color32(255, 255, 255, 255);

            Line.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            Line2.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        }
        else
        {
            // With no flag set, the result is the same as theme5 being true.
            Theme5();

            score.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
            coins.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
            Todaysbest.color = new Color32(255, 255, 255, 255);
            Topscore.color = new Color32(255, 255, 255, 255);

            Line.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            Line2.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        }

    }

    #region THEMEs

    /// <summary>
    /// Keeps all FG and MS2G objects visible, giving them the index-0 sprites and tints. Every MS
    /// object is deactivated, so MSE is not used here. MS2G positions are left as placed in the
    /// scene.
    /// </summary>
    void Theme1()
    {
       
        for (int i = 0; i < FG.Length; i++)
        {
            FG[i].GetComponent<SpriteRenderer>().sprite = FGE[0];
            FG[i].GetComponent<SpriteRenderer>().color = new Color32(255, 85, 85, 255);

        }

        for (int i = 0; i < MS.Length; i++)
        {
            MS[i].SetActive(false);
        }

        for (int i = 0; i < MS2G.Length; i++)
        {
            MS2G[i].GetComponent<SpriteRenderer>().sprite = MS2E[0];
            MS2G[i].GetComponent<SpriteRenderer>().color = new Color32(205, 65, 65, 255);
        }



        // Both singletons are dereferenced directly, so a missing instance throws here, after the
        // local reskin has already been applied.
        CameraFollow2D.Instance.Theme1();
        Ship.Instance.Theme1();
       
    }
    #endregion

    #region THEMEs2

    /// <summary>
    /// Splits each group at index 4. The first four objects of FG, MS and MS2G are deactivated, and
    /// the rest receive the index-1 sprites and tints. Nothing here reactivates objects, so the
    /// hidden ones stay hidden for this scene.
    /// </summary>
    void Theme2()
    {
        for (int i = 0; i < 4; i++)
        {
            FG[i].SetActive(false);
        }
        for (int i = 0; i < 4; i++)
        {
            MS[i].SetActive(false);
        }

        for (int i = 0; i < 4; i++)
        {
            MS2G[i].SetActive(false);
        }


        // These loops start at 4 to skip the objects just hidden. With exactly four entries they
        // do nothing.
        for (int i = 4; i < FG.Length; i++)
        {
            FG[i].GetComponent<SpriteRenderer>().sprite = FGE[1];
            FG[i].GetComponent<SpriteRenderer>().color = new Color32(43, 25, 41, 255);

        }

        for (int i = 4; i < MS.Length; i++)
        {
            MS[i].GetComponent<SpriteRenderer>().sprite = MSE[1];
            MS[i].GetComponent<SpriteRenderer>().color = new Color32(54, 32, 52, 255);
        }

        for (int i = 4; i < MS2G.Length; i++)
        {
            // Only x is kept from the current position; y becomes -5.5 and z becomes 1, whatever
            // the object's previous depth was.
            MS2G[i].transform.position = new Vector3(MS2G[i].transform.position.x, -5.5f, 1);
            MS2G[i].GetComponent<SpriteRenderer>().sprite = MS2E[1];
            MS2G[i].GetComponent<SpriteRenderer>().color = new Color32(68, 41, 66, 255);
        }

        CameraFollow2D.Instance.Theme2();
        Ship.Instance.Theme2();
    }
    #endregion

    #region THEMEs3

    /// <summary>
    /// Unlike Theme1, Theme2 and Theme4, this hides nothing. It reskins every object in all three
    /// groups with the index-2 sprites, then splits MS2G by position.
    /// </summary>
    void Theme3()
    {
        for (int i = 0; i < FG.Length; i++)
        {
            FG[i].GetComponent<SpriteRenderer>().sprite = FGE[2];
            FG[i].GetComponent<SpriteRenderer>().color = new Color32(0, 0, 0, 255);

        }

        for (int i = 0; i < MS.Length; i++)
        {
            MS[i].GetComponent<SpriteRenderer>().sprite = MSE[2];
            MS[i].GetComponent<SpriteRenderer>().color = new Color32(71, 68, 68, 255);
        }

        for (int i = 0; i < MS2G.Length; i++)
        {
            MS2G[i].GetComponent<SpriteRenderer>().sprite = MS2E[2];
            MS2G[i].GetComponent<SpriteRenderer>().color = new Color32(60, 60, 60, 255);
        }

        // The first four MS2G objects go to y = 5.5 and the rest to y = -5.5, a mirror of each
        // other around y = 0. Both loops also force z to 1.
        for (int i = 0; i < 4 ; i++)
        {
             MS2G[i].transform.position = new Vector3(MS2G[i].transform.position.x, 5.5f, 1);
        }
        for (int i = 4; i < MS2G.Length; i++)
        {
            MS2G[i].transform.position = new Vector3(MS2G[i].transform.position.x, -5.5f, 1);
        }

        CameraFollow2D.Instance.Theme3();
        Ship.Instance.Theme3();

    }
    #endregion

    #region THEMEs4

    /// <summary>
    /// Like Theme1, this deactivates every MS object and leaves MS2G positions untouched. FG and
    /// MS2G get the index-3 sprites.
    /// </summary>
    void Theme4()
    {
        for (int i = 0; i < FG.Length; i++)
        {
            FG[i].GetComponent<SpriteRenderer>().sprite = FGE[3];
            FG[i].GetComponent<SpriteRenderer>().color = new Color32(213, 234, 0, 255);
        }

        for (int i = 0; i < MS.Length; i++)
        {
            MS[i].SetActive(false);
        }

        for (int i = 0; i < MS2G.Length; i++)
        {
            MS2G[i].GetComponent<SpriteRenderer>().sprite = MS2E[3];
            MS2G[i].GetComponent<SpriteRenderer>().color = new Color32(166, 182, 0, 255);
        }

        CameraFollow2D.Instance.Theme4();
        Ship.Instance.Theme4();
    }
    #endregion

    #region THEMEs5

    /// <summary>
    /// Uses the same position split as Theme3, applied before the reskin. Since positions and
    /// sprites are separate properties, the order does not change the result. All three groups get
    /// the index-4 sprites.
    /// </summary>
    void Theme5()
    {
        // Assumes MS2G has at least four entries. The second loop then handles any remaining
        // objects from index 4 up.
        for (int i = 0; i < 4; i++)
        {
            MS2G[i].transform.position = new Vector3(MS2G[i].transform.position.x, 5.5f, 1);
        }
        for (int i = 4; i < MS2G.Length; i++)
        {
            MS2G[i].transform.position = new Vector3(MS2G[i].transform.position.x, -5.5f, 1);
        }

        for (int i = 0; i < FG.Length; i++)
        {
            FG[i].GetComponent<SpriteRenderer>().sprite = FGE[4];
            FG[i].GetComponent<SpriteRenderer>().color = new Color32(2, 88, 130, 255);

        }

        for (int i = 0; i < MS.Length; i++)
        {
            MS[i].GetComponent<SpriteRenderer>().sprite = MSE[4];
            MS[i].GetComponent<SpriteRenderer>().color = new Color32(2, 111, 163, 255);
        }

        for (int i = 0; i < MS2G.Length; i++)
        {
            MS2G[i].GetComponent<SpriteRenderer>().sprite = MS2E[4];
            MS2G[i].GetComponent<SpriteRenderer>().color = new Color32(4, 139, 204, 255);
        }

        CameraFollow2D.Instance.Theme5();
        Ship.Instance.Theme5();
    }
    #endregion

    /// <summary>
    /// Identical to Theme5 in layout and sprites (index 4 for every group). The tints are the same
    /// three values Theme2 uses for FG, MS and MS2G.
    /// </summary>
    void Theme6()
    {
        for (int i = 0; i < 4; i++)
        {
            MS2G[i].transform.position = new Vector3(MS2G[i].transform.position.x, 5.5f, 1);
        }
        for (int i = 4; i < MS2G.Length; i++)
        {
            MS2G[i].transform.position = new Vector3(MS2G[i].transform.position.x, -5.5f, 1);
        }

        for (int i = 0; i < FG.Length; i++)
        {
            // Theme6 has no sprite slot of its own and reuses index 4.
            FG[i].GetComponent<SpriteRenderer>().sprite = FGE[4];
            FG[i].GetComponent<SpriteRenderer>().color = new Color32(43, 25, 41, 255);

        }

        for (int i = 0; i < MS.Length; i++)
        {
            MS[i].GetComponent<SpriteRenderer>().sprite = MSE[4];
            MS[i].GetComponent<SpriteRenderer>().color = new Color32(54, 32, 52, 255);
        }

        for (int i = 0; i < MS2G.Length; i++)
        {
            MS2G[i].GetComponent<SpriteRenderer>().sprite = MS2E[4];
            MS2G[i].GetComponent<SpriteRenderer>().color = new Color32(68, 41, 66, 255);
        }

        CameraFollow2D.Instance.Theme6();
        Ship.Instance.Theme6();
    }
}
