/*
 * A pause menu drawn as a centred box, with an arrow beside the chosen entry, offering resume,
 * options, restart and quit. Resume does not close the menu at once: it sets resumeSelected, and
 * Update then runs pauseExitTimer down before ExitScreen is called. Restart and quit each open a
 * confirmation box. Their Accepted handlers stop the music and hand new screens to LoadingScreen.
 * For restart, the screen is chosen from DifficultyScreen.difficulty, trial mode,
 * PressStartScreen.end and the band of ten that levelIndex falls in.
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
    class PauseMenuScreen : MenuScreen
    {
        private Texture2D pauseBox;
        private Texture2D arrow;
        /// <summary>
        /// This is the level index passed in by the gameplay screen that opened the menu. It is
        /// only used to choose where a restart begins.
        /// </summary>
        private float levelIndex;
        /// <summary>
        /// This sets the delay between choosing Resume and the menu leaving: 0.175 s of game time,
        /// counted only once resumeSelected is true.
        /// </summary>
        public TimeSpan pauseExitTimer = TimeSpan.FromSeconds(0.175f);
        public bool resumeSelected = false;

        public PauseMenuScreen(float levelIndex)
            : base("PAUSED")
        {
            // Flag that there is no need for the game to transition
            // off when the pause menu is on top of it.
            TransitionOnTime = TimeSpan.Zero;
            TransitionOffTime = TimeSpan.Zero;

            // Create our menu entries.
            MenuEntry resumeGameMenuEntry = new MenuEntry("Resume Game");
            MenuEntry optionsMenuEntry = new MenuEntry("Options");
            MenuEntry restartGameMenuEntry = new MenuEntry("Restart Stage");
            MenuEntry quitGameMenuEntry = new MenuEntry("Quit Game");

            // Hook up menu event handlers.
            resumeGameMenuEntry.Selected += resumeGameMenuEntrySelected;
            optionsMenuEntry.Selected += optionsMenuEntrySelected;
            restartGameMenuEntry.Selected += restartStageMenuEntrySelected;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(restartGameMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
            beepOn = true;
            // Clearing these shared flags stops the gameplay screen's rumble and marks play as
            // halted. TrialGameplayScreen sets both of them again on its own Updates once it is no
            // longer covered.
            PressStartScreen.isPlaying = false;
            PressStartScreen.vibration = false;
            this.levelIndex = levelIndex;
        }


        public override void LoadContent()
        {
            // Textures and the beep come from the game's shared content manager, not from a
            // content manager owned by this screen.
            ContentManager content = ScreenManager.Game.Content;
            arrow = content.Load<Texture2D>("LevelSelect/Arrow");
            pauseBox = content.Load<Texture2D>("Backgrounds/PauseBox");
            menuBeep = content.Load<SoundEffect>("Sounds/MenuBeep");
        }

        private void resumeGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            resumeSelected = true;
        }

        private void optionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen(), ControllingPlayer);
        }

        private void restartStageMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The restart confirmation box is built with a null argument, and only its Accepted
            // event is handled, so cancelling just closes the box and leaves the pause menu open.
            RestartBoxScreen confirmRestartMessageBox = new RestartBoxScreen(null);

            confirmRestartMessageBox.Accepted += ConfirmRestartMessageBoxAccepted;

            ScreenManager.AddScreen(confirmRestartMessageBox, ControllingPlayer);
        }

        private void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen(null);

            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
        }

        

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                   bool coveredByOtherScreen)
        {
           // Before the call reaches the base class, coveredByOtherScreen is replaced with false.
           base.Update(gameTime, otherScreenHasFocus, false);
           // The countdown only moves after Resume is chosen, so the menu stays open for as long
           // as no entry has been picked.
           if (resumeSelected)
           {
               pauseExitTimer -= gameTime.ElapsedGameTime;
           }
           if (pauseExitTimer <= TimeSpan.Zero)
           {
               ExitScreen();
           }

        }

        private void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            MediaPlayer.Stop();
            // Quitting goes back to the main menu with a demo screen loaded alongside it.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new DemoScreen(), new MainMenuScreen());
        }

        private void ConfirmRestartMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        { 
            MediaPlayer.Stop();
            #region Normal Mode Restart Button

               // In normal mode, a restart goes back to the first stage of the current band of
               // ten, passing the index just before it. For example, levelIndex 14 gives
               // NormalGameScreen(9) and GetReadyScreen(9), and the first band uses -1. The trial
               // test is a separate if, so the else-if chain starts at the non-trial test. When
               // end is false and the index is from -1 to 9, exactly one of the first two tests
               // matches. Indexes outside -1 to 69 load nothing.
               if (DifficultyScreen.difficulty == 1)
               {
                   if (levelIndex >= -1 && levelIndex <= 9 && !PressStartScreen.end && Guide.IsTrialMode == true)
                   {
                       LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new CasualTrialGameplayScreen(-1), new GetReadyScreen(-1));
                   }
                   if (levelIndex >= -1 && levelIndex <= 9 && !PressStartScreen.end && Guide.IsTrialMode == false)
                   {
                       LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new NormalGameScreen(-1), new GetReadyScreen(-1));
                   }
                   else if (levelIndex >= -1 && levelIndex <= 9 && PressStartScreen.end == true)
                   {
                       // If the end flag is set in the first band, the casual end screen is loaded
                       // instead of a level, paired with GetReadyScreen(100).
                       LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new CasualEndScreen(), new GetReadyScreen(100));
                   }
                   else if (levelIndex > 9 && levelIndex <= 19)
                   {
                       LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new NormalGameScreen(9), new GetReadyScreen(9));
                   }
                   else if (levelIndex > 19 && levelIndex <= 29)
                   {
                       LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new NormalGameScreen(19), new GetReadyScreen(19));
                   }
                   else if (levelIndex > 29 && levelIndex <= 39)
                   {
                       LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new NormalGameScreen(29), new GetReadyScreen(29));
                   }

                   else if (levelIndex > 39 && levelIndex <= 49)
                   {
                       LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new NormalGameScreen(39), new GetReadyScreen(39));
                   }

                   else if (levelIndex > 49 && levelIndex <= 59)
                   {
                       LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new NormalGameScreen(49), new GetReadyScreen(49));
                   }
                   else if (levelIndex > 59 && levelIndex <= 69)
                   {
                       LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new NormalGameScreen(59), new GetReadyScreen(59));
                   }
               }
               #endregion
            #region Hardcore Mode Restart Button

               // Hardcore mode follows the same band rules, using TrialGameplayScreen and
               // GameplayScreen. Any difficulty value other than 1 or 2 makes Accept stop the
               // music and load nothing.
               if (DifficultyScreen.difficulty == 2)
               {
                   if (levelIndex >= -1 && levelIndex <= 9 && !PressStartScreen.end && Guide.IsTrialMode == true)
                   {
                       LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new TrialGameplayScreen(-1), new GetReadyScreen(-1));
                   }
                   if (levelIndex >= -1 && levelIndex <= 9 && !PressStartScreen.end && Guide.IsTrialMode == false)
                   {
                       LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new GameplayScreen(-1), new GetReadyScreen(-1));
                   }
                   else if (levelIndex >= -1 && levelIndex <= 9 && PressStartScreen.end == true)
                   {
                       LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new HardcoreEndScreen(), new GetReadyScreen(100));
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
               #endregion
        }
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.SpriteBatch.Begin();
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0,
                viewport.Width,
                viewport.Height);
            Vector2 center = new Vector2(fullscreen.Center.X, fullscreen.Center.Y);
            // The box's top-left corner is the viewport centre minus half the texture size, using
            // whole-number division.
            ScreenManager.SpriteBatch.Draw(pauseBox, new Vector2(center.X - pauseBox.Width / 2, center.Y - pauseBox.Height / 2), Color.White);
            // The arrow sits at fixed screen coordinates, one for each of the four entries in the
            // order they were added. Unlike the box, it does not follow the viewport size.
            if (selectedEntry == 0) { ScreenManager.SpriteBatch.Draw(arrow, new Vector2(475, 314), Color.White); }
            if (selectedEntry == 1) { ScreenManager.SpriteBatch.Draw(arrow, new Vector2(475, 343), Color.White); }
            if (selectedEntry == 2) { ScreenManager.SpriteBatch.Draw(arrow, new Vector2(475, 372), Color.White); }
            if (selectedEntry == 3) { ScreenManager.SpriteBatch.Draw(arrow, new Vector2(475, 402), Color.White); }
            ScreenManager.SpriteBatch.End();
        }
    }
}
