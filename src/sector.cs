/*
 * Scrolls the object left at the shared static secspeed and returns it to SimplePool once it is
 * more than 18 units left of the main camera.
 */
using UnityEngine;

public class sector : MonoBehaviour
{
    public static float secspeed;
    GameObject Camera;

    void Start()
    {
        Camera = GameObject.FindGameObjectWithTag("MainCamera");
    }


    void LateUpdate()
    {
        transform.Translate(Vector2.left * secspeed * Time.deltaTime);
        float CamLeftEdge = Camera.transform.position.x - 18f;

        if (transform.position.x < CamLeftEdge)
        {
            SimplePool.Despawn(gameObject);
        }
    }
}
