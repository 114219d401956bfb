/*
 * Drives the player ship's tap-to-teleport effect, its reactions to trigger collisions, and its
 * visual themes. tapbtn hides RadarnPointer, records Pointer_ship's position in setpos, shows the
 * orb at orbscale and shrinks the ship over 0.2 seconds. comeback then runs, moves the ship to
 * setpos, grows it back and shows RadarnPointer again. When that grow tween completes, orbout
 * hides the orb. Hazards slice the ship and end the game after a delay, coins are collected, and
 * the Theme methods swap the sprite and the shockwave colour.
 */
using UnityEngine;

public class Ship : MonoBehaviour
{
    [Tooltip("scale down ship to this value"), Header("Ship_ScaleFactors")]
    public float scaledownto;
    [Tooltip("scale back ship to this value")]
    public float scalebackto;
    
    
    [Header("RP")]
    public GameObject RadarnPointer;
    
    
    [Header("Orb")]
    public GameObject orb;

    
    [Tooltip("ship Teleport to this Place"),Header("Ship_Teleport_To")]
    public GameObject Pointer_ship;
   
    public GameObject shockwave;
    Vector3 setpos ;

    [Header("Ship_themes")]
    public Sprite ShipT1;
    public Sprite ShipT2;
    public Sprite ShipT3;
    public Sprite ShipT4;
    public Sprite ShipT5;
   
    public Vector3 orbscale;

    public static Ship shipinstance;
    /// <summary>
    /// Returns the cached shipinstance and searches the scene only while it compares equal to null,
    /// which includes after a destroyed Unity object.
    /// </summary>
    public static Ship Instance
    {
        get
        {
            if (shipinstance == null)
            {
                shipinstance = FindObjectOfType<Ship>();
            }

            return shipinstance;
        }
    }

    public void tapbtn()
    {

       
        RadarnPointer.SetActive(false);
        // The target is captured at tap time, so the ship lands where the pointer was at tap time,
        // even if the pointer moves during the shrink.
        setpos = Pointer_ship.transform.position  ;
        SoundManager.PlaySFX("warpSound");

        orb.transform.localScale = new Vector3(orbscale.x, orbscale.y, orbscale.z);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(scaledownto, scaledownto, scaledownto), "time", .2F, "easeType", iTween.EaseType.easeInOutExpo));
        // The 0.2 second delay matches the shrink tween's time, so the jump happens when the ship
        // is at its smallest.
        Invoke("comeback",0.2f);        
    }
    
    void comeback()
    {
        transform.position = setpos; 
        
        // iTween sends "orbout" to this GameObject when the grow tween finishes, so the orb
        // disappears only after the ship is back to full size.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(scalebackto, scalebackto, scalebackto), "time", .2F, "easeType", iTween.EaseType.easeInOutExpo,"oncomplete","orbout"));
        RadarnPointer.SetActive(true);
        
    }

    void orbout()
    {
        orb.transform.localScale = new Vector3(0,0,0);
    }

    /// <summary>
    /// The checks are separate ifs, but a collider has one tag, so only one branch runs per
    /// contact.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "spike")
        {
            CameraFollow2D.ShakeScene();
            GetComponent<SpriteSlicer>().Slice();
            SoundManager.PlaySFX("ShipDestroyedSound");
            // The one second delay lets the slicing, sound and shake play before the game over.
            Invoke("GameOver",1f);
            
        }
        if (other.gameObject.tag == "Trap2")
        {
            CameraFollow2D.ShakeScene();
            GetComponent<SpriteSlicer>().Slice();
            SoundManager.PlaySFX("ShipDestroyedSound");
            Invoke("GameOver",1f);
            
        }
        if (other.gameObject.tag == "boundup")
        {
            CameraFollow2D.ShakeScene();
            // Snaps the ship to y 5 and z 1, so the slice happens at the boundary.
            transform.position = new Vector3(transform.position.x, 5, 1);
            SoundManager.PlaySFX("ShipDestroyedSound");
            Invoke("GameOverChopper",0f);
            Invoke("GameOver",1f);
        }
        if (other.gameObject.tag == "bounddown")
        {
            CameraFollow2D.ShakeScene();
            transform.position = new Vector3(transform.position.x, -5, 1);
            SoundManager.PlaySFX("ShipDestroyedSound");
            Invoke("GameOverChopper",0f);
            Invoke("GameOver",1f);
        }
        if (other.gameObject.tag == "Coin")
        {
            // The coin is deactivated rather than destroyed, and the shockwave spawns where the
            // coin was.
            Instantiate(shockwave, other.transform.position, Quaternion.identity);
            other.gameObject.SetActive(false);
            SoundManager.PlaySFX("pickup");
            GameManager.coinscore++;
        }
        
    }
    void GameOverChopper()
    {
        GetComponent<SpriteSlicer>().Slice();
    }
    
    void GameOver()
    {
        GameManager.Instance.GameOver();
    }

    /// <summary>
    /// Each theme changes the shockwave object itself, so shockwaves instantiated afterwards carry
    /// the new start colour.
    /// </summary>
    public void Theme1()
    {
        GetComponent<SpriteRenderer>().sprite = ShipT1;
        shockwave.GetComponent<ParticleSystem>().startColor = new Color32(107, 120, 116, 255);
    }
    public void Theme2()
    {
        GetComponent<SpriteRenderer>().sprite = ShipT2;
        shockwave.GetComponent<ParticleSystem>().startColor = new Color32(255, 255, 255, 255);
    }
    
    public void Theme3()
    {
        GetComponent<SpriteRenderer>().sprite = ShipT3;
        shockwave.GetComponent<ParticleSystem>().startColor = new Color32(107, 120, 116, 255);
    }
    
    public void Theme4()
    {
        GetComponent<SpriteRenderer>().sprite = ShipT4;
        shockwave.GetComponent<ParticleSystem>().startColor = new Color32(255, 255, 255, 255);
    }
    
    public void Theme5()
    {
        GetComponent<SpriteRenderer>().sprite = ShipT5;
        shockwave.GetComponent<ParticleSystem>().startColor = new Color32(107, 120, 116, 255);
    }
    
    public void Theme6()
    {
        GetComponent<SpriteRenderer>().sprite = ShipT5;
        shockwave.GetComponent<ParticleSystem>().startColor = new Color32(107, 120, 116, 255);
    }
}
