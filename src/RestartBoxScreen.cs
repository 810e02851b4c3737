using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using EasyStorage;

namespace OCD
{
    /// <summary>
    /// This popup shows a single image asking whether to restart the stage. On select or cancel it
    /// raises the matching event and closes itself.
    /// </summary>
    class RestartBoxScreen : GameScreen
    {
        #region Fields

        Texture2D restartBox;

        #endregion

        #region Events

        //
        // Summary:
        //     An event, raised when the player accepts the message box (by pressing the
        //     A button or Enter key).
        public event EventHandler<PlayerIndexEventArgs> Accepted;

        //
        // Summary:
        //     An event, raised when the player cancels the message box (by pressing the
        //     B button or Esc key).
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        #endregion

        public RestartBoxScreen(string message)
            : this(message, true)
        {
        }

        public RestartBoxScreen(string message, bool includeUsageText)
        {
            IsPopup = true;

            // With zero transition times the box appears and disappears on the same frame.
            TransitionOnTime = TimeSpan.Zero;
            TransitionOffTime = TimeSpan.Zero;
        }
        //
        // Summary:
        //     Loads graphics content for this screen. This uses the shared ContentManager
        //     provided by the Game class, so the content will remain loaded forever.
        //     Whenever a subsequent MessageBoxScreen tries to load this same content,
        //     it will just get back another reference to the already loaded data.
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            restartBox = content.Load<Texture2D>("Backgrounds/RestartStageBox");
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;
            // Select is checked before cancel. If both are pressed in the same update, only
            // Accepted fires. Handlers run before ExitScreen removes this screen.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // Raise the accepted event, then exit the message box.
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                // Raise the cancelled event, then exit the message box.
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }
        }

        //
        // Summary:
        //     Draws the message box.
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            Rectangle rect = new Rectangle(0,0, viewport.Width,
                                                viewport.Height);
            Vector2 center = new Vector2(rect.Center.X, rect.Center.Y);

            spriteBatch.Begin();


            // Integer halving puts odd-sized images on whole pixels. For example, a 301-wide box
            // starts 150 pixels left of centre.
            spriteBatch.Draw(restartBox, new Vector2(center.X - restartBox.Width / 2, center.Y - restartBox.Height / 2), Color.White);

            spriteBatch.End();
        }

    }
}
