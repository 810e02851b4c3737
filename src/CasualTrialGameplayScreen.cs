#region Using Statements
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace OCD
{
    /// <summary>
    /// This screen implements the actual game logic.
    /// </summary>
    class CasualTrialGameplayScreen : GameScreen
    {
        #region Fields
        /// <summary>
        /// Trial levels are numbered 0 to 9, and LoadNextLevel wraps the index modulo this count.
        /// </summary>
        const int numberOfLevels = 10;

        

        Texture2D tV;

        /// <summary>
        /// Accumulates across levels and reloads, and the total is handed to CasualTrialComplete.
        /// </summary>
        public TimeSpan stageTime;

        Random tvStaticMove = new Random();
        public int tvStaticMoveX = 0;
        public int tvStaticMoveY = 0;

        Texture2D tvStatic;

        Texture2D staticOverlay;

        float pauseAlpha;

        SpriteFont hudFont;

        public int levelIndex;
        public Level level;

        GamePadState gamePadState;
        KeyboardState keyboardState;

        public int lives = 3;
        public int Lives
        {
            get { return lives; }
        }
        #endregion

        #region Initialization


        /// <summary>
        /// levelIndex is the level before the first one to play, because LoadNextLevel increments
        /// before loading. Passing -1 starts at level 0.
        /// </summary>
        public CasualTrialGameplayScreen(int levelIndex)
        {
            TransitionOnTime = TimeSpan.FromSeconds(.5);
            TransitionOffTime = TimeSpan.FromSeconds(.5);

            stageTime = TimeSpan.FromMinutes(0);
            this.levelIndex = levelIndex;
            PressStartScreen.firstload = false;
            PressStartScreen.isPlaying = false;
            PressStartScreen.end = false;
        }

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {

            ContentManager content = ScreenManager.Game.Content;

            tV = content.Load<Texture2D>("Backgrounds/TV");

            tvStatic = content.Load<Texture2D>("TVStatic");

            staticOverlay = content.Load<Texture2D>("StaticOverlay");
            hudFont = content.Load<SpriteFont>("Fonts/Hud");
            LoadNextLevel();

            // once the load has finished, we use ResetElapsedTime to tell
            // the game's timing mechanism that we have just finished a very
            // long frame, and that it should not try to catch up.
            ScreenManager.Game.ResetElapsedTime();
        }





        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the state of the game. This method checks the GameScreen.IsActive
        /// property, so the game will stop updating when the pause menu is active,
        /// or if you tab away to a different application.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            
            // Picked here and read in Draw, so the static moves once per update.
            tvStaticMoveX = tvStaticMove.Next(0, 100);
            tvStaticMoveY = tvStaticMove.Next(0, 100);

            // Vibration is reapplied every update from the option. ControllingPlayer must be set,
            // or .Value throws.
            if (PressStartScreen.vibration)
                GamePad.SetVibration(ControllingPlayer.Value, 1.0f, 1.0f);
            else
                GamePad.SetVibration(ControllingPlayer.Value, 0.0f, 0.0f);
            // Passes false for coveredByOtherScreen, so the base logic never treats this screen as
            // covered. The real flag still drives pauseAlpha below.
            base.Update(gameTime, otherScreenHasFocus, false);

            // Gradually fade in or out depending on whether we are covered by the pause screen.
            if (coveredByOtherScreen)
            {
                // Steps of 1/32 give a full fade in 32 updates, about half a second at 60 fps.
                pauseAlpha = Math.Min(pauseAlpha + 1f / 32, 1);
                PressStartScreen.isPlaying = false;
            }
            else
            {
                pauseAlpha = Math.Max(pauseAlpha - 1f / 32, 0);
                PressStartScreen.isPlaying = true;
            }

            if (!OptionsMenuScreen.bgMusic)
            {
                MediaPlayer.IsMuted = true;
            }
            else
            {
                MediaPlayer.IsMuted = false;
            }

            if (IsActive)
            {
                level.Update(gameTime, keyboardState, gamePadState, stageTime);
                // The clock stops once no gems remain, so the completion delay is not counted.
                if (level.gems.Count > 0)
                {
                    stageTime += gameTime.ElapsedGameTime;
                }
                
                // Waits for the death timer so the death plays out before the reload.
                if (!level.Player.IsAlive &&
                    level.deathTimer <= TimeSpan.Zero)
                {
                    lives--;
                    // Lives drop before the reload, so the new Level receives the reduced count.
                    ReloadCurrentLevel();
                }


                // Level 9 is the last trial level. Finishing it stops the music and pushes the
                // completion screen with the total time.
                if (level.completedTimer <= TimeSpan.Zero && levelIndex == 9)
                {
                    MediaPlayer.Stop();
                    ScreenManager.AddScreen(new CasualTrialComplete(9, stageTime), ControllingPlayer);
                }
                else if (level.completedTimer <= TimeSpan.Zero && levelIndex != 9)
                    LoadNextLevel();
            }
        }


        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            keyboardState = input.CurrentKeyboardStates[playerIndex];
            gamePadState = input.CurrentGamePadStates[playerIndex];

            // Counts as a disconnect only if a pad had been connected, so keyboard-only play does
            // not pause.
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                        input.GamePadWasConnected[playerIndex];



            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to pause
            // on PC if they are playing with a keyboard and have no gamepad at all!
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(levelIndex), ControllingPlayer);
            }

        }

        private void LoadNextLevel()
        {

            // Increments, then wraps: 9 becomes 0.
            levelIndex = (levelIndex + 1) % numberOfLevels;

            string levelPath = string.Format("Content/TrialLevels/{0}.txt", levelIndex);
            string levelBg = string.Format("Content/TrialBgLayers/{0}.txt", levelIndex);

            // Layout and background layer share the same index and are passed to Level along with
            // the current lives.
            using (Stream fileStream = TitleContainer.OpenStream(levelPath))
                using (Stream bgFileStream = TitleContainer.OpenStream(levelBg))
                    level = new Level(ScreenManager.Game.Services, fileStream, bgFileStream, levelIndex, lives);


        }

        private void ReloadCurrentLevel()
        {
            // Steps back so the increment in LoadNextLevel lands on the same index. At 0 this
            // gives -1, which becomes 0 again.
            --levelIndex;
            LoadNextLevel();
        }



        public override void Draw(GameTime gameTime)
        {
            // This game has a blue background. Why? Because!
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target,
                                               Color.CornflowerBlue, 0, 0);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // The level is drawn before this batch begins, so the static and TV frame cover it.
            level.Draw(gameTime, spriteBatch);

            spriteBatch.Begin();

            if (OptionsMenuScreen.staticOn)
            {
                // The extra -2 shifts the static up and left by 2 to 101 pixels.
                spriteBatch.Draw(tvStatic, new Rectangle(-2 - tvStaticMoveX, -2 - tvStaticMoveY, tvStatic.Width, tvStatic.Height), Color.White);
                spriteBatch.Draw(staticOverlay, new Rectangle(-2, -2, staticOverlay.Width, staticOverlay.Height), Color.White);
            }
            spriteBatch.Draw(tV, new Rectangle(0, 0, tV.Width, tV.Height), Color.White);

            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
            {
                // A Lerp amount of 0 returns the first argument, so alpha is 1 - TransitionAlpha.
                // Halfway through a transition that gives 0.5.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, 0);
                ScreenManager.FadeBackBufferToBlack(alpha);
            }

            else if (pauseAlpha > 0)
            {
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }

        }

        /// <summary>
        /// The black copy is drawn first, 1 px down and right, so the colored text sits on top of
        /// its shadow.
        /// </summary>
        private void DrawShadowedString(SpriteBatch spriteBatch, SpriteFont font,
                                        string value, Vector2 position, Color color)
        {
            spriteBatch.DrawString(font, value, position + new Vector2(1.0f, 1.0f), Color.Black);
            spriteBatch.DrawString(font, value, position, color);
        }


        #endregion
    }
}
