// Stand-in for the third-party SimplePool script: only Despawn, which the game's scripts call.
using UnityEngine;

public static class SimplePool
{
    /// <summary>Returns the object to the pool: it is deactivated, ready to be used again.</summary>
    public static void Despawn(GameObject obj)
    {
        obj.SetActive(false);
    }
}
