using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene, with the game's statics as a fresh start of the game has them.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Reset();
    }

    protected static void Reset()
    {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        ThemeChanger.theme1 = ThemeChanger.theme2 = ThemeChanger.theme3 = false;
        ThemeChanger.theme4 = ThemeChanger.theme5 = ThemeChanger.theme6 = false;
        sector.secspeed = 0;
        GameManager.coinscore = 0;
    }
}
