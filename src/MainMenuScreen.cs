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
    /// The main menu screen is the first thing displayed when the game starts up.
    /// </summary>
    internal class MainMenuScreen : MenuScreen
    {
        #region Fields

        MenuEntry unlockMenuEntry;
        MenuEntry playGameMenuEntry;
        MenuEntry playTrialGameMenuEntry;
        public bool wasTrial;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor fills in the menu contents.
        /// </summary>
        public MainMenuScreen()
            : base("MAIN MENU")
        {

            // This snapshot is taken once, so Update can spot the switch from trial to full
            // version while this screen is open.
            wasTrial = Guide.IsTrialMode;
            // Create our menu entries.
            playGameMenuEntry = new MenuEntry("Play Game");
            playTrialGameMenuEntry = new MenuEntry("Play Trial");
            MenuEntry optionsMenuEntry = new MenuEntry("Options");
            unlockMenuEntry = new MenuEntry("Unlock Full Game");
            MenuEntry exitMenuEntry = new MenuEntry("Exit");

            // Hook up menu event handlers.
            playGameMenuEntry.Selected += PlayGameMenuEntrySelected;
            // Play Trial shares the Play Game handler, so both open the same difficulty screen.
            playTrialGameMenuEntry.Selected += PlayGameMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            unlockMenuEntry.Selected += UnlockMenuEntrySelected;
            exitMenuEntry.Selected += ExitMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(playGameMenuEntry);
            // The order of these calls is the on-screen order; Update removes entries to suit the
            // license, but the survivors keep this order.
            MenuEntries.Add(playTrialGameMenuEntry);
            MenuEntries.Add(unlockMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(exitMenuEntry);

            beepOn = true;
            PressStartScreen.firstload = false;
            PressStartScreen.isPlaying = false;
            PressStartScreen.end = false;
            PressStartScreen.vibration = false;

        }


        #endregion

        #region Handle Input

        /// <summary>
        /// Event handler for when the Play Game menu entry is selected.
        /// </summary>
        void PlayGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new DifficultyScreen(0),
                                                         ControllingPlayer);
        }


        /// <summary>
        /// Event handler for when the Options menu entry is selected.
        /// </summary>
        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen(), ControllingPlayer);
        }


        /// <summary>
        /// Event handler for when the Exit menu entry is selected.
        /// </summary>
        void ExitMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Exit only asks for confirmation here; the game quits only when Accepted fires.
            ExitBoxScreen confirmExitMessageBox = new ExitBoxScreen(null);

            confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmExitMessageBox, ControllingPlayer);
        }

        /// <summary>
        /// When you cancel the main screen, you are taken back to the
        /// Press button screen
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // Cancel returns to a new press-start screen with a null controlling player rather
            // than the current one.
            ExitScreen();
            ScreenManager.AddScreen(new PressStartScreen(), null);
        }


        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to exit" message box.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Music is stopped before the game exits.
            MediaPlayer.Stop();

            ScreenManager.Game.Exit();
        }

        /// <summary>
        /// Event handler for when the Unlock menu entry is selected.
        /// </summary>
        void UnlockMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // ShowMarketplace throws GamerPrivilegeException when the profile may not make
            // purchases; a purchase message box is shown instead.
            try
            {
                Guide.ShowMarketplace(e.PlayerIndex);

            }
            catch (GamerPrivilegeException)
            {

                PurchaseBox purchaseMessageBox = new PurchaseBox(null, false);

                ScreenManager.AddScreen(purchaseMessageBox, e.PlayerIndex);
            }
        }

        #endregion

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            bool temp = Guide.IsTrialMode;

            // These removals run every frame; List.Remove returns false when the entry is already
            // gone, so repeats do nothing. A removed entry never returns to this instance.
            if (!Guide.IsTrialMode)
            {
                MenuEntries.Remove(unlockMenuEntry);
                MenuEntries.Remove(playTrialGameMenuEntry);
            }

            if (Guide.IsTrialMode)
            {
                MenuEntries.Remove(playGameMenuEntry);
            }

            // After an unlock, this screen is replaced by a new one whose constructor reads the
            // full-version state, so the swap happens only once.
            if (wasTrial && !temp)
            {
                ExitScreen();
                ScreenManager.AddScreen(new MainMenuScreen(), ControllingPlayer);

            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

    }
}
