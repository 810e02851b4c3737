/*
 * A game-complete menu screen with a single Continue entry. Selecting Continue stops the music and
 * hands a new stack of screens to LoadingScreen, chosen by DifficultyScreen.difficulty. Cancelling
 * goes back to the demo and main menu whatever the difficulty. The constructor clears two static
 * flags on PressStartScreen. Draw layers a centred splash image, an optional jittering TV static
 * overlay and a TV frame on top, in that order.
 */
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
    class CasualCollectComplete : MenuScreen
    {
        Texture2D splashTexture;
        Texture2D tV;
        Texture2D tvStatic;
        /// <summary>
        /// Rerolled on every Draw to a value in [0, 100) and used as negative offsets, so the
        /// static image shifts up and left by up to 99 pixels each frame.
        /// </summary>
        public int tvStaticMoveX;
        public int tvStaticMoveY;
        Texture2D staticOverlay;
        Random tvStaticMove = new Random();
        
        public CasualCollectComplete()
            : base("")
        {
            // Create our menu entries.
            MenuEntry continueGameMenuEntry = new MenuEntry("Continue");

            // Hook up menu event handlers.
            continueGameMenuEntry.Selected += continueMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(continueGameMenuEntry);
            // These half-second transitions drive the TransitionAlpha values that Draw uses for
            // tinting.
            TransitionOnTime = TimeSpan.FromSeconds(.5);
            TransitionOffTime = TimeSpan.FromSeconds(.5);
            // Set when the screen is constructed, before it is shown.
            PressStartScreen.isPlaying = false;
            PressStartScreen.end = false;
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            splashTexture = content.Load<Texture2D>(@"GameComplete");
            tV = content.Load<Texture2D>(@"Backgrounds/TV");
            tvStatic = content.Load<Texture2D>(@"TVStatic");
            staticOverlay = content.Load<Texture2D>(@"StaticOverlay");
            
        }

        void continueMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Difficulty 1 goes to the normal level select and difficulty 2 goes to
            // LevelSelectScreen. Any other value matches neither branch, so selecting Continue
            // does nothing.
            if (DifficultyScreen.difficulty == 1)
            {
                MediaPlayer.Stop();
                // The screens are passed in this order: demo, main menu, difficulty screen, level
                // select.
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(0), new NormalLevelSelectScreen(0));
        
            }

            if (DifficultyScreen.difficulty == 2)
            {
                MediaPlayer.Stop();
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(1), new LevelSelectScreen(0));
            }
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            MediaPlayer.Stop();
            // Cancel ignores the difficulty and passes only the demo and main menu screens.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer,  new DemoScreen(), new MainMenuScreen());
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // No logic of its own; transitions and menu handling come from the base class.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
           
        }

        public override void Draw(GameTime gameTime)
        {
            // Fresh offsets on every frame make the static appear to flicker.
            tvStaticMoveX = tvStaticMove.Next(0, 100);
            tvStaticMoveY = tvStaticMove.Next(0, 100);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            Vector2 center = new Vector2(fullscreen.Center.X, fullscreen.Center.Y);
            spriteBatch.Begin();
            // Centred by using half the texture size as the origin. The same TransitionAlpha on
            // all three channels darkens the image while it transitions.
            spriteBatch.Draw(splashTexture, center, null,
                             new Color(TransitionAlpha, TransitionAlpha,
                                                         TransitionAlpha), 0,
                             new Vector2(splashTexture.Width / 2,
                                         splashTexture.Height / 2), 1, 0, 0);
                // The static layers are drawn only when the options screen has static turned on.
                if (OptionsMenuScreen.staticOn == true)
                {
                    spriteBatch.Draw(tvStatic, new Rectangle(-tvStaticMoveX, -tvStaticMoveY, tvStatic.Width, tvStatic.Height), Color.White);
                    spriteBatch.Draw(staticOverlay, center, null,
                             new Color(TransitionAlpha, TransitionAlpha,
                                                         TransitionAlpha), 0,
                             new Vector2(staticOverlay.Width / 2,
                                         staticOverlay.Height / 2), 1, 0, 0);
                }
            // The TV frame is drawn last at its native size from the top-left corner, so it sits
            // over everything else.
            spriteBatch.Draw(tV, new Rectangle(0, 0, tV.Width, tV.Height), Color.White);
            spriteBatch.End();
        }
    }
}
