/*
 * A popup dialog showing a fixed box image. On menu select it raises Accepted, on menu cancel it
 * raises Cancelled, and in both cases it then exits. The message and includeUsageText arguments
 * are not stored or drawn. Transitions are zero, so the box appears and disappears at once.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    class ExitBoxScreen : GameScreen
    {
        Texture2D exitBox;

        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        /// <summary>
        /// Forwards to the two-argument constructor with includeUsageText set to true.
        /// </summary>
        public ExitBoxScreen(string message)
            : this(message, true)
        { }

        public ExitBoxScreen(string message, bool includeUsageText)
        {
            IsPopup = true;

            TransitionOnTime = TimeSpan.Zero;
            TransitionOffTime = TimeSpan.Zero;
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            exitBox = content.Load<Texture2D>(@"Backgrounds/ExitBox");
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // A or Left Mouse Button accepts the dialog.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // An event with no subscribers is null, so it is checked before being raised.
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));

                // Select is tested first, so if select and cancel both fire in the same frame,
                // only Accepted is raised.
                ExitScreen();
            }
            // B or Right Mouse Button cancels it.
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }
        }

        public override void Draw(GameTime gameTime)
        {
           

            // The base Draw runs before the box is drawn.
            base.Draw(gameTime);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            Vector2 center = new Vector2(fullscreen.Center.X, fullscreen.Center.Y);

            spriteBatch.Begin();
            // Centred horizontally; the top edge sits a fixed 59 pixels above the screen centre,
            // whatever the image height.
            spriteBatch.Draw(exitBox, new Vector2(center.X - (exitBox.Width)/2, center.Y-59), Color.White);

            spriteBatch.End();
        }
    }
}
