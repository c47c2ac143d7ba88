using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Measures what fraction of the fence's transparent hole pixels lie under planks.
/// </summary>
public class PixelBasedCoverage : MonoBehaviour
{
    [Header("Damage Overlay")]
    public RectTransform damageRect;   // The fence UI (RectTransform)
    public Texture2D damageTexture;    // The damaged fence texture

    [Header("Planks")]
    public List<RectTransform> plankRects; // All plank RectTransforms

    [Header("Settings")]
    public bool debugLog = false;
    public float coveragePercentage;   // Final coverage result

    [Range(0f, 1f)]
    public float holeAlphaThreshold = 0.1f;

    /// <summary>
    /// Assign the damaged fence texture.
    /// </summary>
    public void SetDamageTexture(Texture2D texture)
    {
        damageTexture = texture;
    }
   
    public float GetCoveragePercentage(){
        return coveragePercentage;
    }

    /// <summary>
    /// Cost is width × height × plank count. GetPixel requires the texture to be marked readable.
    /// </summary>
    public void CalculatePixelCoverage()
    {
        if (damageRect == null || damageTexture == null)
        {
            Debug.LogWarning("PixelBasedCoverage: Missing damageRect or damageTexture!");
            return;
        }

        int totalHolePixels = 0;    // How many pixels are "holes"
        int coveredHolePixels = 0;  // How many of those hole pixels are behind planks

        int textureWidth = damageTexture.width;
        int textureHeight = damageTexture.height;

        // Iterate all pixels in the fence texture
        for (int y = 0; y < textureHeight; y++)
        {
            for (int x = 0; x < textureWidth; x++)
            {
                Color pixelColor = damageTexture.GetPixel(x, y);

                // 1) Only count pixels that are "hole" (alpha < threshold)
                if (pixelColor.a < holeAlphaThreshold)
                {
                    totalHolePixels++;

                    // 2) Convert (x,y) texture coordinate -> world position
                    Vector2 worldPos = TexturePixelToWorldPos(x, y);

                    // 3) Check if that world position is behind any plank
                    bool covered = IsCoveredByAnyPlank(worldPos);
                    if (covered)
                    {
                        coveredHolePixels++;
                    }
                }
            }
        }

        // Compute final coverage
        if (totalHolePixels > 0)
        {
            coveragePercentage = (float)coveredHolePixels / totalHolePixels * 100f;
        }

        Debug.Log(
            $"[PixelBasedCoverage] Coverage of HOLE area = {coveragePercentage:0.00}%  " +
            $"({coveredHolePixels}/{totalHolePixels} hole pixels)"
        );
    }

    /// <summary>
    /// Convert a texture pixel (x,y) into a world coordinate inside damageRect.
    /// </summary>
    private Vector2 TexturePixelToWorldPos(int x, int y)
    {
        // Convert texture pixel to local space in damageRect
        float localX = ((float)x / damageTexture.width) * damageRect.rect.width;
        float localY = ((float)y / damageTexture.height) * damageRect.rect.height;

        // pivot offset in 2D local space
        float pivotX = damageRect.pivot.x * damageRect.rect.width;
        float pivotY = damageRect.pivot.y * damageRect.rect.height;

        // Compute final local coordinates
        Vector2 localPos = new Vector2(localX - pivotX, localY - pivotY);
        Vector3 worldPos3D = damageRect.TransformPoint(new Vector3(localPos.x, localPos.y, 0f));
        return new Vector2(worldPos3D.x, worldPos3D.y);
    }

    private bool IsCoveredByAnyPlank(Vector2 worldPos)
    {
        foreach (var plank in plankRects)
        {
            if (plank == null) continue;

            // local coords of plank
            Vector2 localPos;
            // The world point is passed as a screen point with no camera. These only agree on a
            // Screen Space Overlay canvas.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                plank,
                worldPos,    // add as world
                null,    // For overlay canvas
                out localPos
            );

            // Check if inside plank
            if (plank.rect.Contains(localPos))
            {
                return true;
            }
        }
        return false;
    }
    public float getCoverage(){
        return coveragePercentage;
    }
}
