// Plain renderer stand-in: Camera (main camera, viewport mappings, Render fills its target with the background
// colour and draws nothing else), RenderTexture, Texture2D pixels and a real JPEG encoder (JpegLibrary's).
using System;
using System.Buffers;
using System.Linq;
using System.Runtime.CompilerServices;
using JpegLibrary;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
        public RenderTexture targetTexture;

        public static Camera main
        {
            get
            {
                return Engine.Objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
                    .SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);
            }
        }

        float Aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }
        float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
            return new Vector3(0.5f + l.x / (2 * z * TanHalf * Aspect), 0.5f + l.y / (2 * z * TanHalf), l.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var l = new Vector3((v.x - 0.5f) * 2 * v.z * TanHalf * Aspect, (v.y - 0.5f) * 2 * v.z * TanHalf, v.z);
            return transform.position + transform.rotation * l;
        }

        /// <summary>
        /// With no target texture this returns without drawing anything, unlike Unity, where a
        /// camera with no target renders to the screen.
        /// </summary>
        public void Render()
        {
            if (targetTexture == null) return;
            for (int i = 0; i < targetTexture.pixels.Length; i++) targetTexture.pixels[i] = backgroundColor;
        }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public sealed class RenderTexture : Texture
    {
        internal readonly Color[] pixels;
        public static RenderTexture active { get; set; }
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width; this.height = height;
            pixels = new Color[width * height];
        }
    }

    public sealed class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// The format and mipmap arguments are ignored here, and pixels are always stored as
        /// floating-point Color values, unlike Unity, which allocates storage in the requested
        /// format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width; this.height = height;
            pixels = new Color[width * height];
        }

        /// <summary>
        /// Out-of-range coordinates throw here, unlike Unity, which clamps or repeats them
        /// according to the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
        public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }
        /// <summary>
        /// The empty body is enough here because pixels are read straight from the array, unlike
        /// Unity, where Apply uploads pending changes to the GPU.
        /// </summary>
        public void Apply() { }

        // Reads the rectangle of the active render texture into this texture at (destX, destY).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture rt = RenderTexture.active;
            // With no active render texture this copies nothing, unlike Unity, which then reads
            // from the screen.
            if (rt == null) return;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
                    if (sx < rt.width && sy < rt.height && dx < width && dy < height) pixels[dy * width + dx] = rt.pixels[sy * rt.width + sx];
                }
        }

        // JPEG at Unity's default quality of 75; JpegLibrary encodes the pixels as YCbCr, top row first.
        public byte[] EncodeToJPG(int quality = 75)
        {
            var encoder = new JpegEncoder();
            encoder.SetQuantizationTable(JpegStandardQuantizationTable.ScaleByQuality(JpegStandardQuantizationTable.GetLuminanceTable(JpegElementPrecision.Precision8Bit, 0), quality));
            encoder.SetQuantizationTable(JpegStandardQuantizationTable.ScaleByQuality(JpegStandardQuantizationTable.GetChrominanceTable(JpegElementPrecision.Precision8Bit, 1), quality));
            encoder.SetHuffmanTable(true, 0, JpegStandardHuffmanEncodingTable.GetLuminanceDCTable());
            encoder.SetHuffmanTable(false, 0, JpegStandardHuffmanEncodingTable.GetLuminanceACTable());
            encoder.SetHuffmanTable(true, 1, JpegStandardHuffmanEncodingTable.GetChrominanceDCTable());
            encoder.SetHuffmanTable(false, 1, JpegStandardHuffmanEncodingTable.GetChrominanceACTable());
            encoder.AddComponent(1, 0, 0, 0, 1, 1);
            encoder.AddComponent(2, 1, 1, 1, 1, 1);
            encoder.AddComponent(3, 1, 1, 1, 1, 1);
            encoder.SetInputReader(new Blocks(this));
            var output = new ArrayBufferWriter<byte>();
            encoder.SetOutput(output);
            encoder.Encode();
            return output.WrittenSpan.ToArray();
        }

        // 8x8 blocks of Y, Cb or Cr; past the right and bottom edges the last column and row repeat.
        sealed class Blocks : JpegBlockInputReader
        {
            readonly Texture2D texture;
            public Blocks(Texture2D texture) { this.texture = texture; }
            public override int Width { get { return texture.width; } }
            public override int Height { get { return texture.height; } }

            public override void ReadBlock(ref short block, int component, int x, int y)
            {
                for (int j = 0; j < 8; j++)
                    for (int i = 0; i < 8; i++)
                    {
                        Color c = texture.GetPixel(Math.Min(x + i, Width - 1), Height - 1 - Math.Min(y + j, Height - 1));
                        float r = c.r * 255f, g = c.g * 255f, b = c.b * 255f;
                        float v = component == 0 ? .299f * r + .587f * g + .114f * b
                            : component == 1 ? 128 - .168736f * r - .331264f * g + .5f * b : 128 + .5f * r - .418688f * g - .081312f * b;
                        Unsafe.Add(ref block, j * 8 + i) = (short)Mathf.Clamp(v + .5f, 0, 255);
                    }
            }
        }
    }
}
