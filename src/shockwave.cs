/*
 * Scrolls left every frame at the same shared speed as sector objects.
 */
using UnityEngine;

public class shockwave : MonoBehaviour {

    void LateUpdate()
    {
        transform.Translate(Vector2.left * sector.secspeed * Time.deltaTime);
    }
}
