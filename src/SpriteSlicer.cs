using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Cuts the sprite into a grid of physics chunks under a "Chunks" object. That object's own
/// SpriteSlicer fades the chunks and then destroys them all.
/// </summary>
[AddComponentMenu("Effects/Sprite Slicer")]
public class SpriteSlicer : MonoBehaviour
{
    [Header("General Settings")]
    [Tooltip("Destroy this GameObject on slicing?")]
    public bool destroyOriginalObject = true;
    [Tooltip("On slicing, should chunks inherit this GameObject's properties, components, and children?")]
    public bool inheritParentPropterties;
    [Tooltip("Should the sprite slice when the script starts. (useful for testing)")]
    public bool sliceOnAwake;

    [Header("Slice Settings")]
    [Tooltip("Number of chunks to slice into horizontally and vertically.")]
    public Vector2 sliceDimensions = new Vector2(2, 2); //how many chunks to slice into
    [Tooltip("Mass given to each chunk.")]
    public float chunkMass = 1;
    [Tooltip("The amount of gravity each chunk is given.")]
    public float chunkGravityScale = 1;

    [Header("Collision")]
    [Tooltip("Should chunks have collision? (this will give chunks box colliders that try to get as close to the shape of the chunk)")]
    public bool chunksHaveCollision;
    [Tooltip("If using collision, will give chunks polygon colliders for more detailed collisions.(though polygonal colliders are more intensive for physics)")]
    public bool useAdvancedCollision;
    [Tooltip("The 2D physics material given to chunks.")]
    public PhysicsMaterial2D chunkPhysMat;

    [Header("Explosion Settings")]
    [Tooltip("Min and max values for the explosion force given to all the chunks.")]
    public Vector2 explosionForceRange;
    [Tooltip("Min and max values for the uplift modifier of the explosion")]
    public Vector2 explosionUpliftRange;
    [Tooltip("Min and max values for the angular velocity given to chunks on slicing.")]
    public Vector2 angularVelocityRange;
    [Tooltip("Should the mass listed above be divided into equal parts for each chunk?")]
    public bool splitMassAmongChunks;
    [Tooltip("The amount of linear drag each chunk is given.")]
    public float chunkLinearDrag;
    [Tooltip("The amount of angular drag each chunk is given.")]
    public float chunkAngularDrag;
    [Tooltip("This option will fizzle the edges of each chunk a bit, this can create an interesting effect and sometimes make chunks look burnt.")]
    public bool fizzleEgdes;
    [Tooltip("If fizzling edges, how many pixels to fizzle from the edges of the chunk.")]
    public int pixelsToFizzle;

    [Header("Lifetime Settings")]
    [Tooltip("The amount of time in seconds before the chunks start to die.")]
    public float killDelay = 2;
    [Tooltip("The amount of time in seconds it takes the chunks to die after the kill delay.")]
    public float killDuration = 1;
    [Tooltip("During the death of the chunks, they will fade.")]
    public bool chunksFadeOverDeath = true;
    [Tooltip("During the death of the chunks, they will shrink.")]
    public bool chunksShrinkOverDeath;

    [HideInInspector]
    public SpriteRenderer[] sprites;
    [HideInInspector]
    public bool logdebug = true;

    private Sprite eSprite;

    // Use this for initialization
    void Start()
    {
        if (sliceOnAwake)
        {
            FixedUpdate(); // no FixedUpdate has set eSprite yet, and Slice reads it
            Slice();
        }
    }

    void FixedUpdate()
    {
        // Slice reads eSprite, which is set here; Start calls this first when it slices.
        if (GetComponent<SpriteRenderer>())
            eSprite = GetComponent<SpriteRenderer>().sprite;
        else
        {
            if (logdebug)
                Debug.LogError("The SpriteSlicer script required the attached GameObject to have a sprite renderer component.");
            return;
        }
    }


