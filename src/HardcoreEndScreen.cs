/*
 * Plays a scrolling end-credits sequence on top of a playable level, inside the same TV frame and
 * optional static used by the other screens. LoadContent builds the level from a pair of text
 * files and loads the frame, static and font. Update keeps music muting in step with the options,
 * jitters the static, and advances the level while the screen is active. HandleInput stores this
 * frame's keyboard and gamepad state for the next Update and can open the pause menu. Draw places
 * every credit line relative to the level's vertical camera position, so the text moves as the
 * camera does.
 */
using System;
using System.IO;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace OCD
{
    class HardcoreEndScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// With a single level, LoadNextLevel's modulo always yields index 0.
        /// </summary>
        const int numberOfLevels = 1;

        /// <summary>
        /// Starts at -1 so the first LoadNextLevel increments it to 0.
        /// </summary>
        int levelIndex = -1;

        Texture2D tV;
        Texture2D tvStatic;
        /// <summary>
        /// Rerolled each Update to 0..99 and used as a negative offset for the static texture in
        /// Draw.
        /// </summary>
        public int tvStaticMoveX;
        public int tvStaticMoveY;
        Texture2D staticOverlay;

        SpriteFont endFont;
        
        Level level;
        int lives;
        TimeSpan stageTime;

        /// <summary>
        /// Filled in by HandleInput and handed to the level on the next Update.
        /// </summary>
        GamePadState gamePadState;
        KeyboardState keyboardState;
        
        Random tvStaticMove = new Random();
        Color color = new Color(120,120,120);

        #endregion

        public HardcoreEndScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            // The level is built with this single life.
            lives = 1;
            stageTime = TimeSpan.Zero;

            // These two static flags are set as soon as the screen is constructed, before any
            // content loads.
            PressStartScreen.isPlaying = true;
            PressStartScreen.end = true;
            
        }

        #region Methods

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            // Runs before the textures load; it reads the files and builds the Level that Update
            // and Draw use.
            LoadNextLevel();
            tV = content.Load<Texture2D>("Backgrounds/TV");
            tvStatic = content.Load<Texture2D>("TVStatic");
            staticOverlay = content.Load<Texture2D>("StaticOverlay");
            endFont = content.Load<SpriteFont>("Fonts/End");

            // Once the load has finished, we use ResetElapsedTime to tell the game's
            // timing mechanism that we have just finished a very long frame, and that
            // it should not try to catch up.
            ScreenManager.Game.ResetElapsedTime();
        }
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passes false rather than the real coveredByOtherScreen value, so the base update
            // never sees this screen as covered.
            base.Update(gameTime, otherScreenHasFocus, false);

            // Re-read every frame, so changing the background music option takes effect at once.
            if (!(OptionsMenuScreen.bgMusic))
            {
                MediaPlayer.IsMuted = true;
            }
            else
            {
                MediaPlayer.IsMuted = false;
            }
            tvStaticMoveX = tvStaticMove.Next(0, 100);
            tvStaticMoveY = tvStaticMove.Next(0, 100);
            
            // Update the level while this screen is active.
            if (IsActive)
            {
                // Receives the input captured in HandleInput; stageTime stays at zero because
                // nothing here advances it.
                level.Update(gameTime, keyboardState, gamePadState, stageTime);
                // This check runs on every active update, and whenever the level's completion
                // timer is at or below zero a CasualCollectComplete screen is added for the same
                // player.
                if (level.completedTimer <= TimeSpan.Zero)
                {
                    ScreenManager.AddScreen(new CasualCollectComplete(), ControllingPlayer);
                }
            }

            
        }
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            // ControllingPlayer.Value throws if no controlling player is set, so this screen must
            // be added for a specific player.
            keyboardState = input.CurrentKeyboardStates[playerIndex];
            gamePadState = input.CurrentGamePadStates[playerIndex];

            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to pause
            // on PC if they are playing with a keyboard and have no gamepad at all!
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                // The pause menu receives the current level index.
                ScreenManager.AddScreen(new PauseMenuScreen(levelIndex), ControllingPlayer);
            }
            
        }

        private void LoadNextLevel()
        {
            // Find the path of the next level.
            levelIndex = (levelIndex + 1) % numberOfLevels;
            // For index 0 this reads Content/HardcoreEnd/0.txt, with its background in
            // Content/HardcoreEndBG/0.txt.
            string levelPath = string.Format("Content/HardcoreEnd/{0}.txt", levelIndex);
            string bgPath = string.Format("Content/HardcoreEndBG/{0}.txt", levelIndex);

            // Load the level.
            using (Stream fileStream = TitleContainer.OpenStream(levelPath))
            {
                // Both streams stay open until the Level constructor has finished with them and
                // are then closed by the using blocks.
                using (Stream bgFileStream = TitleContainer.OpenStream(bgPath))
                    level = new Level(ScreenManager.Game.Services, fileStream, bgFileStream, levelIndex, lives);
            }
        }
        #endregion
        #region Draw

        // Draws the Hardcore Mode End Screen
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target,
                                               Color.CornflowerBlue, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // The level is drawn first so the credits, static and TV frame layer on top of it.
            level.Draw(gameTime, spriteBatch);

            spriteBatch.Begin();

            // Headings use camera minus a constant and so move down as the camera value grows;
            // entries use a constant minus camera and move up. At a camera value of 1000 this
            // heading and the first entry below both sit at y = 300.
            spriteBatch.DrawString(endFont,
                            "A BRIGHTWATER STUDIO GAME",
                            new Vector2(210, (int)level.cameraPositionYAxis - 700),
                            Color.Red);
            spriteBatch.DrawString(endFont,
                            "ALEX RIVERS",
                            new Vector2(710, 1300 - (int)level.cameraPositionYAxis),
                            Color.Red);
            spriteBatch.DrawString(endFont,
                            "JORDAN RIVERS",
                            new Vector2(710, 1350 - (int)level.cameraPositionYAxis),
                            Color.Red);
            // At a camera value of 1700 this heading is at y = 300, as is the first entry under it
            // at 2000 - 1700.
            spriteBatch.DrawString(endFont,
                            "MUSIC BY",
                            new Vector2(415, (int)level.cameraPositionYAxis - 1400),
                            Color.Red);
            spriteBatch.DrawString(endFont,
                            "SAM PARKER",
                            new Vector2(710, 2000 - (int)level.cameraPositionYAxis),
                            Color.Red);
            spriteBatch.DrawString(endFont,
                            "CHRIS HOLT",
                            new Vector2(710, 2050 - (int)level.cameraPositionYAxis),
                            Color.Red);
            spriteBatch.DrawString(endFont,
                            "SPECIAL THANKS",
                            new Vector2(330, (int)level.cameraPositionYAxis - 2100),
                            Color.Red);
            spriteBatch.DrawString(endFont,
                            "WWW.POWSTUDIOS.COM",
                            new Vector2(710, 2650 - (int)level.cameraPositionYAxis),
                            Color.Red);
            spriteBatch.DrawString(endFont,
                            "WWW.SOUNDJAY.COM",
                            new Vector2(710, 2700 - (int)level.cameraPositionYAxis),
                            Color.Red);
            spriteBatch.DrawString(endFont,
                            "WWW.CGTEXTURES.COM",
                            new Vector2(710, 2750 - (int)level.cameraPositionYAxis),
                            Color.Red);
            spriteBatch.DrawString(endFont,
                            "DANA WELLS",
                            new Vector2(710, 2800 - (int)level.cameraPositionYAxis),
                            Color.Red);
            spriteBatch.DrawString(endFont,
                            "THANKS FOR PLAYING!",
                            new Vector2(270, (int)level.cameraPositionYAxis - 2800),
                            Color.Red);
            spriteBatch.DrawString(endFont,
                            "SERIOUSLY? YOU BEAT IT?",
                            new Vector2(210, (int)level.cameraPositionYAxis - 3500),
                            Color.Red);

            // Draws the Static if options has it turned on
            if (OptionsMenuScreen.staticOn)
            {
                // The -2 shift plus a 0..99 random offset places the static between -2 and -101 on
                // each axis, so it jitters every frame.
                spriteBatch.Draw(tvStatic,
                       new Rectangle(-2 - tvStaticMoveX,
                           -2 - tvStaticMoveY,
                           tvStatic.Width,
                           tvStatic.Height),
                           Color.White);
            }

            // The TV frame is drawn last so it covers the edges of everything beneath it.
            spriteBatch.Draw(tV,
                new Rectangle(0, 0, tV.Width, tV.Height),
                 Color.White);

            spriteBatch.End();

            // If the game is transitioning between screens, it will automatically
            // be captured in the render target. If it is not, we must draw it
            // ourselves, using this FadeBackBufferToBlack helper method.
            if (TransitionPosition > 0)
            {
                // An amount of 0 makes Lerp return its first argument, so alpha equals 1 -
                // TransitionAlpha; a TransitionAlpha of 0.25 gives 0.75.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, 0f);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }
        #endregion
    }
}
