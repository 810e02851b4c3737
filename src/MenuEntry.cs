using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace OCD
{
    /// <summary>
    /// Helper class represents a single entry in a MenuScreen. By default this
    /// just draws the entry text string, but it can be customized to display menu
    /// entries in different ways. This also provides an event that will be raised
    /// when the menu entry is selected.
    /// </summary>
    internal class MenuEntry
    {
        #region Fields

        /// <summary>
        /// The text rendered for this entry.
        /// </summary>
        string text;

        /// <summary>
        /// Tracks a fading selection effect on the entry.
        /// </summary>
        /// <remarks>
        /// The entries transition out of the selection effect when they are deselected.
        /// </remarks>
        float selectionFade;

        /// <summary>
        /// The position at which the entry is drawn. This is set by the MenuScreen
        /// each frame in Update.
        /// </summary>
        Vector2 position;

        #endregion

        #region Properties


        /// <summary>
        /// Gets or sets the text of this menu entry.
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }


        /// <summary>
        /// Gets or sets the position at which to draw this menu entry.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }


        #endregion

        #region Events


        /// <summary>
        /// Event raised when the menu entry is selected.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Selected;


        /// <summary>
        /// Method for raising the Selected event.
        /// </summary>
        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            // With no subscribers the event is null, so raising it without this check would throw.
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }


        #endregion

        #region Initialization


        /// <summary>
        /// Constructs a new menu entry with the specified text.
        /// </summary>
        public MenuEntry(string text)
        {
            this.text = text;
        }


        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the menu entry.
        /// </summary>
        public virtual void Update(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            // Selection fades in or out over 0.25 s whatever the frame rate; at 60 fps each frame
            // moves selectionFade by about 0.067, clamped to the range 0 to 1.
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            // Fade the entry in or out depending on whether it is selected.
            if (isSelected)
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
            else
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
        }


        /// <summary>
        /// Draws the menu entry.
        /// </summary>
        public virtual void Draw(MenuScreen screen, bool isSelected,
                                 GameTime gameTime)
        {
            Color color = isSelected ? Color.Black : new Color(80, 80, 80);

            // Pulsate the size of the selected menu entry.
            double time = gameTime.TotalGameTime.TotalSeconds;

            // Sin ranges from -1 to 1, so adding 1 keeps pulsate between 0 and 2 and the entry
            // never shrinks below its normal size.
            float pulsate = (float)Math.Sin(time * 6) + 1;

            // Scale ranges from 1 to 1.1 for a fully selected entry and stays exactly 1 once
            // selectionFade reaches 0.
            float scale = 1 + pulsate * 0.05f * selectionFade;

            // Modify the alpha to fade text out during transitions.
            color *= screen.TransitionAlpha;

            // Draw text, centered on the middle of each line.
            ScreenManager screenManager = screen.ScreenManager;
            SpriteBatch spriteBatch = screenManager.SpriteBatch;
            SpriteFont font = screenManager.Font;


            // The origin sits halfway down the line, so Position.Y marks the vertical middle of
            // the text while Position.X stays its left edge.
            Vector2 origin = new Vector2(0, font.LineSpacing / 2);

            // Four gray copies offset by one pixel left, right, up and down form an outline; they
            // are drawn first so the main text lands on top.
            spriteBatch.DrawString(font, text, new Vector2(position.X + 1, position.Y), new Color(150, 150, 150), 0,
                origin, scale, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, text, new Vector2(position.X, position.Y + 1), new Color(150, 150, 150), 0,
                origin, scale, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, text, new Vector2(position.X, position.Y - 1), new Color(150, 150, 150), 0,
                origin, scale, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, text, new Vector2(position.X - 1, position.Y), new Color(150, 150, 150), 0,
                origin, scale, SpriteEffects.None, 0);
            // Only this main pass uses the faded selection color; the outline color is fixed.
            spriteBatch.DrawString(font, text, position, color, 0,
                origin, scale, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Queries how much space this menu entry requires.
        /// </summary>
        public virtual int GetHeight(MenuScreen screen)
        {
            // The height is one line spacing and ignores the pulsing scale.
            return screen.ScreenManager.Font.LineSpacing;
        }


        /// <summary>
        /// Queries how wide the entry is, used for centering on the screen.
        /// </summary>
        public virtual int GetWidth(MenuScreen screen)
        {
            // The width is measured at scale 1 and truncated to whole pixels.
            return (int)screen.ScreenManager.Font.MeasureString(Text).X;
        }

        #endregion
    }
}
