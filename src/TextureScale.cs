/*
 * Bilinear reads every source pixel, builds a newWidth by newHeight array by blending each new
 * pixel's four nearest source pixels through Lerp, then resizes the same texture and writes the
 * array back, so callers keep their reference.
 */
using UnityEngine;

/// <summary>
/// Resizes a texture in place.
/// </summary>
public static class TextureScale
{
    /// <summary>
    /// Each new pixel is the bilinear blend of the four source pixels around its position.
    /// </summary>
    public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
    {
        Color[] source = tex.GetPixels();
        int width = tex.width;
        int height = tex.height;
        Color[] result = new Color[newWidth * newHeight];

        // Corner pixels map onto corner pixels: width 4 to newWidth 7 gives a ratio of 3/6 = 0.5,
        // so x = 3 samples 1.5, blending columns 1 and 2 half and half; a new size of 1 gives 0
        // and reads only column or row 0.
        float ratioX = newWidth > 1 ? (width - 1f) / (newWidth - 1f) : 0f;
        float ratioY = newHeight > 1 ? (height - 1f) / (newHeight - 1f) : 0f;

        for (int y = 0; y < newHeight; y++)
        {
            float sy = y * ratioY;
            int y0 = (int)sy;
            // On the last row y0 is height - 1 and y1 stays equal to it, so the index never runs
            // past the source; x1 is clamped the same way.
            int y1 = System.Math.Min(y0 + 1, height - 1);
            float fy = sy - y0;

            for (int x = 0; x < newWidth; x++)
            {
                float sx = x * ratioX;
                int x0 = (int)sx;
                int x1 = System.Math.Min(x0 + 1, width - 1);
                float fx = sx - x0;

                Color bottom = Lerp(source[y0 * width + x0], source[y0 * width + x1], fx);
                Color top = Lerp(source[y1 * width + x0], source[y1 * width + x1], fx);
                result[y * newWidth + x] = Lerp(bottom, top, fy);
            }
        }

        // The texture is resized before SetPixels, whose array length must match the new size.
        tex.Reinitialize(newWidth, newHeight);
        tex.SetPixels(result);
        tex.Apply();
    }

    static Color Lerp(Color a, Color b, float t)
    {
        return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }
}
