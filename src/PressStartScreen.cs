/*
 * Acts as the title screen that loads saved game state before the main menu. Its constructor
 * resets a set of public static flags and best times to defaults. Pressing Start calls PromptMe,
 * which adds an EasyStorage SharedSaveDevice to the game's components and asks the player for a
 * storage device. Once a device is chosen, up to three save files are read line by line into those
 * statics, overwriting the defaults, and the screen then opens the main menu or, during play, the
 * pause menu. Errors at any stage leave whatever values were already in place.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.IO;
using EasyStorage;

namespace OCD
{
    class PressStartScreen : MenuScreen
    {
        /// <summary>
        /// Holds the SharedSaveDevice created by PromptMe; the file loads below go through
        /// Global.SaveDevice rather than through this field.
        /// </summary>
        private IAsyncSaveDevice saveDevice;

        /// <summary>
        /// Public static state: end, firstload, vibration and isPlaying are given their starting
        /// values each time this screen is constructed.
        /// </summary>
        public static bool end;
        public static bool firstload;
        public static bool vibration;
        public static bool isPlaying;

        /// <summary>
        /// Lock flags for stages 2 to 7 of the A set; stage 1 has no flag in either set, and the
        /// game save file stores these six first, in this order.
        /// </summary>
        public static bool stage2ALocked;
        public static bool stage3ALocked;
        public static bool stage4ALocked;
        public static bool stage5ALocked;
        public static bool stage6ALocked;
        public static bool stage7ALocked;

        /// <summary>
        /// Lock flags for stages 2 to 7 of the other set, read from the game save file right after
        /// the six A flags.
        /// </summary>
        public static bool stage2Locked;
        public static bool stage3Locked;
        public static bool stage4Locked;
        public static bool stage5Locked;
        public static bool stage6Locked;
        public static bool stage7Locked;

        /// <summary>
        /// Best times for the A stages and the A trial; the scores file lists the seven A stage
        /// times first, but trialABest is only read after all fourteen stage times.
        /// </summary>
        public static TimeSpan stage1ABest;
        public static TimeSpan stage2ABest;
        public static TimeSpan stage3ABest;
        public static TimeSpan stage4ABest;
        public static TimeSpan stage5ABest;
        public static TimeSpan stage6ABest;
        public static TimeSpan stage7ABest;
        public static TimeSpan trialABest;

        /// <summary>
        /// Best times for the other stages and their trial; trialBest is the last of the sixteen
        /// lines in the scores file.
        /// </summary>
        public static TimeSpan stage1Best;
        public static TimeSpan stage2Best;
        public static TimeSpan stage3Best;
        public static TimeSpan stage4Best;
        public static TimeSpan stage5Best;
        public static TimeSpan stage6Best;
        public static TimeSpan stage7Best;
        public static TimeSpan trialBest;

        /// <summary>
        /// Every assignment here is unconditional, so creating another PressStartScreen puts all
        /// locks, times and flags back to these defaults until a save is read again.
        /// </summary>
        public PressStartScreen()
            : base("")

        {

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            // The only entry on this screen; its Selected event is what starts device selection
            // and loading.
            MenuEntry pressStartMenuEntry = new MenuEntry("Press Start");


            pressStartMenuEntry.Selected += StartMenuEntrySelected;


            MenuEntries.Add(pressStartMenuEntry);
            MenuScreen.beepOn = false;
            // SET FIRST TIME LOAD TO TRUE
            firstload = true;
            // SET IS PLAYING TO FALSE
            isPlaying = false;
            // SET END TO FALSE
            end = false;
            // SET VIBRATION TO FALSE
            vibration = false;
            // SET LOCKED TO TRUE FOR EVERY STAGE AFTER THE FIRST
            stage2ALocked = true;
            // With no game save file these stay true, so only stage 1 of each set has no lock.
            stage3ALocked = true;
            stage4ALocked = true;
            stage5ALocked = true;
            stage6ALocked = true;
            stage7ALocked = true;

            stage2Locked = true;
            stage3Locked = true;
            stage4Locked = true;
            stage5Locked = true;
            stage6Locked = true;
            stage7Locked = true;

            //SET EVERY BEST TIME TO ONE DAY
            stage1ABest = TimeSpan.FromSeconds(86400);
            // This value is only replaced when the scores file is read; with no such file, every
            // stage and both trials keep it.
            stage2ABest = TimeSpan.FromSeconds(86400);
            stage3ABest = TimeSpan.FromSeconds(86400);
            stage4ABest = TimeSpan.FromSeconds(86400);
            stage5ABest = TimeSpan.FromSeconds(86400);
            stage6ABest = TimeSpan.FromSeconds(86400);
            stage7ABest = TimeSpan.FromSeconds(86400);
            trialABest = TimeSpan.FromSeconds(86400);

            stage1Best = TimeSpan.FromSeconds(86400);
            stage2Best = TimeSpan.FromSeconds(86400);
            stage3Best = TimeSpan.FromSeconds(86400);
            stage4Best = TimeSpan.FromSeconds(86400);
            stage5Best = TimeSpan.FromSeconds(86400);
            stage6Best = TimeSpan.FromSeconds(86400);
            stage7Best = TimeSpan.FromSeconds(86400);
            trialBest = TimeSpan.FromSeconds(86400);
        }
       
        /// <summary>
        /// Handles the Start press. PromptMe has its own catch around device setup, so this outer
        /// catch mainly covers a failure when PromptMe adds the GamerServicesComponent at its end.
        /// </summary>
        private void StartMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
           
            try
            {

                PromptMe(e.PlayerIndex);
            }
            catch
            {
                // Errors are ignored; the defaults set in the
                // constructor stay in effect.
            }

        }

        /// <summary>
        /// Left empty so that a cancel press on this title screen does nothing instead of running
        /// the base menu's cancel handling.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {

        }
        #region Saves
        /// <summary>
        /// Builds the save device, registers its handlers and prompts for a device; the file
        /// loading runs later, inside the DeviceSelected handler, once a device has been picked.
        /// The playerIndex parameter is captured by that handler and used when the main menu is
        /// added.
        /// </summary>
        private void PromptMe(PlayerIndex playerIndex)
        {
            try
            {
                // Limits EasyStorage to these six languages for the text of its own prompts and
                // messages.
                Language[] languages = new Language[6] { Language.English, Language.French, Language.German, Language.Italian, Language.Japanese, Language.Spanish };
                EasyStorageSettings.SetSupportedLanguages(languages);
                var sharedSaveDevice = new SharedSaveDevice();

                // Add the device to the component list to start the
                // device selection process and have them updated
                ScreenManager.Game.Components.Add(sharedSaveDevice);
                // Set the current save device
                saveDevice = sharedSaveDevice;
                // If the user closed the dialog, there's no need
                // to prompt again
                sharedSaveDevice.DeviceSelectorCanceled +=
                    (s, e) => e.Response = SaveDeviceEventResponse.Force;
                sharedSaveDevice.DeviceDisconnected +=
                    (s, e) => e.Response = SaveDeviceEventResponse.Force;
                // Prompt for a device
                sharedSaveDevice.PromptForDevice();

                // Subscribe to the event that will be fired after
                // the user has selected a device
                sharedSaveDevice.DeviceSelected += delegate(object s, EventArgs e)
                {
                    // The sender is the device that was chosen; storing it in Global.SaveDevice
                    // lets the three loads below, and any other code reading that field, reach it.
                    Global.SaveDevice = (SaveDevice)s;
                    try
                    {
                        // Check to see if the save exists
                        if (Global.SaveDevice.FileExists(Global.containerName,
                            Global.fileName_game))
                        {
                            // Load the data, passing a method to call
                            // for the loading implementation
                            Global.SaveDevice.Load(
                                Global.containerName,
                                Global.fileName_game,
                                stream =>
                                {
                                    // Game file layout: twelve lines of True or False, the six A
                                    // locks for stages 2 to 7 and then the six other locks.
                                    // ReadLine returns null past the end, and Boolean.Parse throws
                                    // on that or on a malformed line, while flags parsed before
                                    // that point keep their new values.
                                    using (var reader = new StreamReader(stream))
                                    {
                                        PressStartScreen.stage2ALocked = Boolean.Parse(reader.ReadLine());
                                        PressStartScreen.stage3ALocked = Boolean.Parse(reader.ReadLine());
                                        PressStartScreen.stage4ALocked = Boolean.Parse(reader.ReadLine());
                                        PressStartScreen.stage5ALocked = Boolean.Parse(reader.ReadLine());
                                        PressStartScreen.stage6ALocked = Boolean.Parse(reader.ReadLine());
                                        PressStartScreen.stage7ALocked = Boolean.Parse(reader.ReadLine());

                                        PressStartScreen.stage2Locked = Boolean.Parse(reader.ReadLine());
                                        PressStartScreen.stage3Locked = Boolean.Parse(reader.ReadLine());
                                        PressStartScreen.stage4Locked = Boolean.Parse(reader.ReadLine());
                                        PressStartScreen.stage5Locked = Boolean.Parse(reader.ReadLine());
                                        PressStartScreen.stage6Locked = Boolean.Parse(reader.ReadLine());
                                        PressStartScreen.stage7Locked = Boolean.Parse(reader.ReadLine());

                                    }
                                });
                        }

                        // Check to see if the save exists
                        if (Global.SaveDevice.FileExists(Global.containerName,
                            Global.fileName_scores))
                        {
                            // Load the data, passing a method to call
                            // for the loading implementation
                            Global.SaveDevice.Load(
                                Global.containerName,
                                Global.fileName_scores,
                                stream =>
                                {
                                    using (var reader = new StreamReader(stream))
                                    {

                                        PressStartScreen.stage1ABest = TimeSpan.Parse(reader.ReadLine());
                                        PressStartScreen.stage2ABest = TimeSpan.Parse(reader.ReadLine());
                                        PressStartScreen.stage3ABest = TimeSpan.Parse(reader.ReadLine());
                                        PressStartScreen.stage4ABest = TimeSpan.Parse(reader.ReadLine());
                                        PressStartScreen.stage5ABest = TimeSpan.Parse(reader.ReadLine());
                                        PressStartScreen.stage6ABest = TimeSpan.Parse(reader.ReadLine());
                                        PressStartScreen.stage7ABest = TimeSpan.Parse(reader.ReadLine());
                                        PressStartScreen.stage1Best = TimeSpan.Parse(reader.ReadLine());
                                        PressStartScreen.stage2Best = TimeSpan.Parse(reader.ReadLine());
                                        PressStartScreen.stage3Best = TimeSpan.Parse(reader.ReadLine());
                                        PressStartScreen.stage4Best = TimeSpan.Parse(reader.ReadLine());
                                        PressStartScreen.stage5Best = TimeSpan.Parse(reader.ReadLine());
                                        PressStartScreen.stage6Best = TimeSpan.Parse(reader.ReadLine());
                                        PressStartScreen.stage7Best = TimeSpan.Parse(reader.ReadLine());
                                        PressStartScreen.trialABest = TimeSpan.Parse(reader.ReadLine());
                                        PressStartScreen.trialBest = TimeSpan.Parse(reader.ReadLine());
                                    }
                                });
                        }

                        // Check to see if the save exists
                        if (Global.SaveDevice.FileExists(Global.containerName,
                            Global.fileName_options))
                        {
                            // Load the data, passing a method to call
                            // for the loading implementation
                            Global.SaveDevice.Load(
                                Global.containerName,
                                Global.fileName_options,
                                stream =>
                                {
                                    // Two lines: music first, then static. A missing line makes
                                    // Parse throw, and the catch below opens the menu instead.
                                    using (var reader = new StreamReader(stream))
                                    {
                                        OptionsMenuScreen.bgMusic = Boolean.Parse(reader.ReadLine());
                                        OptionsMenuScreen.staticOn = Boolean.Parse(reader.ReadLine());
                                    }
                                });
                        }
                        // First load: go on to the main menu
                        if (firstload == true)
                        {

                            // The new menu is added first, and only then does this screen start
                            // its 0.5 second transition off.
                            this.ScreenManager.AddScreen(new MainMenuScreen(), playerIndex );

                            ExitScreen();


                        }
                        // During play: bring back the pause menu
                        if (isPlaying == true)
                        {
                            // Uses ControllingPlayer rather than the captured playerIndex and
                            // passes the static Level.levelIndex. If firstload and isPlaying are
                            // both true, the main menu and the pause menu are both added.
                            this.ScreenManager.AddScreen(
                                new PauseMenuScreen(Level.levelIndex), ControllingPlayer);
                        }
                    }
                    catch
                    {
                        // A save file that cannot be read keeps the defaults for what it did not
                        // set, and the first load still goes on to the main menu.
                        if (firstload == true)
                        {
                            // Only the main-menu path is repeated here; when isPlaying is set and
                            // a read fails, no pause menu is added.
                            this.ScreenManager.AddScreen(new MainMenuScreen(), playerIndex);
                            ExitScreen();
                        }
                    }
                };
            }
            // If there's an error, of any sort,
            // the defaults stay in effect.
            catch
            {

            }

            // Runs after the try and catch, so this component is added even when device setup
            // failed, and a new one is added each time Start is selected, as is a new
            // SharedSaveDevice.
            ScreenManager.Game.Components.Add(new GamerServicesComponent(ScreenManager.Game));
        }
        #endregion
    }

}
