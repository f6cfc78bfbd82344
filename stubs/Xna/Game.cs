// Stand-in for the XNA Framework 4.0 (Microsoft.Xna.Framework): XNA has no build that runs under
// Mono on Linux, so this plain replacement holds only the members the two programs call.
// The game loop runs on the WinForms message loop, so the programs' own forms stay live, and the
// back buffer is shown in a plain game window.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    public class Game : IDisposable
    {
        private const int FrameInterval = 30;

        private GameForm form;
        private Timer timer;
        private Stopwatch clock;
        private TimeSpan lastTotal;
        private bool exitRequested;
        private bool initialized;
        private ExceptionDispatchInfo failure;

        internal GraphicsDeviceManager GraphicsManager;

        public Game()
        {
            Services = new GameServiceContainer();
            Content = new ContentManager(Services, string.Empty);
            Window = new GameWindow();
        }

        public ContentManager Content { get; }
        public GameServiceContainer Services { get; }
        public GameWindow Window { get; }

        public GraphicsDevice GraphicsDevice
        {
            get { return GraphicsManager == null ? null : GraphicsManager.GraphicsDevice; }
        }

        protected virtual void Initialize()
        {
            initialized = true;
            if (GraphicsManager != null)
                GraphicsManager.Started = true;
            LoadContent();
        }

        protected virtual void LoadContent()
        {
        }

        protected virtual void UnloadContent()
        {
        }

        protected virtual void Update(GameTime gameTime)
        {
        }

        protected virtual void Draw(GameTime gameTime)
        {
        }

        /// <summary>
        /// Initializes unless that was done already, then drives Update and Draw from a WinForms timer until Exit is called or
        /// the game window is closed. An exception from Update or Draw ends the loop and is thrown
        /// from here.
        /// </summary>
        public void Run()
        {
            if (GraphicsManager != null)
                GraphicsManager.Started = true;
            exitRequested = false;
            if (!initialized)
                Initialize();

            if (!exitRequested)
            {
                using (form = new GameForm(Window, GraphicsDevice))
                using (timer = new Timer { Interval = FrameInterval })
                {
                    clock = Stopwatch.StartNew();
                    lastTotal = TimeSpan.Zero;
                    timer.Tick += Tick;
                    timer.Start();
                    Application.Run(form);
                    timer.Stop();
                }
                form = null;
                timer = null;
            }

            if (failure != null)
            {
                ExceptionDispatchInfo error = failure;
                failure = null;
                error.Throw();
            }
            UnloadContent();
        }

        public void Exit()
        {
            exitRequested = true;
            if (form != null && !form.IsDisposed)
                form.Close();
        }

        public void Dispose()
        {
            Content.Unload();
            if (form != null)
                form.Dispose();
        }

        internal void ResizeWindow(int width, int height)
        {
            if (form != null && !form.IsDisposed)
                form.ClientSize = new Size(width, height);
        }

        private void Tick(object sender, EventArgs e)
        {
            // Stopped while a frame runs, so a modal dialog shown from Update or Draw does not
            // start another frame inside this one.
            timer.Stop();
            try
            {
                TimeSpan total = clock.Elapsed;
                GameTime gameTime = new GameTime(total, total - lastTotal);
                lastTotal = total;

                Update(gameTime);
                if (exitRequested)
                    return;
                Draw(gameTime);
                if (exitRequested)
                    return;
                form.Present(GraphicsDevice);
                timer.Start();
            }
            catch (Exception ex)
            {
                failure = ExceptionDispatchInfo.Capture(ex);
                Exit();
            }
        }
    }

    /// <summary>
    /// Nothing is registered: the stand-in's content manager needs no services.
    /// </summary>
    public class GameServiceContainer : IServiceProvider
    {
        public object GetService(Type serviceType)
        {
            return null;
        }
    }

    public class GameWindow
    {
        private bool allowUserResizing;

        internal Form Form;

        public bool AllowUserResizing
        {
            get { return allowUserResizing; }
            set
            {
                allowUserResizing = value;
                if (Form != null && !Form.IsDisposed)
                    ApplyResizing();
            }
        }

        internal void ApplyResizing()
        {
            Form.FormBorderStyle = allowUserResizing ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;
            Form.MaximizeBox = allowUserResizing;
        }
    }

    /// <summary>
    /// The game window: shows the last presented back buffer, stretched to the client area.
    /// </summary>
    internal class GameForm : Form
    {
        private readonly GameWindow window;
        private Bitmap frame;

        public GameForm(GameWindow window, GraphicsDevice device)
        {
            this.window = window;
            window.Form = this;
            Text = Assembly.GetEntryAssembly() == null ? "Game" : Assembly.GetEntryAssembly().GetName().Name;
            StartPosition = FormStartPosition.CenterScreen;
            DoubleBuffered = true;
            ResizeRedraw = true;
            window.ApplyResizing();
            if (device != null)
                ClientSize = new Size(device.BackBuffer.Width, device.BackBuffer.Height);
        }

        /// <summary>
        /// Copies the back buffer into the frame bitmap (opaque, as a window shows it) and repaints.
        /// </summary>
        public void Present(GraphicsDevice device)
        {
            if (device == null)
                return;
            Texture2D backBuffer = device.BackBuffer;
            if (frame == null || frame.Width != backBuffer.Width || frame.Height != backBuffer.Height)
            {
                if (frame != null)
                    frame.Dispose();
                frame = new Bitmap(backBuffer.Width, backBuffer.Height, PixelFormat.Format32bppArgb);
            }

            Color[] pixels = backBuffer.Pixels;
            int[] argb = new int[pixels.Length];
            for (int i = 0; i < pixels.Length; i++)
                argb[i] = (255 << 24) | (pixels[i].R << 16) | (pixels[i].G << 8) | pixels[i].B;

            BitmapData data = frame.LockBits(new System.Drawing.Rectangle(0, 0, frame.Width, frame.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            try
            {
                for (int y = 0; y < frame.Height; y++)
                    Marshal.Copy(argb, y * frame.Width, data.Scan0 + y * data.Stride, frame.Width);
            }
            finally
            {
                frame.UnlockBits(data);
            }
            Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (frame == null)
                base.OnPaintBackground(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (frame != null)
            {
                e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                e.Graphics.DrawImage(frame, ClientRectangle);
            }
            base.OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (frame != null)
                    frame.Dispose();
                frame = null;
                if (window.Form == this)
                    window.Form = null;
            }
            base.Dispose(disposing);
        }
    }

    public class GameTime
    {
        public GameTime(TimeSpan totalGameTime, TimeSpan elapsedGameTime)
        {
            TotalGameTime = totalGameTime;
            ElapsedGameTime = elapsedGameTime;
        }

        public TimeSpan TotalGameTime { get; }
        public TimeSpan ElapsedGameTime { get; }
    }

    /// <summary>
    /// Creates the game's graphics device at once. Until the game starts (Run, the base
    /// Initialize, or ApplyChanges) the preferred size applies to the back buffer directly, as XNA
    /// creates its device from the preferred size when the game starts.
    /// </summary>
    public class GraphicsDeviceManager
    {
        private readonly Game game;
        private int preferredWidth = 800;
        private int preferredHeight = 480;

        internal bool Started;

        public GraphicsDeviceManager(Game game)
        {
            if (game == null)
                throw new ArgumentNullException("game");
            this.game = game;
            game.GraphicsManager = this;
            GraphicsDevice = new GraphicsDevice(preferredWidth, preferredHeight);
        }

        public GraphicsDevice GraphicsDevice { get; }

        public int PreferredBackBufferWidth
        {
            get { return preferredWidth; }
            set
            {
                preferredWidth = value;
                if (!Started)
                    GraphicsDevice.ResizeBackBuffer(preferredWidth, preferredHeight);
            }
        }

        public int PreferredBackBufferHeight
        {
            get { return preferredHeight; }
            set
            {
                preferredHeight = value;
                if (!Started)
                    GraphicsDevice.ResizeBackBuffer(preferredWidth, preferredHeight);
            }
        }

        /// <summary>
        /// Resizes the back buffer, and the game window if it is open, to the preferred size.
        /// </summary>
        public void ApplyChanges()
        {
            Started = true;
            GraphicsDevice.ResizeBackBuffer(preferredWidth, preferredHeight);
            game.ResizeWindow(preferredWidth, preferredHeight);
        }
    }
}
