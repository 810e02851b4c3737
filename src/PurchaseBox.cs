/*
 * Shows a popup purchase prompt as a single background texture and turns the controlling player's
 * menu select or cancel input into the Accepted or Cancelled event, closing the screen after
 * either one. LoadContent must run before Draw, because Draw reads the texture it loads.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace OCD
{
    class PurchaseBox : GameScreen
    {
        /// <summary>
        /// Loaded in LoadContent and read by Draw for its size and pixels, so it is null until
        /// content has loaded.
        /// </summary>
        Texture2D purchaseBox;
        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        public PurchaseBox(string message) : this(message, true)
        {
        }


        /// <summary>
        /// Both constructors only mark the screen as a popup with zero transition times, so it
        /// appears and leaves without fading.
        /// </summary>
        public PurchaseBox(string message, bool includeUsageText)
        {
            IsPopup = true;
            TransitionOnTime = TimeSpan.Zero;
            TransitionOffTime = TimeSpan.Zero;
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            purchaseBox = content.Load<Texture2D>("Backgrounds/PurchaseBox");
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;
            
            // Select is tested before cancel in an else-if chain, so a frame where both are
            // pressed raises only Accepted.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // With no subscribers the event is skipped, but the screen still exits below.
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }

            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // The base draw runs first, so the box is drawn over whatever it produces.
            base.Draw(gameTime);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            Vector2 center = new Vector2(fullscreen.Center.X, fullscreen.Center.Y);
            Color tintColor = Color.White * TransitionAlpha;

            spriteBatch.Begin();
            // The box is centred horizontally: a 1280-wide viewport and a 600-wide texture give x
            // = 640 - 300 = 340, while its top sits a fixed 59 pixels above the vertical centre.
            spriteBatch.Draw(purchaseBox, new Vector2(center.X - purchaseBox.Width / 2, center.Y - 59), Color.White);
            spriteBatch.End();
        }
    }
}
