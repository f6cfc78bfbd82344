// Stand-in for the XNA Framework 4.0 (Microsoft.Xna.Framework.Graphics): XNA has no build that runs
// under Mono on Linux, so this plain replacement holds only the members the two programs call.
// It is a renderer stand-in: textures and render targets hold real pixels, Clear fills the current
// target and SpriteBatch.Draw copies textures into it; primitives and text draw nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SurfaceFormat
    {
        Color
    }

    public enum DepthFormat
    {
        Depth24,
        Depth24Stencil8
    }

    public enum RenderTargetUsage
    {
        PreserveContents
    }

    public enum PrimitiveType
    {
        TriangleList
    }

    public class GraphicsDevice
    {
        private Texture2D currentTarget;

        internal GraphicsDevice(int backBufferWidth, int backBufferHeight)
        {
            BackBuffer = new Texture2D(this, backBufferWidth, backBufferHeight);
            currentTarget = BackBuffer;
            BlendState = BlendState.Opaque;
            DepthStencilState = DepthStencilState.Default;
        }

        internal Texture2D BackBuffer { get; private set; }

        internal Texture2D CurrentTarget
        {
            get { return currentTarget; }
        }

        public BlendState BlendState { get; set; }
        public DepthStencilState DepthStencilState { get; set; }

        /// <summary>
        /// The size of the current render target, or of the back buffer when none is set.
        /// </summary>
        public Viewport Viewport
        {
            get { return new Viewport(currentTarget.Width, currentTarget.Height); }
        }

        /// <summary>
        /// The primary screen's size.
        /// </summary>
        public DisplayMode DisplayMode
        {
            get
            {
                System.Drawing.Rectangle bounds = Screen.PrimaryScreen.Bounds;
                return new DisplayMode(bounds.Width, bounds.Height);
            }
        }

        /// <summary>
        /// Draws into renderTarget from now on, or into the back buffer when it is null.
        /// </summary>
        public void SetRenderTarget(RenderTarget2D renderTarget)
        {
            currentTarget = renderTarget == null ? BackBuffer : renderTarget;
        }

        public void Clear(Color color)
        {
            Color[] pixels = currentTarget.Pixels;
            for (int i = 0; i < pixels.Length; i++)
                pixels[i] = color;
        }

        /// <summary>
        /// Draws nothing: this stand-in runs no shaders.
        /// </summary>
        public void DrawUserPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset, int primitiveCount) where T : struct, IVertexType
        {
        }

        /// <summary>
        /// Draws nothing: this stand-in runs no shaders.
        /// </summary>
        public void DrawUserIndexedPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset, int numVertices, short[] indexData, int indexOffset, int primitiveCount) where T : struct, IVertexType
        {
        }

        internal void ResizeBackBuffer(int width, int height)
        {
            if (width == BackBuffer.Width && height == BackBuffer.Height)
                return;
            bool drawingToBackBuffer = currentTarget == BackBuffer;
            BackBuffer = new Texture2D(this, width, height);
            if (drawingToBackBuffer)
                currentTarget = BackBuffer;
        }
    }

    public struct Viewport
    {
        internal Viewport(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }

        public float AspectRatio
        {
            get { return Height == 0 ? 0f : (float)Width / Height; }
        }
    }

    public class DisplayMode
    {
        internal DisplayMode(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }

        public SurfaceFormat Format
        {
            get { return SurfaceFormat.Color; }
        }
    }

    public class BlendState
    {
        public static readonly BlendState Opaque = new BlendState();
    }

    public class DepthStencilState
    {
        public static readonly DepthStencilState Default = new DepthStencilState();
    }

    /// <summary>
    /// A texture of Width * Height colours, row by row from the top left.
    /// </summary>
    public class Texture2D
    {
        internal Texture2D(GraphicsDevice graphicsDevice, int width, int height)
        {
            if (width <= 0 || height <= 0)
                throw new ArgumentOutOfRangeException(width <= 0 ? "width" : "height");
            Width = width;
            Height = height;
            Pixels = new Color[width * height];
        }

        public int Width { get; }
        public int Height { get; }

        internal Color[] Pixels { get; }

        /// <summary>
        /// Decodes an image (PNG, JPEG, BMP, GIF or anything else System.Drawing reads); throws
        /// when the stream holds no image.
        /// </summary>
        public static Texture2D FromStream(GraphicsDevice graphicsDevice, Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            using (Bitmap bitmap = new Bitmap(stream))
            {
                Texture2D texture = new Texture2D(graphicsDevice, bitmap.Width, bitmap.Height);
                int[] argb = new int[bitmap.Width * bitmap.Height];
                BitmapData data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                try
                {
                    for (int y = 0; y < bitmap.Height; y++)
                        Marshal.Copy(data.Scan0 + y * data.Stride, argb, y * bitmap.Width, bitmap.Width);
                }
                finally
                {
                    bitmap.UnlockBits(data);
                }
                for (int i = 0; i < argb.Length; i++)
                    texture.Pixels[i] = new Color((argb[i] >> 16) & 255, (argb[i] >> 8) & 255, argb[i] & 255, (argb[i] >> 24) & 255);
                return texture;
            }
        }

        /// <summary>
        /// Encodes the texture as PNG at width x height, scaled nearest-neighbour if that differs
        /// from the texture's size.
        /// </summary>
        public void SaveAsPng(Stream stream, int width, int height)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                int[] argb = new int[width * height];
                for (int y = 0; y < height; y++)
                {
                    int sourceRow = (int)((long)y * Height / height) * Width;
                    for (int x = 0; x < width; x++)
                    {
                        Color c = Pixels[sourceRow + (int)((long)x * Width / width)];
                        argb[y * width + x] = (c.A << 24) | (c.R << 16) | (c.G << 8) | c.B;
                    }
                }
                BitmapData data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                try
                {
                    for (int y = 0; y < height; y++)
                        Marshal.Copy(argb, y * width, data.Scan0 + y * data.Stride, width);
                }
                finally
                {
                    bitmap.UnlockBits(data);
                }
                bitmap.Save(stream, ImageFormat.Png);
            }
        }
    }

    /// <summary>
    /// A texture that can be drawn into; it starts transparent black and keeps its contents.
    /// </summary>
    public class RenderTarget2D : Texture2D
    {
        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height, bool mipMap, SurfaceFormat preferredFormat, DepthFormat preferredDepthFormat)
            : base(graphicsDevice, width, height)
        {
        }

        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height, bool mipMap, SurfaceFormat preferredFormat, DepthFormat preferredDepthFormat, int preferredMultiSampleCount, RenderTargetUsage usage)
            : base(graphicsDevice, width, height)
        {
        }

        /// <summary>
        /// Does nothing: this stand-in holds no device memory, its pixels go with the object.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Loaded from content; text is not drawn by this stand-in.
    /// </summary>
    public class SpriteFont
    {
        internal SpriteFont()
        {
        }
    }

    /// <summary>
    /// Draws textures into the device's current target at End, scaled nearest-neighbour and
    /// blended as premultiplied alpha (dst = src * tint + dst * (1 - src alpha)).
    /// </summary>
    public class SpriteBatch
    {
        private struct Sprite
        {
            public Texture2D Texture;
            public Rectangle Destination;
            public Color Tint;
        }

        private readonly GraphicsDevice graphicsDevice;
        private readonly List<Sprite> sprites = new List<Sprite>();
        private bool begun;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            if (graphicsDevice == null)
                throw new ArgumentNullException("graphicsDevice");
            this.graphicsDevice = graphicsDevice;
        }

        public void Begin()
        {
            if (begun)
                throw new InvalidOperationException("Begin cannot be called again until End has been called.");
            begun = true;
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            if (!begun)
                throw new InvalidOperationException("Begin must be called before Draw.");
            if (texture == null)
                throw new ArgumentNullException("texture");
            sprites.Add(new Sprite { Texture = texture, Destination = destinationRectangle, Tint = color });
        }

        /// <summary>
        /// Draws nothing: this stand-in renders no text.
        /// </summary>
        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            if (!begun)
                throw new InvalidOperationException("Begin must be called before DrawString.");
        }

        public void End()
        {
            if (!begun)
                throw new InvalidOperationException("Begin must be called before End.");
            begun = false;
            foreach (Sprite sprite in sprites)
                DrawSprite(graphicsDevice.CurrentTarget, sprite);
            sprites.Clear();
        }

        private static void DrawSprite(Texture2D target, Sprite sprite)
        {
            Texture2D source = sprite.Texture;
            Rectangle dest = sprite.Destination;
            if (dest.Width <= 0 || dest.Height <= 0)
                return;

            int left = Math.Max(dest.X, 0);
            int top = Math.Max(dest.Y, 0);
            int right = (int)Math.Min((long)dest.X + dest.Width, target.Width);
            int bottom = (int)Math.Min((long)dest.Y + dest.Height, target.Height);
            Color tint = sprite.Tint;

            for (int y = top; y < bottom; y++)
            {
                int sourceRow = (int)((long)(y - dest.Y) * source.Height / dest.Height) * source.Width;
                for (int x = left; x < right; x++)
                {
                    Color s = source.Pixels[sourceRow + (int)((long)(x - dest.X) * source.Width / dest.Width)];
                    int r = s.R * tint.R / 255;
                    int g = s.G * tint.G / 255;
                    int b = s.B * tint.B / 255;
                    int a = s.A * tint.A / 255;
                    int i = y * target.Width + x;
                    Color d = target.Pixels[i];
                    target.Pixels[i] = new Color(
                        Math.Min(255, r + d.R * (255 - a) / 255),
                        Math.Min(255, g + d.G * (255 - a) / 255),
                        Math.Min(255, b + d.B * (255 - a) / 255),
                        Math.Min(255, a + d.A * (255 - a) / 255));
                }
            }
        }
    }
}
