/*
 * Builds a random damage mask for a fence texture. Each pixel keeps the base colour but gets alpha
 * 0 where there is a hole and 1 elsewhere. Holes fill a central disc and spread outwards wherever
 * Perlin noise lies below a threshold that falls with distance from the centre. The result becomes
 * a sprite on the optional UI image and is passed to PixelBasedCoverage through SetDamageTexture,
 * so coverage must be assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomDamageGenerator : MonoBehaviour
{
    [Header("Damage Settings")]
    public int textureWidth = 256; 
    public int textureHeight = 256;
    [Range(0f, 1f)]
    public float minDamagePercentage = 0.3f; 
    [Tooltip("Adjust Perlin noise scale (higher = smaller/finer patterns).")]
    public float perlinScale = 5f;

    [Tooltip("Guaranteed hole radius (0 to 1, relative to half the texture).")]
    public float centerRadius = 0.3f;

    [Header("UI Image (Optional)")]
    public Image fenceDamageImage;

    [Header("Base Texture (for applying damage)")]
    public Texture2D baseTexture;
    private Texture2D damageTexture;
    public PixelBasedCoverage coverage;

    void Start()
    {
        
        GenerateDamagePattern();
        
    }

    void GenerateDamagePattern()
    {
        if (baseTexture != null)
        {
            // A base texture overrides the Inspector size so that pixel indices line up with
            // GetPixels, which needs the texture to be readable.
            textureWidth = baseTexture.width;
            textureHeight = baseTexture.height;
        }

        damageTexture = new Texture2D(textureWidth, textureHeight, TextureFormat.RGBA32, false);
        damageTexture.filterMode = FilterMode.Bilinear;
        damageTexture.wrapMode = TextureWrapMode.Clamp;
        
        float currentDamagePercentage = 0f;
        Color[] pixels = new Color[textureWidth * textureHeight];
        Color[] basePixels;
        if (baseTexture != null)
        {
            basePixels = baseTexture.GetPixels();
        }
        else
        {
            // Without a base texture every colour is white, so only alpha carries the pattern.
            basePixels = new Color[pixels.Length];
            for (int i = 0; i < basePixels.Length; i++)
            {
                basePixels[i] = Color.white;
            }
        }

        float centerX = textureWidth * 0.5f;
        float centerY = textureHeight * 0.5f;
        // Regenerates with fresh noise offsets until one pass damages at least minDamagePercentage
        // of the pixels. For 256x256 and 0.3 that is 19661 of 65536 pixels. Edge pixels cap what a
        // pass can reach, so after maxPasses passes the last one is kept.
        const int maxPasses = 100;
        int passes = 0;
        while (currentDamagePercentage < minDamagePercentage && passes++ < maxPasses)
        {
            // Large random offsets pick a different region of the noise field on each pass.
            float offsetX = Random.Range(0f, 10000f);
            float offsetY = Random.Range(0f, 10000f);
            int totalPixelsDamaged = 0;

            for (int y = 0; y < textureHeight; y++)
            {
                for (int x = 0; x < textureWidth; x++)
                {
                    // dx and dy run from -1 at the left or bottom edge to just under 1 at the
                    // other edge. Distance is therefore 0 at the centre, 1 at the edge midpoints
                    // and about 1.41 at the corners.
                    float dx = (x - centerX) / centerX;
                    float dy = (y - centerY) / centerY;
                    float distance = Mathf.Sqrt(dx * dx + dy * dy);

                    bool isCenterHole = distance < centerRadius;

                    float noise = Mathf.PerlinNoise(
                        offsetX + x * perlinScale / textureWidth,
                        offsetY + y * perlinScale / textureHeight
                    );
                    // At distance 0.5 the threshold is 0.5, so a pixel becomes a hole when its
                    // noise is under 0.5. At distance 1 or more the threshold is 0 or less, and
                    // noise, which stays roughly between 0 and 1, makes almost no holes there.
                    float holeThreshold = 1f - distance; 
                    bool isHole = isCenterHole || noise < holeThreshold;

                    int index = y * textureWidth + x;
                    Color basePixel = basePixels[index];

                    if (isHole)
                    {
                        pixels[index] = new Color(
                            basePixel.r,
                            basePixel.g,
                            basePixel.b,
                            0f
                        );
                        totalPixelsDamaged++;
                    }
                    else
                    {
                        pixels[index] = new Color(
                            basePixel.r,
                            basePixel.g,
                            basePixel.b,
                            1f
                        );
                    }
                }
            }

            // Each pass overwrites every pixel, so only the last pass's pattern and ratio are
            // kept.
            currentDamagePercentage = (float)totalPixelsDamaged / pixels.Length;
        }

        
        damageTexture.SetPixels(pixels);
        damageTexture.Apply();

        
        // A centred pivot, 100 pixels per unit and a rect spanning the full texture.
        Sprite damageSprite = Sprite.Create(
            damageTexture,
            new Rect(0f, 0f, textureWidth, textureHeight),
            new Vector2(0.5f, 0.5f),
            100
        );

        if (fenceDamageImage != null)
        {
            fenceDamageImage.sprite = damageSprite;
        }

        Debug.Log($"Damage pattern generated. {currentDamagePercentage * 100f:F2}% damaged.");
        coverage.SetDamageTexture(damageTexture);
    }
    
    
}