    //the main logic for the slicing of the sprite
    public void Slice()
    {
        Texture2D origTexture2D = eSprite.texture;


        // Pixels per world unit after scaling. For example, 100 ppu at scale 0.5 gives 200, so a
        // 50-pixel offset becomes 0.25 units.
        Vector2 pixelDimensions = new Vector2((eSprite.pixelsPerUnit / transform.localScale.x), (eSprite.pixelsPerUnit / transform.localScale.y));

        // GetPixels needs a readable texture and reads the whole texture, so the sprite is
        // expected to fill its texture.
        Color[] fPixels = origTexture2D.GetPixels();

        int origWidth = origTexture2D.width;
        int origHeight = origTexture2D.height;

        //create the parent object that will hold all the slices
        GameObject nSpriteSlicer = new GameObject();
        nSpriteSlicer.name = "Chunks";
        SpriteSlicer cSlicer = nSpriteSlicer.AddComponent<SpriteSlicer>();
        cSlicer.logdebug = false;
        cSlicer.chunksFadeOverDeath = chunksFadeOverDeath;
        cSlicer.chunksShrinkOverDeath = chunksShrinkOverDeath;
        cSlicer.killDelay = killDelay;
        cSlicer.killDuration = killDuration;

        List<Color[]> setRows = new List<Color[]>();
        // GetPixels is ordered row by row from the bottom, so row 0 is the bottom row and y grows
        // upward, as world y does.
        for (int i = 0; i < origHeight; i++)
        {
            List<Color> setRow = new List<Color>();
            int rowIndex = i * origWidth;
            for (int j = 0; j < origWidth; j++)
            {
                setRow.Add(fPixels[rowIndex + j]);
            }

            setRows.Add(setRow.ToArray());
        }

        Color[][] myPixels = setRows.ToArray();

        // Both components must be whole and non-zero. A fractional value does not parse, and zero
        // divides by zero below.
        int chunksX = int.Parse(sliceDimensions.x.ToString());
        int chunksY = int.Parse(sliceDimensions.y.ToString());

        // The integer division already floors, so leftover pixels are dropped. For example, width
        // 101 with 2 chunks gives 50 each, and column 100 is never used.
        int chunkWidth = Mathf.FloorToInt(origWidth / chunksX);
        int chunkHeight = Mathf.FloorToInt(origHeight / chunksY);

        List<SpriteRenderer> cRenderers = new List<SpriteRenderer>();
        List<Rigidbody2D> cRigidbodies = new List<Rigidbody2D>();

        //go through each chunk
        for (int i = 0; i < chunksY; i++)
        {
            int y = (i * chunkHeight);

            for (int j = 0; j < chunksX; j++)
            {
                int x = (j * chunkWidth);

                // Resizes a copy, so the original texture is not changed.
                Texture2D chunkTexture2D = Instantiate(eSprite.texture);
                chunkTexture2D.Resize(chunkWidth, chunkHeight);

                //the sprites pixels for this chunk
                List<Color> chunkPixels = new List<Color>();

                //size of this chunk
                int minY = chunkHeight;
                int maxY = 0;
                int minX = chunkWidth;
                int maxX = 0;

                //a flag that determines if this chunk has any visible parts, if not, dont spawn it
                bool emptyChunk = true;

                for (int z = 0; z < chunkHeight; z++)
                {
                    for (int k = 0; k < chunkWidth; k++)
                    {
                        Color sPixel = myPixels[y + z][x + k];

                        //fizzle the edges of the chunks
                        if (fizzleEgdes)
                        {
                            // The pixelsToFizzle pixels nearest each edge lose 0.2 to 1 of their
                            // alpha.
                            if (k < pixelsToFizzle || k >= (chunkWidth - pixelsToFizzle) || z < pixelsToFizzle || z >= (chunkHeight - pixelsToFizzle))
                            {
                                sPixel.a -= Random.Range(.200f, 1);
                            }
                        }

                        //check to see if this pixel is visible
                        if (sPixel.a > 0)
                        {
                            emptyChunk = false;

                            if (chunksHaveCollision && !useAdvancedCollision)
                            {
                                if (k < minX)
                                    minX = k;
                                if (k > maxX)
                                    maxX = k;
                                if (z < minY)
                                    minY = z;
                                if (z > maxY)
                                    maxY = z;
                            }
                        }

                        chunkPixels.Add(sPixel);
                    }
                }

                // Skipped chunks get no rigidbody, so cRigidbodies can hold fewer than chunksX *
                // chunksY entries.
                if (emptyChunk)
                {
                    Destroy(chunkTexture2D);
                    continue; //we dont need to do any work on this chunk since its completely invisible
                }

                chunkTexture2D.SetPixels(chunkPixels.ToArray());
                chunkTexture2D.Apply(false);

                GameObject chunkObj;
                if (inheritParentPropterties)
                {
                    //make a new object that copies all the components and everything of the original object
                    chunkObj = Instantiate(gameObject);
                    cRenderers.Add(chunkObj.GetComponent<SpriteRenderer>());
                    chunkObj.GetComponent<SpriteRenderer>().sortingOrder = 7;
                }
                else
                {
                    //make a new object that has a sprite renderer
                    chunkObj = new GameObject(); //create the indivual chunk
                    cRenderers.Add(chunkObj.AddComponent<SpriteRenderer>());
                    chunkObj.GetComponent<SpriteRenderer>().sortingOrder = 7;
                }

                chunkObj.name = "Chunk";

                //make the child of the chunk parent object
                chunkObj.transform.SetParent(nSpriteSlicer.transform);

                // The centre pivot and the same ppu make the chunk's world size match its pixel
                // region.
                chunkObj.GetComponent<SpriteRenderer>().sprite = Sprite.Create(chunkTexture2D, new Rect(0, 0, chunkTexture2D.width, chunkTexture2D.height), new Vector2(.5f, .5f), eSprite.pixelsPerUnit);

                //move the individual chunk to its correct relative position to the original sprite
                chunkObj.transform.position = new Vector3(transform.position.x + (x / pixelDimensions.x), transform.position.y + (y / pixelDimensions.y), transform.position.z);
                chunkObj.transform.localScale = transform.localScale;

                #region physics
                //add proper physic components
                foreach (Collider2D col in chunkObj.GetComponents<Collider2D>())
                {
                    //remove any previous colliders
                    Destroy(col);
                }
                if (chunksHaveCollision)
                {
                    if (useAdvancedCollision)
                    {
                        //add a proper polygon collider to this chunk for more accurate collision
                        PolygonCollider2D cPolygonCollider = chunkObj.AddComponent<PolygonCollider2D>();
                        cPolygonCollider.sharedMaterial = chunkPhysMat;
                    }
                    else
                    {
                        //add a proper box collider to this chunk for more accurate collision
                        BoxCollider2D cBoxCollider = chunkObj.AddComponent<BoxCollider2D>();
                        cBoxCollider.sharedMaterial = chunkPhysMat;

                        //do some math to figure out the bounds of the collider
                        float offsetX = ((maxX - minX) / 2f + minX);
                        offsetX -= (chunkWidth / 2f);
                        float offsetY = ((maxY - minY) / 2f + minY);
                        offsetY -= (chunkHeight / 2f);
                        // In the chunk's own units, as its sprite is; the chunk's scale makes them world units.
                        cBoxCollider.size = new Vector2((maxX - minX) / eSprite.pixelsPerUnit, (maxY - minY) / eSprite.pixelsPerUnit);
                        cBoxCollider.offset = new Vector2(offsetX / eSprite.pixelsPerUnit, offsetY / eSprite.pixelsPerUnit);
                    }
                }

                //add a rigidbody if not one to help move the chunks
                Rigidbody2D chunkBody;
                if (!chunkObj.GetComponent<Rigidbody2D>())
                {
                    chunkBody = chunkObj.AddComponent<Rigidbody2D>();
                }
                else
                {
                    chunkBody = chunkObj.GetComponent<Rigidbody2D>();
                }
            	chunkBody.mass = chunkMass;
            	if(splitMassAmongChunks)
            	    chunkBody.mass /= (sliceDimensions.x * sliceDimensions.y);
                chunkBody.gravityScale = chunkGravityScale;
                chunkBody.drag = chunkLinearDrag;
                chunkBody.angularDrag = chunkAngularDrag;




                cRigidbodies.Add(chunkBody);
                #endregion

                //make sure the chunk does not inherit the parent's SpriteSlicer component
                Destroy(chunkObj.GetComponent<SpriteSlicer>());
            }
        }

        //now center all the chunks over the original sprite
        List<Vector3> positions = new List<Vector3>();
        foreach (Rigidbody2D chunkBody in cRigidbodies.ToArray())
        {
            positions.Add(chunkBody.transform.position);
        }
        Vector3 center = Center(positions.ToArray());
        Vector3 offset = center - transform.position;
        // Radius is in pixels while distances are in world units. For example, a 64-pixel texture
        // gives 70.4, so a chunk 0.3 units out keeps a wearoff of about 0.996.
        float radius = origTexture2D.width;
        if (origTexture2D.height > radius)
            radius = origTexture2D.height;

        radius *= 1.1f;

        foreach (Rigidbody2D chunkBody in cRigidbodies.ToArray())
        {
            chunkBody.transform.position -= offset;

            //give the body a nice little boost outward
            float xF = Random.Range(explosionForceRange.x, explosionForceRange.y); //the modifier for the force on the x axis
            // The sign is flipped, so a positive uplift u gives upWearoff = 1 + u / radius, which
            // is above 1.
            float yU = -(Random.Range(explosionUpliftRange.x, explosionUpliftRange.y)); //mod for the force on the y axis
            AddExplosionForce(chunkBody, xF, transform.position, radius, yU);

            chunkBody.AddTorque(modTorque());
        }

        cSlicer.sprites = cRenderers.ToArray();
        // The parent object owns the lifetime from here, and destroying it takes every chunk with
        // it.
        cSlicer.StartKill();

        //deactivate the original object
        if (destroyOriginalObject)
        {
            // Only deactivates, so references to this object stay valid.
            gameObject.SetActive(false);
        }
    }

