/*
 * Shows a game-over splash under a TV frame, with optional jittering static, and plays a game-over
 * song once when content loads. Its only entry is Continue, which reloads gameplay through
 * LoadingScreen at the start of the block of ten levels holding the stored index. In trial mode it
 * picks the trial gameplay screen by DifficultyScreen.difficulty. Cancelling stops the music and
 * loads the demo and main menu. The constructor only stores the index and clears
 * PressStartScreen.isPlaying; the textures Draw uses come from LoadContent.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace OCD
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    class GameOverScreen : MenuScreen
    {
        Song gameOver;
        /// <summary>
        /// The level the player died on, compared against ranges ten wide to choose the restart
        /// point.
        /// </summary>
        float levelIndex;
        Texture2D splashTexture;
        Texture2D tV;
        Texture2D tvStatic;
        public int tvStaticMoveX;
        public int tvStaticMoveY;
        /// <summary>
        /// One generator per screen, drawn from on every Draw call to move the static.
        /// </summary>
        Random tvStaticMove = new Random();
        Texture2D staticOverlay;
        public GameOverScreen(float levelIndex)
            : base("")
        {
            // Create our menu entries.
            MenuEntry continueGameMenuEntry = new MenuEntry("Continue");

            // Hook up menu event handlers.
            continueGameMenuEntry.Selected += continueMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(continueGameMenuEntry);

            // Pause timing for this screen
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            this.levelIndex = levelIndex;

            PressStartScreen.isPlaying = false;
        }
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            splashTexture = content.Load<Texture2D>("GameOver");
            tV = content.Load<Texture2D>("Backgrounds/TV");
            tvStatic = content.Load<Texture2D>("TVStatic");
            staticOverlay = content.Load<Texture2D>("StaticOverlay");

            gameOver = content.Load<Song>("Sounds/GameOver");

            // Any exception from the media player is caught and ignored, so the screen still
            // appears without the song. With IsRepeating false the song plays once.
            try
            {
                MediaPlayer.IsRepeating = false;
                MediaPlayer.Play(gameOver);
            }
            catch
            {

            }
        }

        // When the user selects "Continue", restart from the checkpoint of the current block of levels.
        void continueMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The two trial checks are independent ifs. With an index from -1 to 9 in trial mode,
            // Hardcore (2) restarts the hardcore trial screen and Casual (1) the casual one, both
            // at -1.
            if (levelIndex >= -1 && levelIndex <= 9 && Guide.IsTrialMode == true && DifficultyScreen.difficulty == 2)
            {
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new TrialGameplayScreen(-1), new GetReadyScreen((-1)));
            }
            if (levelIndex >= -1 && levelIndex <= 9 && Guide.IsTrialMode == true && DifficultyScreen.difficulty == 1)
            {
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new CasualTrialGameplayScreen(-1), new GetReadyScreen((-1)));
            }

            // The else-if chain hangs off this non-trial test, so indices above 9 reach it whether
            // or not trial mode is on. Each branch passes the last index of the previous block;
            // for example, 23 lies in (19, 29] and restarts with 19. Indices below -1 or above 69
            // load nothing.
            if (levelIndex >= -1 && levelIndex <= 9 && Guide.IsTrialMode == false)
            {
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new GameplayScreen(-1), new GetReadyScreen((-1)));
            }
            else if (levelIndex > 9 && levelIndex <= 19)
            {
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new GameplayScreen(9), new GetReadyScreen(9));
            }
            else if (levelIndex > 19 && levelIndex <= 29)
            {
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new GameplayScreen(19), new GetReadyScreen(19));
            }
            else if (levelIndex > 29 && levelIndex <= 39)
            {
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new GameplayScreen(29), new GetReadyScreen(29));
            }
            else if (levelIndex > 39 && levelIndex <= 49)
            {
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new GameplayScreen(39), new GetReadyScreen(39));
            }
            else if (levelIndex > 49 && levelIndex <= 59)
            {
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new GameplayScreen(49), new GetReadyScreen(49));
            }
            else if (levelIndex > 59 && levelIndex <= 69)
            {
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new GameplayScreen(59), new GetReadyScreen(59));
            }
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            MediaPlayer.Stop();
            // Stops the song first so it does not play on, then loads the demo screen and the main
            // menu together.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new DemoScreen(), new MainMenuScreen());
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Adds nothing to the base menu update.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void Draw(GameTime gameTime)
        {
            // New offsets from 0 to 99 are drawn on every frame. The static is placed at their
            // negatives, so its top-left shifts up and left by up to 99 pixels and the pattern
            // jitters.
            tvStaticMoveX = tvStaticMove.Next(0, 100);
            tvStaticMoveY = tvStaticMove.Next(0, 100);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            // find the center of the viewport and the center of the screen
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            Vector2 fullscreenCenter = new Vector2(
                 fullscreen.Center.X,
                 fullscreen.Center.Y);


            spriteBatch.Begin();

            // Centred on the viewport by using half the texture size as the origin. All three
            // colour channels are scaled by TransitionAlpha, so the splash fades with the screen
            // transition.
            spriteBatch.Draw(
               splashTexture,
               fullscreenCenter,
               null,
               new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha),
               0f,
               new Vector2(
                    splashTexture.Width / 2,
                    splashTexture.Height / 2),
               1f,
               SpriteEffects.None,
               0f);
            // The static layer is drawn only when the options screen has it enabled. The overlay
            // on top of it is centred and faded the same way as the splash.
            if (OptionsMenuScreen.staticOn)
            {
                spriteBatch.Draw(tvStatic, new Rectangle(-tvStaticMoveX, -tvStaticMoveY, tvStatic.Width, tvStatic.Height), Color.White);
                spriteBatch.Draw(staticOverlay,
                fullscreenCenter,
                null,
                new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha),
                0f,
                new Vector2(
                     staticOverlay.Width / 2,
                     staticOverlay.Height / 2),
                1f,
                SpriteEffects.None,
                0f);
            }
            // The TV frame is drawn last, at its own size from the top-left corner, so it sits
            // over the splash and the static.
            spriteBatch.Draw(tV, new Rectangle(0, 0, tV.Width, tV.Height), Color.White);
            spriteBatch.End();
        }
    }


}
