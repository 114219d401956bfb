using UnityEngine;

/// <summary>
/// Follows the target along x at its own height and depth, shakes around that place after
/// ShakeScene, and sets the background colour of each theme.
/// </summary>
public class CameraFollow2D : MonoBehaviour
{
    [Tooltip("the camera follows this along x")]
    public Transform target;

    [Header("Shake")]
    public float shakeduration = 0.3f;
    public float shakeamount = 0.2f;
    float shaketime;

    Vector3 place;

    public static CameraFollow2D camerainstance;
    public static CameraFollow2D Instance
    {
        get
        {
            if (camerainstance == null)
            {
                camerainstance = FindObjectOfType<CameraFollow2D>();
            }

            return camerainstance;
        }
    }

    public static void ShakeScene()
    {
        Instance.shaketime = Instance.shakeduration;
    }

    void Start()
    {
        place = transform.position;
    }

    void LateUpdate()
    {
        place.x = target.position.x;
        transform.position = place;
        if (shaketime > 0)
        {
            shaketime -= Time.deltaTime;
            transform.position = place + new Vector3(Random.Range(-shakeamount, shakeamount), Random.Range(-shakeamount, shakeamount), 0);
        }
    }

    public void Theme1()
    {
        GetComponent<Camera>().backgroundColor = new Color32(236, 112, 99, 255);
    }

    public void Theme2()
    {
        GetComponent<Camera>().backgroundColor = new Color32(82, 52, 79, 255);
    }

    public void Theme3()
    {
        GetComponent<Camera>().backgroundColor = new Color32(96, 93, 93, 255);
    }

    public void Theme4()
    {
        GetComponent<Camera>().backgroundColor = new Color32(244, 255, 148, 255);
    }

    public void Theme5()
    {
        GetComponent<Camera>().backgroundColor = new Color32(5, 166, 240, 255);
    }

    /// <summary>
    /// Theme6 has Theme2's purple background, as its level colours are Theme2's.
    /// </summary>
    public void Theme6()
    {
        GetComponent<Camera>().backgroundColor = new Color32(82, 52, 79, 255);
    }
}