    //help to get some positive and negative spin
    float modTorque()
    {
        // The int overload excludes its maximum, so this is 0 or 1, an even chance of either spin
        // direction.
        int isPos = Random.Range(0, 2);
        float nTorque = Random.Range(angularVelocityRange.x, angularVelocityRange.y);
        if (isPos == 0)
            return nTorque;
        else
            return -nTorque;
    }

    //get the center of some positions
    private Vector3 Center(Vector3[] positions)
    {
        Vector3 center = Vector3.zero;
        for (int i = 0; i < positions.Length; i++)
        {
            center += positions[i];
        }
        // An empty array divides by zero here.
        center /= positions.Length;
        return center;
    }

    //simple function to help with creating an explosive force
    private void AddExplosionForce(Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius, float upliftModifier)
    {
        var dir = (body.transform.position - explosionPosition);
        // Beyond the radius, wearoff goes negative and the force points back toward the centre.
        var wearoff = 1.0f - (dir.magnitude / explosionRadius);

        Vector3 baseForce = dir.normalized * explosionForce * wearoff;
        body.AddForce(baseForce);
        float upWearoff = 1 - (upliftModifier / explosionRadius);
        Vector3 upliftForce = Vector2.up * explosionForce * upWearoff;
        body.AddForce(upliftForce);
    }

