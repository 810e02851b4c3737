/*
 * Offers Casual, Hardcore and Back. Choosing a difficulty pushes a level select screen, using the
 * trial variant when Guide.IsTrialMode is true. It also stores the choice in a static field, which
 * the game-over screen later reads to pick a trial restart screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace OCD
{
    class DifficultyScreen : MenuScreen
    {
        /// <summary>
        /// Set to 1 by Casual and 2 by Hardcore, and stays 0 until either is chosen. Being static,
        /// it keeps its value across screens.
        /// </summary>
        public static int difficulty;

        public DifficultyScreen(int selectedEntry)
            : base("DIFFICULTY")
        {
            // Create our menu entries.
            MenuEntry casMenuEntry = new MenuEntry("Casual");
            MenuEntry hardMenuEntry = new MenuEntry("Hardcore");

            MenuEntry cancelMenuEntry = new MenuEntry("Back");
            //set the event handlers
            casMenuEntry.Selected += NormalMenuEntrySelected;
            hardMenuEntry.Selected += HardcoreMenuEntrySelected;

            cancelMenuEntry.Selected += OnCancel;

            MenuEntries.Add(casMenuEntry);
            MenuEntries.Add(hardMenuEntry);

            MenuEntries.Add(cancelMenuEntry);

            // Building this menu also sets shared static flags: menu beeps on, and the press-start
            // screen marked as neither first load nor playing.
            MenuScreen.beepOn = true;

            PressStartScreen.firstload = false;
            PressStartScreen.isPlaying = false;

            this.selectedEntry = selectedEntry;
        }

        void NormalMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (Guide.IsTrialMode == true)
            {
                ScreenManager.AddScreen(new CasualTrialSelectScreen(0), ControllingPlayer);
            }
            else
            {
                ScreenManager.AddScreen(new NormalLevelSelectScreen(0), ControllingPlayer);
            }

            // Assigned only after the new level select screen is constructed and added, so code
            // run in that constructor still sees the earlier value.
            difficulty = 1;
        }
        void HardcoreMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (Guide.IsTrialMode == true)
            {
                ScreenManager.AddScreen(new TrialSelectScreen(0), ControllingPlayer);
            }
            else
            {
                ScreenManager.AddScreen(new LevelSelectScreen(0), ControllingPlayer);
            }
          
            difficulty = 2;
        }
    }
}
