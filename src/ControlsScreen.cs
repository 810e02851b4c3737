/*
 * Shows two pages of controls using the menu framework. Its single Continue entry advances
 * pageNumber, and the screen exits after the second page or on cancel. Draw picks the page image
 * from pageNumber, fades the wall and pages with TransitionAlpha, and lays jittering static and
 * the TV frame on top.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace OCD
{
    class ControlsScreen : MenuScreen
    {

        Texture2D tV, tvStatic, page1, page2, bgWall;

        Random tvStaticMove = new Random();
        public int tvStaticMoveX = 0; 
        public int tvStaticMoveY = 0;

        Texture2D staticOverlay;

        /// <summary>
        /// Starts at 1. Each Continue adds 1, and reaching 3 triggers the exit. Whole-number steps
        /// keep the float comparison with 3 exact.
        /// </summary>
        public float pageNumber;
        public ControlsScreen()
            : base("")
        {

            MenuEntry continueMenuEntry = new MenuEntry("Continue");
            continueMenuEntry.Selected += continueMenuEntrySelected;
            MenuEntries.Add(continueMenuEntry);
            TransitionOnTime = TimeSpan.FromSeconds(.5);
            TransitionOffTime = TimeSpan.FromSeconds(.5);
            // Within this screen, beepOn is set to true again only at the two exit paths below.
            beepOn = false;
            pageNumber = 1;
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            

            page1 = content.Load<Texture2D>("LevelSelect/ControlsPage1");
            page2 = content.Load<Texture2D>("LevelSelect/ControlsPage2");

            tV = content.Load<Texture2D>("Backgrounds/TV");
            tvStatic = content.Load<Texture2D>("TVStatic");
            staticOverlay = content.Load<Texture2D>("StaticOverlay");
            bgWall = content.Load<Texture2D>("LevelSelect/BGWall");
            menuBeep = content.Load<SoundEffect>("Sounds/MenuBeep");
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        void continueMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            pageNumber = pageNumber + 1;

            // The screen keeps drawing while it transitions off, and a pageNumber of 3 still
            // passes the >= 2 test in Draw, so page 2 stays visible as it fades.
            if (pageNumber == 3)
            {
                beepOn = true;
                ExitScreen();
            }
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            beepOn = true;

            ExitScreen();
        }

        public override void Draw(GameTime gameTime)
        {
            // New offsets in the range 0 to 99 each frame shift the static texture up and left by
            // that amount, so it appears to flicker.
            tvStaticMoveX = tvStaticMove.Next(0, 100);
            tvStaticMoveY = tvStaticMove.Next(0, 100);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            Vector2 center = new Vector2(fullscreen.Center.X, fullscreen.Center.Y);
            spriteBatch.Begin();
            // Putting TransitionAlpha in all three color channels darkens the wall and pages
            // toward black during transitions, instead of making them transparent.
            spriteBatch.Draw(bgWall, fullscreen, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));

            if (pageNumber == 1)
            {
                // Pages are centered horizontally, with their center at y = 355.
                spriteBatch.Draw(page1, new Vector2(fullscreen.Center.X, 355), null, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha), 0, new Vector2(page1.Width / 2, page1.Height / 2), 1, 0, 0);
            }
            if (pageNumber >= 2)
            {
                spriteBatch.Draw(page2, new Vector2(fullscreen.Center.X, 355), null, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha), 0, new Vector2(page2.Width / 2, page2.Height / 2), 1, 0, 0);
            }

            if (OptionsMenuScreen.staticOn)
            {
                spriteBatch.Draw(tvStatic, new Rectangle(-tvStaticMoveX, -tvStaticMoveY, tvStatic.Width, tvStatic.Height), Color.White);
                spriteBatch.Draw(staticOverlay, center, null, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha), 0, new Vector2(staticOverlay.Width / 2, staticOverlay.Height / 2), 1, 0, 0);
            }

            // Drawn last and untinted, the TV frame stays over everything at full brightness while
            // the rest fades.
            spriteBatch.Draw(tV, new Rectangle(0, 0, tV.Width, tV.Height), Color.White);


            spriteBatch.End();
        }
    }
}