    //kick off our kill coroutine
    public void StartKill()
    {
        StartCoroutine(KillCo());
    }

    
    //routine to manage the lifetime of a sprite chunk
    IEnumerator KillCo()
    {
        yield return new WaitForSeconds(killDelay);

        if (chunksShrinkOverDeath || chunksFadeOverDeath)
        {
            bool done = false;
            float tm = 0;
            // All chunks were given the original's scale, so the first chunk stands for all. At
            // least one chunk must exist.
            Vector3 tScale = sprites[0].transform.localScale;
            while (!done)
            {
                // Lerp clamps, so once tm passes 1, pow stays 0. The loop then runs one more frame
                // before stopping.
                float pow = Mathf.Lerp(1, 0, tm);
                foreach (SpriteRenderer sR in sprites)
                {
                    if (chunksShrinkOverDeath)
                        sR.transform.localScale = (tScale * pow);
                    if (chunksFadeOverDeath)
                    {
                        Color tC = sR.color;
                        // Only lowers alpha, so a chunk already more transparent keeps its own
                        // tint.
                        if (pow < tC.a)
                        {
                            tC.a = pow;
                            sR.color = tC;
                        }
                    }
                }
                if (tm <= 1)
                    tm += (Time.deltaTime / killDuration);
                else
                    done = true;
                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            yield return new WaitForSeconds(killDuration);
        }

        // The chunks' textures and sprites were made at runtime and do not go with their objects.
        foreach (SpriteRenderer sR in sprites)
        {
            Destroy(sR.sprite.texture);
            Destroy(sR.sprite);
        }
        Destroy(gameObject);
    }


}
