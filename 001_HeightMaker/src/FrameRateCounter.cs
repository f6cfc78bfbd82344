/*
 * Shows frames per second: Draw counts the frames drawn, Update publishes that count about once a
 * second, and Draw writes the latest figure on screen with a drop shadow.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace HeightMaker
{
    public class FrameRateCounter
    {
        private ContentManager content;
        private SpriteFont spriteFont;

        int frameRate = 0;
        int frameCounter = 0;
        TimeSpan elapsedTime = TimeSpan.Zero;

        public FrameRateCounter(Game game)
        {
            spriteFont = game.Content.Load<SpriteFont>("Fonts\\Font");
        }

        /// <summary>
        /// Update
        /// </summary>
        public void Update(GameTime gameTime)
        {
            elapsedTime += gameTime.ElapsedGameTime;

            if (elapsedTime > TimeSpan.FromSeconds(1))
            {
                // Subtracting rather than zeroing keeps the overshoot, e.g. 1.05 s leaves 0.05 s
                // toward the next second.
                elapsedTime -= TimeSpan.FromSeconds(1);
                frameRate = frameCounter;
                frameCounter = 0;
            }
        }

        /// <summary>
        /// Draws the text for the framerate
        /// </summary>
        /// <param name="gameTime"></param>
        public void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            ++frameCounter;

            string str = string.Format("fps: {0}", frameRate);

            spriteBatch.Begin();
            // Black text one pixel down and right, then white on top, keeps it readable on any
            // background.
            spriteBatch.DrawString(spriteFont, str, new Vector2(33, 33), Color.Black);
            spriteBatch.DrawString(spriteFont, str, new Vector2(32, 32), Color.White);
            spriteBatch.End();
        }
    }
}
