using Microsoft.Xna.Framework;
using System.IO;
using EasyStorage;

namespace OCD
{
    /// <summary>
    /// The options screen is brought up over the top of the main menu
    /// screen, and gives the user a chance to configure the game
    /// in various hopefully useful ways.
    /// </summary>
    class OptionsMenuScreen : MenuScreen
    {
        #region Fields

        private MenuEntry musicOption;
        private MenuEntry staticOption;

        /// <summary>
        /// Static so the chosen settings outlive this screen and can be read from elsewhere; each
        /// new options screen shows their current values.
        /// </summary>
        public static bool bgMusic = true;
        public static bool staticOn = true;

        static EasyStorage.FileAction saveFileAction;

        #endregion //Fields

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public OptionsMenuScreen()
            : base("OPTIONS")
        {
            // Create our menu entries.
            musicOption = new MenuEntry(string.Empty);
            staticOption = new MenuEntry(string.Empty);
            MenuEntry controlsMenuEntry = new MenuEntry("How to Play");
            MenuEntry creditsMenuEntry = new MenuEntry("Credits");
            MenuEntry backMenuEntry = new MenuEntry("Back");

            // Hook up menu event handlers.
            musicOption.Selected += musicMenuEntrySelected;
            staticOption.Selected += staticMenuEntrySelected;
            controlsMenuEntry.Selected += controlsMenuEntrySelected;
            creditsMenuEntry.Selected += creditsMenuEntrySelected;
            backMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(musicOption);
            MenuEntries.Add(staticOption);
            MenuEntries.Add(controlsMenuEntry);
            MenuEntries.Add(creditsMenuEntry);
            MenuEntries.Add(backMenuEntry);

            // The music and static entries start with empty text, so their labels must be filled
            // here before the menu is first drawn.
            beepOn = true;
            SetMenuEntryText();
        }

        #endregion //Initialization

        #region Handle Input

        /// <summary>
        /// Fills in the latest values for the options screen menu text.
        /// </summary>
        void SetMenuEntryText()
        {
            musicOption.Text = "Background Music: " + (bgMusic ? "on" : "off");
            staticOption.Text = "TV Static Effect: " + (staticOn ? "on" : "off");
        }



        /// <summary>
        /// Event handler for when the Music Background option is selected.
        /// </summary>
        void musicMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Each selection flips the setting and relabels the entry at once; nothing is saved
            // until the player leaves the menu.
            bgMusic = !bgMusic;
            SetMenuEntryText();
        }

        void staticMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            staticOn = !staticOn;
            SetMenuEntryText();
        }

        /// <summary>
        /// Event handler for when the Credits menu entry is selected.
        /// </summary>
        void creditsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new CreditsScreen(), ControllingPlayer);
        }

        void controlsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new ControlsScreen(), ControllingPlayer);
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {


            //Save options file
            try
            {
                // With no storage device ready the save is skipped and the settings stay only in
                // the static fields for this session.
                if (Global.SaveDevice.IsReady)
                {
                    // SaveAsync returns before the write finishes, so the catch below only covers
                    // errors raised while starting the save; the menu closes without waiting for
                    // it.
                    Global.SaveDevice.SaveAsync(Global.containerName, Global.fileName_options, delegate(Stream stream)
                    {
                        using (StreamWriter writer = new StreamWriter(stream))
                        {
                            // One value per line, music first and static second; whatever reads
                            // this file must parse two "True"/"False" lines in the same order.
                            writer.WriteLine(bgMusic);
                            writer.WriteLine(staticOn);
                        }
                    });
                }
            }
            catch
            {
            }
            // Runs whether or not the save was attempted or failed, so leaving the menu never
            // depends on storage.
            base.OnCancel(playerIndex);
        }


        #endregion //Handle Input
    }
}
