/*
 * Puts a small sprite on an object with a SpriteSlicer, slices it, and checks the pieces: which
 * pixels each holds, where they sit, what physics they get and how they fade and go. Any
 * Rigidbody2D in the scene counts as a chunk, since the test objects have none of their own.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SpriteSlicerTests : SceneTest
{
    // A 4 by 4 sprite, four pixels a unit, whose top right quarter is fully transparent; red counts
    // the pixels from the bottom left.
    static GameObject Sliceable(Action<SpriteSlicer> setup)
    {
        Texture2D texture = new Texture2D(4, 4);
        // SetPixels fills rows from the bottom, so index i is column i % 4, row i / 4. Alpha is 0
        // where both are 2 or more, as for pixel 10 at column 2, row 2.
        texture.SetPixels(Enumerable.Range(0, 16).Select(i => new Color(i / 16f, 0, 0, i % 4 >= 2 && i >= 8 ? 0 : 1)).ToArray());
        return Sliceable(Sprite.Create(texture, new Rect(0, 0, 4, 4), new Vector2(.5f, .5f), 4), setup);
    }

    static GameObject Sliceable(Sprite sprite, Action<SpriteSlicer> setup)
    {
        GameObject g = new GameObject("Sliced");
        // The object starts inactive so that setup fills in the slicer's fields before it is
        // enabled and starts.
        g.SetActive(false);
        g.transform.position = new Vector3(1, 2, 0);
        g.AddComponent<SpriteRenderer>().sprite = sprite;
        g.AddComponent<BoxCollider2D>();
        g.AddComponent<ParticleSystem>();
        setup(g.AddComponent<SpriteSlicer>());
        g.SetActive(true);
        return g;
    }

    static Rigidbody2D[] Chunks()
    {
        return UnityEngine.Object.FindObjectsOfType<Rigidbody2D>();
    }

    [Fact]
    public void SliceCutsTheVisibleChunksOverTheOriginalThenFadesAndDestroysThem()
    {
        GameObject g = Sliceable(s =>
        {
            s.chunkMass = 3;
            s.killDelay = 1;
            // Each range has equal ends, which pins any pick from it to that one value.
            s.explosionForceRange = new Vector2(10, 10);
            s.angularVelocityRange = new Vector2(5, 5);
        });
        Engine.Run(0.02f);
        g.GetComponent<SpriteSlicer>().Slice();

        Assert.False(g.activeSelf);
        Rigidbody2D[] chunks = Chunks();
        Assert.Equal(3, chunks.Length);
        Assert.All(chunks, c => Assert.Equal("Chunks", c.transform.parent.gameObject.name));
        // The expected chunks run row by row from the bottom, left to right, and each lists its 2
        // by 2 block from its bottom row. The transparent block of pixels 10, 11, 14 and 15 gives
        // no chunk.
        Assert.Equal(new[] { 0, 1, 4, 5, 2, 3, 6, 7, 8, 9, 12, 13 }.Select(i => i / 16f),
            chunks.SelectMany(c => c.GetComponent<SpriteRenderer>().sprite.texture.GetPixels()).Select(p => p.r));
        Assert.Equal(1, chunks.Average(c => c.transform.position.x), 4);
        Assert.Equal(2, chunks.Average(c => c.transform.position.y), 4);
        // Two pixels at four a unit put neighbouring chunks 0.5 apart.
        Assert.Equal(0.5f, chunks[1].transform.position.x - chunks[0].transform.position.x, 4);
        Assert.Equal(0.5f, chunks[2].transform.position.y - chunks[0].transform.position.y, 4);
        Assert.All(chunks, c => Assert.Equal(3, c.mass));
        // Each chunk is pushed away from the original's x of 1, toward the side it lies on.
        Assert.All(chunks, c => Assert.Equal(Math.Sign(c.transform.position.x - 1), Math.Sign(c.totalForce.x)));
        Assert.All(chunks, c => Assert.Equal(5, Math.Abs(c.totalTorque)));
        Sprite[] pieces = chunks.Select(c => c.GetComponent<SpriteRenderer>().sprite).ToArray();

        Engine.Run(1.5f);
        // With a kill delay of 1, the chunks are partly faded at 1.5 seconds and gone by 2.1,
        // along with their sprites and textures.
        Assert.All(chunks, c => Assert.InRange(c.GetComponent<SpriteRenderer>().color.a, 0.3f, 0.7f));
        Engine.Run(0.6f);
        Assert.Empty(Chunks());
        Assert.All(pieces, p => Assert.True(p == null && p.texture == null));
    }

    [Fact]
    public void SliceSplitsTheMassAndGivesCollidersAndTheParentsComponentsWhenAsked()
    {
        GameObject g = Sliceable(s =>
        {
            s.chunkMass = 8;
            s.splitMassAmongChunks = true;
            s.chunksHaveCollision = true;
            s.inheritParentPropterties = true;
            s.transform.localScale = new Vector3(2, 2, 1);
        });
        Engine.Run(0.02f);
        g.GetComponent<SpriteSlicer>().Slice();
        Engine.Run(0.02f);

        Rigidbody2D[] chunks = Chunks();
        Assert.Equal(3, chunks.Length);
        // 8 split over the grid's four cells, the dropped transparent one counted, gives 2 each.
        Assert.All(chunks, c => Assert.Equal(2, c.mass));
        Assert.All(chunks, c => Assert.NotNull(c.GetComponent<ParticleSystem>()));
        // Chunks copy the parent's ParticleSystem but not the slicer itself.
        Assert.All(chunks, c => Assert.Null(c.GetComponent<SpriteSlicer>()));
        // The box is in the chunk's own units, which its scale of 2 makes world units.
        BoxCollider2D box = Assert.Single(chunks[0].gameObject.GetComponents<BoxCollider2D>());
        Assert.Equal(new Vector2(0.25f, 0.25f), box.size);
        Assert.Equal(new Vector2(-0.125f, -0.125f), box.offset);
    }

    [Fact]
    public void SliceOnAwakeSlicesAtStart()
    {
        GameObject g = Sliceable(s => s.sliceOnAwake = true);
        Engine.Run(0.02f);
        Assert.False(g.activeSelf);
        Assert.Equal(3, Chunks().Length);
    }

    [Fact]
    public void FizzleTakesTheSameNumberOfPixelsFromEveryEdge()
    {
        foreach (int pixels in new[] { 0, 1 })
        {
            // A 1 by 1 grid makes one chunk, which the test expects to be 8 by 8 and fully opaque
            // when nothing is fizzled.
            GameObject g = Sliceable(Level.Blank("Ship"), s =>
            {
                s.sliceDimensions = new Vector2(1, 1);
                s.fizzleEgdes = true;
                s.pixelsToFizzle = pixels;
            });
            Engine.Run(0.02f);
            g.GetComponent<SpriteSlicer>().Slice();
            Color[] chunk = Chunks().Single().GetComponent<SpriteRenderer>().sprite.texture.GetPixels();
            for (int i = 0; i < 64; i++)
            {
                int x = i % 8, y = i / 8;
                // With one pixel to fizzle, only the outer ring one pixel wide loses alpha; with
                // zero, no pixel does.
                bool edge = x < pixels || x >= 8 - pixels || y < pixels || y >= 8 - pixels;
                Assert.Equal(edge, chunk[i].a < 1);
            }
            // Without this, the next pass would find two chunks and Single would throw.
            Reset();
        }
    }
}
