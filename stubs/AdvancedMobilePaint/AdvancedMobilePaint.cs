// Stand-in for the paid paint asset (not to be had here), written from its callers. While drawing
// is enabled, the object's MeshCollider is enabled and the pointer is held, each frame it stamps
// the brush into its copy of the drawing texture where the point falls inside the object's rect.
using UnityEngine;

namespace AdvancedMobilePaint
{
    /// <summary>Default paints the brush colour; Pattern paints the pattern's pixels.</summary>
    public enum DrawMode { Default, Pattern }

    public enum BrushProperties { Default, Pattern }

    public enum VectorBrush { Circle }

    public class AdvancedMobilePaint : MonoBehaviour
    {
        public bool drawEnabled;
        public bool useAlternativeRay;
        /// <summary>With useAlternativeRay, painting follows this transform instead of the pointer.</summary>
        public Transform raySource;
        public BrushProperties brushMode = BrushProperties.Default;
        public DrawMode drawMode = DrawMode.Default;

        Texture2D drawingTexture, pattern, drawingMask;
        Color brushColor;
        int brushWidth, brushHeight;

        /// <summary>
        /// Paints on its own copy of the texture, put on the object's RawImage, so surfaces given one
        /// texture paint apart and the texture given stays as it was.
        /// </summary>
        public void SetDrawingTexture(Texture2D texture)
        {
            drawingTexture = new Texture2D(texture.width, texture.height) { name = texture.name };
            drawingTexture.SetPixels(texture.GetPixels());
            drawingTexture.Apply();
            GetComponent<UnityEngine.UI.RawImage>().texture = drawingTexture;
        }

        public void SetDrawingMask(Texture2D mask) { drawingMask = mask; }

        /// <summary>Nothing more to do here: a drawing mask, where one is set, already bounds the painting.</summary>
        public void CreateAreaLockMask(int width, int height) { }

        public void SetVectorBrush(VectorBrush brush, int width, int height, Color color, Texture2D patternTexture,
            bool additive, bool usePattern, bool useMask, bool lockArea)
        {
            brushWidth = width;
            brushHeight = height;
            brushColor = color;
            pattern = patternTexture;
        }

        void Update()
        {
            var collider = GetComponent<MeshCollider>();
            if (!drawEnabled || collider == null || !collider.enabled || !Input.GetMouseButton(0) || drawingTexture == null) return;

            Vector3 point = useAlternativeRay && raySource != null ? raySource.position : Camera.main.ScreenToWorldPoint(Input.mousePosition);
            var size = ((RectTransform)transform).sizeDelta;
            float u = (point.x - transform.position.x) / size.x + 0.5f, v = (point.y - transform.position.y) / size.y + 0.5f;
            if (u < 0 || u > 1 || v < 0 || v > 1) return;
            Stamp((int)(u * drawingTexture.width), (int)(v * drawingTexture.height));
        }

        void Stamp(int cx, int cy)
        {
            float rx = brushWidth / 2f, ry = brushHeight / 2f;
            for (int y = (int)(cy - ry); y <= cy + ry; y++)
                for (int x = (int)(cx - rx); x <= cx + rx; x++)
                {
                    if (x < 0 || y < 0 || x >= drawingTexture.width || y >= drawingTexture.height) continue;
                    float dx = (x - cx) / rx, dy = (y - cy) / ry;
                    if (dx * dx + dy * dy > 1) continue;
                    if (drawingMask != null && drawingMask.GetPixel(x * drawingMask.width / drawingTexture.width, y * drawingMask.height / drawingTexture.height).a <= 0) continue;
                    drawingTexture.SetPixel(x, y, drawMode == DrawMode.Pattern && pattern != null
                        ? pattern.GetPixel(x % pattern.width, y % pattern.height) : brushColor);
                }
            drawingTexture.Apply();
        }
    }

    public static class PaintUtils
    {
        /// <summary>A new texture holding the pixels of the sprite's rect.</summary>
        public static Texture2D ConvertSpriteToTexture2D(Sprite sprite)
        {
            var rect = sprite.rect;
            var texture = new Texture2D((int)rect.width, (int)rect.height) { name = sprite.name };
            for (int y = 0; y < texture.height; y++)
                for (int x = 0; x < texture.width; x++)
                    texture.SetPixel(x, y, sprite.texture.GetPixel((int)rect.x + x, (int)rect.y + y));
            texture.Apply();
            return texture;
        }
    }
}
