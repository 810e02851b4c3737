/*
 * Runs the casual-mode ending as a playable level with credits on top. LoadContent reads level and
 * background text files into a Level. Update advances that level with the input HandleInput stored
 * on the previous call, and Draw places the credit lines by the level's vertical camera value. The
 * screen must be added to a ScreenManager before LoadContent, because loading reads the Game's
 * content and services. When the player is dead and the level's death timer reaches -1.5 seconds,
 * a CasualCollectComplete screen is added; pause input or a lost gamepad adds a PauseMenuScreen
 * for the current level index.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace OCD
{
    internal class CasualEndScreen : GameScreen
    {
        Texture2D tV;
        Texture2D tvStatic;
        /// <summary>
        /// Rerolled on every Update to jitter the static texture; it gives tvStaticMoveX and
        /// tvStaticMoveY values from 0 to 99.
        /// </summary>
        Random tvStaticMove = new Random();
        public int tvStaticMoveX;
        public int tvStaticMoveY;
        Texture2D staticOverlay;

        /// <summary>
        /// Starts at -1 so that the first increment in LoadNextLevel lands on 0.
        /// </summary>
        int levelIndex = -1;
        Level level;
        int lives;
        SpriteFont endFont;
        TimeSpan stageTime;

        /// <summary>
        /// With a count of 1, the modulo in LoadNextLevel yields 0 on every call.
        /// </summary>
        const int numberOfLevels = 1;
        /// <summary>
        /// Filled in by HandleInput and passed to level.Update on the next Update.
        /// </summary>
        GamePadState gamePadState;
        KeyboardState keyboardState;

        Color color = new Color(120, 120, 120);

        public CasualEndScreen()
        {

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            // Handed to the Level constructor when the level loads.
            lives = 1;
            

            // Passed to level.Update every frame; nothing in this class changes it, so it stays
            // zero.
            stageTime = TimeSpan.Zero;
            // Sets static flags shared through PressStartScreen.
            PressStartScreen.isPlaying = true;
            PressStartScreen.end = true;
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            //Loads level
            LoadNextLevel();

            tV = content.Load<Texture2D>("Backgrounds/TV");
            tvStatic = content.Load<Texture2D>("TVStatic");
            staticOverlay = content.Load<Texture2D>("StaticOverlay");

            endFont = content.Load<SpriteFont>("Fonts/End");
            // Resets the elapsed time so the time spent loading is not counted as one long first
            // frame.
            ScreenManager.Game.ResetElapsedTime();
        }

        // This method checks the GameScreen.IsActive property, so the game will
        // stop updating when the pause menu is active, or if you tab away to a different application.
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                           bool coveredByOtherScreen)
        {


            // Passes false for coveredByOtherScreen, so the base class treats this screen as
            // uncovered even when another screen is on top.
            base.Update(gameTime, otherScreenHasFocus, false);

            // Mirrors the music option on every frame, so a change made in the options takes
            // effect at once.
            if (OptionsMenuScreen.bgMusic == false)
            {
                MediaPlayer.IsMuted = true;
            }

            else
            {
                MediaPlayer.IsMuted = false;
            }


            //testing tv static effect
            tvStaticMoveX = tvStaticMove.Next(0, 100);
            // Draw subtracts both values from -2, so the static shifts between 2 and 101 pixels
            // left and up.
            tvStaticMoveY = tvStaticMove.Next(0, 100);


            // Update the level.
            if (IsActive)
            {
                level.Update(gameTime, keyboardState, gamePadState, stageTime);
                // Waits until the player is dead and the level's death timer has run down to -1.5
                // seconds before adding the completion screen.
                if ((!level.Player.IsAlive) && (level.deathTimer <= TimeSpan.FromSeconds(-1.5)))
                {
                    this.ScreenManager.AddScreen(new CasualCollectComplete(), ControllingPlayer);
                }
            }
        }

        /// <summary>
        /// Stores the controlling player's keyboard and gamepad state for Update. ControllingPlayer
        /// must be set, because .Value throws on an empty nullable.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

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
                // Hands the current levelIndex to the pause menu.
                ScreenManager.AddScreen(new PauseMenuScreen(levelIndex), ControllingPlayer);
            }
        }

        /// <summary>
        /// Advances levelIndex with wraparound and builds a new Level from the matching files. For
        /// example, index 0 reads Content/CasualEnd/0.txt and Content/CasualEndBG/0.txt.
        /// </summary>
        private void LoadNextLevel()
        {

            //Move to the next level
            levelIndex = (levelIndex + 1) % numberOfLevels;

            //Load the level
            string levelPath = string.Format("Content/CasualEnd/{0}.txt", levelIndex);
            string bgPath = string.Format("Content/CasualEndBG/{0}.txt", levelIndex);
            // Both streams are disposed as soon as the Level constructor returns, so Level must
            // read everything it needs while it is being built.
            using (Stream fileStream = TitleContainer.OpenStream(levelPath))
            {
                using (Stream bgFileStream = TitleContainer.OpenStream(bgPath))
                {
                    level = new Level(ScreenManager.Game.Services, fileStream, bgFileStream, levelIndex, lives);
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.CornflowerBlue, 0, 0);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // The level is drawn before Begin, outside this batch; the credits, static and TV
            // frame that follow draw over it.
            level.Draw(gameTime, spriteBatch);
            // Credit y positions come from level.cameraPositionYAxis, cast to int. Lines written
            // as camera - N move down as the value grows, and lines written as N - camera move up.
            // At camera 1300, for example, the first line sits at y 600 and the second at y 0.
            spriteBatch.Begin();
            //Draw the credits
            spriteBatch.DrawString(endFont, "A SAMPLE STUDIO GAME", new Vector2( 210f, (int)level.cameraPositionYAxis - 700), Color.Red);
            spriteBatch.DrawString(endFont, "ALEX SAMPLE", new Vector2(710f, 1300 - (int)level.cameraPositionYAxis), Color.Red);
            spriteBatch.DrawString(endFont, "JAMIE SAMPLE", new Vector2(710f, 1350 - (int)level.cameraPositionYAxis), Color.Red);
            spriteBatch.DrawString(endFont, "MUSIC BY", new Vector2(415f, (int)level.cameraPositionYAxis -1400), Color.Red);
            spriteBatch.DrawString(endFont, "PAT MELODY", new Vector2(710f, 2000 - (int)level.cameraPositionYAxis), Color.Red);
            spriteBatch.DrawString(endFont, "ROBIN HARMONY", new Vector2(710f, 2050 - (int)level.cameraPositionYAxis), Color.Red);
            spriteBatch.DrawString(endFont, "SPECIAL THANKS", new Vector2(330f, (int)level.cameraPositionYAxis -2100), Color.Red);
            spriteBatch.DrawString(endFont, "WWW.POWSTUDIOS.COM", new Vector2(710f, 2650 - (int)level.cameraPositionYAxis), Color.Red);
            spriteBatch.DrawString(endFont, "WWW.SOUNDJAY.COM", new Vector2(710f, 2700 - (int)level.cameraPositionYAxis), Color.Red);
            spriteBatch.DrawString(endFont, "WWW.CGTEXTURES.COM", new Vector2(710f, 2750 - (int)level.cameraPositionYAxis), Color.Red);
            spriteBatch.DrawString(endFont, "TAYLOR HELPER", new Vector2(710f, 2800 - (int)level.cameraPositionYAxis), Color.Red);
            spriteBatch.DrawString(endFont, "THANKS FOR PLAYING!", new Vector2(270f, (int)level.cameraPositionYAxis -2800), Color.Red);
            spriteBatch.DrawString(endFont, "NOW GO BEAT HARDCORE!", new Vector2(240f, (int)level.cameraPositionYAxis - 3500), Color.Red);
            
            // The static is drawn only when the option is on. The TV frame is drawn last so it
            // sits over everything.
            if (OptionsMenuScreen.staticOn)
            {
                spriteBatch.Draw(tvStatic, new Rectangle(-2 - tvStaticMoveX, -2 - tvStaticMoveY, tvStatic.Width, tvStatic.Height), Color.White);
            }
            spriteBatch.Draw(tV, new Rectangle(0, 0, tV.Width, tV.Height), Color.White);
            spriteBatch.End();

            //Fade effect when transitioning
            if (TransitionPosition > 0)
            {
                // Lerp with an amount of 0 returns its first argument, so alpha is 1 -
                // TransitionAlpha. With a TransitionAlpha of 0.25, the back buffer is faded 0.75
                // toward black.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, 0f);
                ScreenManager.FadeBackBufferToBlack(alpha);
            }

        }
    }
}
