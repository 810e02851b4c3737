using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    /// <summary>
    /// Base class for screens holding a list of MenuEntry items: up and down move the
    /// selection (wrapping at either end), select raises the entry's Selected event and
    /// cancel calls OnCancel.
    /// </summary>
    internal abstract class MenuScreen : GameScreen
    {
        #region Fields

        List<MenuEntry> menuEntries = new List<MenuEntry>();
        string menuTitle;

        /// <summary>
        /// Index of the highlighted entry.
        /// </summary>
        protected int selectedEntry = 0;

        /// <summary>
        /// Shared by every menu: whether moving the selection plays menuBeep.
        /// </summary>
        public static bool beepOn;

        /// <summary>
        /// Played on a move; screens that override LoadContent load it themselves.
        /// </summary>
        protected SoundEffect menuBeep;

        #endregion

        #region Properties

        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        #endregion

        #region Initialization

        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            menuBeep = ScreenManager.Game.Content.Load<SoundEffect>("Sounds/MenuBeep");
        }

        #endregion

        #region Handle Input

        /// <summary>
        /// Moves the selection, or raises the selected entry's event, or cancels.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input.IsMenuUp(ControllingPlayer))
                MoveSelection(-1);

            if (input.IsMenuDown(ControllingPlayer))
                MoveSelection(1);

            PlayerIndex playerIndex;

            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
                menuEntries[selectedEntry].OnSelectEntry(playerIndex);
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
                OnCancel(playerIndex);
        }

        /// <summary>
        /// Steps the selection, wrapping round; beeps when it lands on another entry.
        /// </summary>
        void MoveSelection(int step)
        {
            int next = (selectedEntry + step + menuEntries.Count) % menuEntries.Count;

            if (beepOn && next != selectedEntry)
                menuBeep.Play();

            selectedEntry = next;
        }

        /// <summary>
        /// Cancel leaves the menu.
        /// </summary>
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }

        /// <summary>
        /// Lets a "Back" entry's Selected event call OnCancel.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the entries and lays them out in a centred column.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                    bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            Vector2 position = new Vector2(0, 410);

            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                menuEntry.Update(this, IsActive && i == selectedEntry, gameTime);

                position.X = ScreenManager.GraphicsDevice.Viewport.Width / 2 -
                             menuEntry.GetWidth(this) / 2;
                menuEntry.Position = position;
                position.Y += menuEntry.GetHeight(this);
            }
        }

        /// <summary>
        /// Draws the title and the entries.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            spriteBatch.Begin();

            Vector2 titlePosition = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2, 365);
            Vector2 titleOrigin = font.MeasureString(menuTitle) / 2;
            spriteBatch.DrawString(font, menuTitle, titlePosition, Color.Black * TransitionAlpha, 0,
                                   titleOrigin, 1, SpriteEffects.None, 0);

            for (int i = 0; i < menuEntries.Count; i++)
                menuEntries[i].Draw(this, IsActive && i == selectedEntry, gameTime);

            spriteBatch.End();
        }

        #endregion
    }
}
