/*
 * Builds the stage-select menu on top of MenuScreen. The constructor creates seven entries and
 * wires each to a handler, LoadContent pulls every texture, the beep sound and the font from the
 * game's content manager, and Draw repaints the whole screen each frame from the inherited
 * selectedEntry. Each handler starts play through LoadingScreen.Load with a GameplayScreen and
 * GetReadyScreen. The first entry also queues tutorial and intro screens, and the others do
 * nothing while their PressStartScreen lock flag is set. Draw reads per-stage best times and lock
 * flags from static PressStartScreen fields to pick a star graphic and a lock overlay, then layers
 * optional TV static and a TV frame over everything. LoadContent must run before Draw, since Draw
 * uses every texture field without null checks.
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
	/// <summary>
	/// The level select screen lets the player pick a stage to play,
	/// showing its preview, personal best time and star rating.
	/// </summary>
	class LevelSelectScreen : MenuScreen
	{
        /// <summary>
        /// TV frame drawn last in Draw, at its native size from the top-left corner, so it sits
        /// above every other sprite including the static.
        /// </summary>
        Texture2D tV;
        Texture2D tvStatic;
        Texture2D bgWall;
        /// <summary>
        /// Offsets for the static texture, rerolled in every Draw call to a value from 0 to 99 and
        /// applied as negative coordinates, so the static sprite jumps up and left by a different
        /// amount each frame.
        /// </summary>
        public int tvStaticMoveX;
        public int tvStaticMoveY;
        /// <summary>
        /// Single generator kept for the screen's lifetime, so successive draws continue one random
        /// sequence instead of reseeding each frame.
        /// </summary>
        Random tvStaticMove = new Random();
        /// <summary>
        /// Drawn centered on the viewport with the transition tint, unlike tvStatic which draws at
        /// full white.
        /// </summary>
        Texture2D staticOverlay;
        Texture2D arrow;
        Texture2D stageList;
        Texture2D infoBox;
        Texture2D buttons;
        Texture2D locked;
        /// <summary>
        /// Preview pictures, one per stage, each drawn over the info box at (530, 175) when its
        /// entry is selected.
        /// </summary>
        Texture2D stage1;
        Texture2D stage2;
        Texture2D stage3;
        Texture2D stage4;
        Texture2D stage5;
        Texture2D stage6;
        Texture2D stage7;
        /// <summary>
        /// Drawn in every frame at (956, 175) beside the info box; no entry in this screen selects
        /// it.
        /// </summary>
        Texture2D hardcore;
        /// <summary>
        /// Star graphics share one slot at (637, 364); noStar is drawn first in each branch, and a
        /// rated star image, scaled to noStar's size, is drawn over it when a best time qualifies.
        /// </summary>
        Texture2D noStar;
        Texture2D oneStar;
        Texture2D twoStar;
        Texture2D threeStar;
        SpriteFont font;

        /// <summary>
        /// selectedEntry is the menu index to highlight on entry, so a caller can return here with
        /// the previously chosen stage still under the arrow.
        /// </summary>
        public LevelSelectScreen(int selectedEntry) : base("")
		{
            // Set transition times
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
			TransitionOffTime = TimeSpan.FromSeconds(0.5);

			// Create our menu entries.
            MenuEntry stage0MenuEntry = new MenuEntry("Stage 1");
            // Entries are created in the order Stage 1, then Stage 7 down to Stage 2; the variable
            // numbers are one less than the stage shown, and Stage 1's entry uses stage0. The Add
            // order below, not this creation order, sets each entry's index.
            MenuEntry stage6MenuEntry = new MenuEntry("Stage 7");
			MenuEntry stage5MenuEntry = new MenuEntry("Stage 6");
            MenuEntry stage4MenuEntry = new MenuEntry("Stage 5");
            MenuEntry stage3MenuEntry = new MenuEntry("Stage 4");
            MenuEntry stage2MenuEntry = new MenuEntry("Stage 3");
            MenuEntry stage1MenuEntry = new MenuEntry("Stage 2");

			// Hook up menu event handlers.
            stage0MenuEntry.Selected += stage0MenuEntrySelected;
            stage6MenuEntry.Selected += stage6MenuEntrySelected;
			stage5MenuEntry.Selected += stage5MenuEntrySelected;
            stage4MenuEntry.Selected += stage4MenuEntrySelected;
            stage3MenuEntry.Selected += stage3MenuEntrySelected;
            stage2MenuEntry.Selected += stage2MenuEntrySelected;
            stage1MenuEntry.Selected += stage1MenuEntrySelected;

			// Add entries to the menu.
            MenuEntries.Add(stage0MenuEntry);
            MenuEntries.Add(stage6MenuEntry);
			MenuEntries.Add(stage5MenuEntry);
            MenuEntries.Add(stage4MenuEntry);
            MenuEntries.Add(stage3MenuEntry);
            MenuEntries.Add(stage2MenuEntry);
			MenuEntries.Add(stage1MenuEntry);

            //Ensures the select entry on main menu is persistent
            this.selectedEntry = selectedEntry;

            // These static flags are shared with other screens; constructing this screen turns the
            // menu beep on and clears PressStartScreen's firstload and isPlaying flags, whatever
            // they held before.
            MenuScreen.beepOn = true;
            PressStartScreen.firstload = false;
            PressStartScreen.isPlaying = false;
		}

		/// <summary>
		/// Loads every asset Draw uses through the game-wide ContentManager, which caches assets by
		/// name, so repeated visits to this screen get the same loaded textures back.
		/// </summary>
		public override void LoadContent()
		{
			ContentManager content = ScreenManager.Game.Content;
            tV = content.Load<Texture2D>("Backgrounds/TV");
            tvStatic = content.Load<Texture2D>("TVStatic");
            staticOverlay = content.Load<Texture2D>("StaticOverlay");
            bgWall = content.Load<Texture2D>("LevelSelect/BGWall");
            buttons = content.Load<Texture2D>("LevelSelect/Buttons");
            arrow = content.Load<Texture2D>("LevelSelect/Arrow");
            stageList = content.Load<Texture2D>("LevelSelect/StageList");
            infoBox = content.Load<Texture2D>("LevelSelect/InfoBox");
            locked = content.Load<Texture2D>("LevelSelect/Locked");
            stage1 = content.Load<Texture2D>("LevelSelect/Stage1");
            stage2 = content.Load<Texture2D>("LevelSelect/Stage2");
            stage3 = content.Load<Texture2D>("LevelSelect/Stage3");
            stage4 = content.Load<Texture2D>("LevelSelect/Stage4");
            stage5 = content.Load<Texture2D>("LevelSelect/Stage5");
            stage6 = content.Load<Texture2D>("LevelSelect/Stage6");
            stage7 = content.Load<Texture2D>("LevelSelect/Stage7");
            hardcore = content.Load<Texture2D>("LevelSelect/Hardcore");
            noStar = content.Load<Texture2D>("LevelSelect/NoStar");
            oneStar = content.Load<Texture2D>("LevelSelect/OneStar");
            twoStar = content.Load<Texture2D>("LevelSelect/TwoStar");
            threeStar = content.Load<Texture2D>("LevelSelect/ThreeStar");

            // menuBeep is not declared in this class; this assigns the inherited MenuScreen field.
            menuBeep = content.Load<SoundEffect>("Sounds/MenuBeep");
            font = content.Load<SpriteFont>("Fonts/stage");
            
		}

		// Handles the Tutorial menu entry being selected.
        void stage0MenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Stage 1 has no lock check, so it is always playable; it passes -1 to both
            // GameplayScreen and GetReadyScreen and additionally hands LoadingScreen a
            // TutorialScreen and an IntroScreen, which no other stage receives.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                               new GameplayScreen(-1),
                               new GetReadyScreen(-1),
                               new TutorialScreen(), new IntroScreen());
        }

		// Handles the Stage menu entry being selected.

        void stage6MenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // While stage7Locked is true, selecting Stage 7 does nothing, so this handler gives no
            // sound or message; the player only sees the lock overlay Draw places on the preview.
            if (!PressStartScreen.stage7Locked)
            {
                // Each stage handler passes the same number to GameplayScreen and GetReadyScreen;
                // the values rise by 10 per stage, from 9 for Stage 2 up to 59 for Stage 7.
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                                   new GameplayScreen(59),
                                   new GetReadyScreen(59));
            }
            else
            {
                //Do nothing
            }
        }

		void stage5MenuEntrySelected(object sender, PlayerIndexEventArgs e)
		{
            // Stage 6 handler, gated on stage6Locked.
            if (!PressStartScreen.stage6Locked)
            {
                // The screens are constructed only inside the unlocked branch, so a locked
                // selection creates nothing.
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                                   new GameplayScreen(49),
                                   new GetReadyScreen(49));
            }
            else
            {
                //Do nothing
            }
		}

        void stage4MenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Handler names trail the stage by one (the stage4 handler loads Stage 5), so match
            // handlers by their lock flag and number, not by name.
            if (!PressStartScreen.stage5Locked)
            {
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                                   new GameplayScreen(39),
                                   new GetReadyScreen(39));
            }
            else
            {
                //Do nothing
            }
        }

        void stage3MenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Stage 4, gated on stage4Locked, passing 29.
            if (!PressStartScreen.stage4Locked)
            {
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                                   new GameplayScreen(29),
                                   new GetReadyScreen(29));
            }
            else
            {
                //Do nothing
            }
        }

        void stage2MenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Stage 3, gated on stage3Locked, passing 19.
            if (!PressStartScreen.stage3Locked)
            {
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                                   new GameplayScreen(19),
                                   new GetReadyScreen(19));
            }
            else
            {
                //Do nothing
            }
        }

		void stage1MenuEntrySelected(object sender, PlayerIndexEventArgs e)
		{
            // Stage 2, gated on stage2Locked, passing 9, the lowest value of the lockable stages.
            if (!PressStartScreen.stage2Locked)
            {
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                                   new GameplayScreen(9),
                                   new GetReadyScreen(9));
            }
            else
            {
                //Do nothing
            }
		}
        //handles the cancel button 
        protected override void OnCancel(PlayerIndex playerIndex)
		{
			// Only defers to MenuScreen's cancel handling; nothing in this screen is saved or
			// reset on backing out.
			base.OnCancel(playerIndex);
		}

        /// <summary>
        /// Rebuilds the whole screen every frame inside one SpriteBatch Begin/End pair; Begin's
        /// default deferred mode draws in call order, so later calls land on top of earlier ones:
        /// wall and panels, then the selected stage's arrow, preview, title, best time, lock and
        /// stars, then static, then the TV frame.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Rolled here rather than in Update, so the static jitter follows the draw rate;
            // Next(0, 100) excludes 100, giving offsets 0 to 99.
            tvStaticMoveX = tvStaticMove.Next(0, 100);
            tvStaticMoveY = tvStaticMove.Next(0, 100);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle viewportRectangle = new Rectangle(0, 0, viewport.Width, viewport.Height);
            // Center of the viewport, used only to place the static overlay.
            Vector2 viewportCenter = new Vector2(viewportRectangle.Center.X, viewportRectangle.Center.Y);
            spriteBatch.Begin();

            // Every tinted sprite puts TransitionAlpha in all three color channels, so the texture
            // is scaled toward black as the screen transitions on or off over the 0.5-second times
            // set in the constructor, and drawn at full color when fully shown.
            spriteBatch.Draw(bgWall, viewportRectangle, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            // Panel positions are fixed pixel coordinates, not derived from the viewport, so only
            // the wall and the static overlay adapt to the screen size.
            spriteBatch.Draw(stageList, new Rectangle(360, 175, stageList.Width, stageList.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            // The info box and every preview share the top-left (530, 175), so the preview drawn
            // later covers the box.
            spriteBatch.Draw(infoBox, new Rectangle(530, 175, infoBox.Width, infoBox.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            spriteBatch.Draw(buttons, new Rectangle(358, 530, buttons.Width, buttons.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            spriteBatch.Draw(hardcore, new Rectangle(956, 175, hardcore.Width, hardcore.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));

            // Declared once for all cases and filled only in the branch matching selectedEntry.
            string PBText;
            // Index 0 is Stage 1, the bottom item of the list: its arrow sits at y 472, below
            // Stage 2's 422, while Stage 7 at index 1 is at the top at 184.
            if (selectedEntry == 0)
            {
                spriteBatch.Draw(arrow, new Rectangle(290, 472, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                // Stage 1 gets no lock overlay in this branch, just as its handler has no lock
                // check.
                spriteBatch.Draw(stage1, new Rectangle(530, 175, stage1.Width, stage1.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                
                spriteBatch.DrawString(font, "STAGE 1", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(noStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));

                // Builds mm:ss.fff from the TimeSpan's components; for example a best of 95.25
                // seconds gives Minutes 1, Seconds 35, Milliseconds 250 and prints 01:35.250. The
                // string is built even when the else branch ignores it.
                PBText = "PERSONAL BEST: " + PressStartScreen.stage1Best.Minutes.ToString("00") + ":" + PressStartScreen.stage1Best.Seconds.ToString("00") + "." + PressStartScreen.stage1Best.Milliseconds.ToString("000");
                // A best of one day or more is treated as no recorded time, and the --:--
                // placeholder is drawn instead at x 613 rather than 587.
                if (PressStartScreen.stage1Best < TimeSpan.FromDays(1))
                {
                    spriteBatch.DrawString(font, PBText, new Vector2(587, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else
                {
                    spriteBatch.DrawString(font, "PERSONAL BEST: --:--", new Vector2(613, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }

                // Ratings go by bands: above 95 s is one star, above 80 up to 95 is two, 80 or
                // less is three. For instance 90 s fails the first test and passes the second,
                // giving two stars. With no record (one day or more) every test fails, so only
                // noStar shows; the one-day guard is needed only in the first test, since such a
                // time cannot pass the others.
                if (PressStartScreen.stage1Best > TimeSpan.FromSeconds(95) && PressStartScreen.stage1Best < TimeSpan.FromDays(1))
                {
                    // Sized from noStar, not oneStar, so each star image is stretched to the
                    // empty-star frame's size.
                    spriteBatch.Draw(oneStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else if (PressStartScreen.stage1Best <= TimeSpan.FromSeconds(95) && PressStartScreen.stage1Best > TimeSpan.FromSeconds(80))
                {
                    spriteBatch.Draw(twoStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else if (PressStartScreen.stage1Best <= TimeSpan.FromSeconds(80))
                {
                    spriteBatch.Draw(threeStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
            }
            // Index 1 is Stage 7, top of the list; from here each branch repeats Stage 1's layout
            // with its own preview, best time and thresholds, plus a lock overlay.
            if (selectedEntry == 1)
            {
                spriteBatch.Draw(arrow, new Rectangle(290, 184, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(stage7, new Rectangle(530, 175, stage7.Width, stage7.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                
                spriteBatch.DrawString(font, "STAGE 7", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(noStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));

                PBText = "PERSONAL BEST: " + PressStartScreen.stage7Best.Minutes.ToString("00") + ":" + PressStartScreen.stage7Best.Seconds.ToString("00") + "." + PressStartScreen.stage7Best.Milliseconds.ToString("000");
                if (PressStartScreen.stage7Best < TimeSpan.FromDays(1))
                {
                    spriteBatch.DrawString(font, PBText, new Vector2(587, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else
                {
                    spriteBatch.DrawString(font, "PERSONAL BEST: --:--", new Vector2(613, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                // The lock overlay covers the preview rectangle after the best-time text is drawn,
                // and the stars are drawn after it, so they stay on top whether or not the stage
                // is locked.
                if (PressStartScreen.stage7Locked)
                {
                    spriteBatch.Draw(locked, new Rectangle(530, 175, locked.Width, locked.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }

                // Stage 7 bands: over 240 s one star, over 195 up to 240 two, 195 or less three.
                if (PressStartScreen.stage7Best > TimeSpan.FromSeconds(240) && PressStartScreen.stage7Best < TimeSpan.FromDays(1))
                {
                    spriteBatch.Draw(oneStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else if (PressStartScreen.stage7Best <= TimeSpan.FromSeconds(240) && PressStartScreen.stage7Best > TimeSpan.FromSeconds(195))
                {
                    spriteBatch.Draw(twoStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else if (PressStartScreen.stage7Best <= TimeSpan.FromSeconds(195))
                {
                    spriteBatch.Draw(threeStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
            }
            // Index 2 is Stage 6, arrow at y 234.
            if (selectedEntry == 2)
            {
                spriteBatch.Draw(arrow, new Rectangle(290, 234, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(stage6, new Rectangle(530, 175, stage6.Width, stage6.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                
                spriteBatch.DrawString(font, "STAGE 6", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(noStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));

                PBText = "PERSONAL BEST: " + PressStartScreen.stage6Best.Minutes.ToString("00") + ":" + PressStartScreen.stage6Best.Seconds.ToString("00") + "." + PressStartScreen.stage6Best.Milliseconds.ToString("000");
                if (PressStartScreen.stage6Best < TimeSpan.FromDays(1))
                {
                    spriteBatch.DrawString(font, PBText, new Vector2(587, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else
                {
                    spriteBatch.DrawString(font, "PERSONAL BEST: --:--", new Vector2(613, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                if (PressStartScreen.stage6Locked)
                {
                    spriteBatch.Draw(locked, new Rectangle(530, 175, locked.Width, locked.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }

                // Stage 6 bands: over 205 s one star, over 180 up to 205 two, 180 or less three.
                if (PressStartScreen.stage6Best > TimeSpan.FromSeconds(205) && PressStartScreen.stage6Best < TimeSpan.FromDays(1))
                {
                    spriteBatch.Draw(oneStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else if (PressStartScreen.stage6Best <= TimeSpan.FromSeconds(205) && PressStartScreen.stage6Best > TimeSpan.FromSeconds(180))
                {
                    spriteBatch.Draw(twoStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else if (PressStartScreen.stage6Best <= TimeSpan.FromSeconds(180))
                {
                    spriteBatch.Draw(threeStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
            }
            // Index 3 is Stage 5, arrow at y 282.
            if (selectedEntry == 3)
            {
                spriteBatch.Draw(arrow, new Rectangle(290, 282, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(stage5, new Rectangle(530, 175, stage5.Width, stage5.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                
                spriteBatch.DrawString(font, "STAGE 5", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(noStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));

                PBText = "PERSONAL BEST: " + PressStartScreen.stage5Best.Minutes.ToString("00") + ":" + PressStartScreen.stage5Best.Seconds.ToString("00") + "." + PressStartScreen.stage5Best.Milliseconds.ToString("000");
                if (PressStartScreen.stage5Best < TimeSpan.FromDays(1))
                {
                    spriteBatch.DrawString(font, PBText, new Vector2(587, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else
                {
                    spriteBatch.DrawString(font, "PERSONAL BEST: --:--", new Vector2(613, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                if (PressStartScreen.stage5Locked)
                {
                    spriteBatch.Draw(locked, new Rectangle(530, 175, locked.Width, locked.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }

                // Stage 5 bands: over 235 s one star, over 215 up to 235 two, 215 or less three.
                if (PressStartScreen.stage5Best > TimeSpan.FromSeconds(235) && PressStartScreen.stage5Best < TimeSpan.FromDays(1))
                {
                    spriteBatch.Draw(oneStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else if (PressStartScreen.stage5Best <= TimeSpan.FromSeconds(235) && PressStartScreen.stage5Best > TimeSpan.FromSeconds(215))
                {
                    spriteBatch.Draw(twoStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else if (PressStartScreen.stage5Best <= TimeSpan.FromSeconds(215))
                {
                    spriteBatch.Draw(threeStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
            }
            // Index 4 is Stage 4, arrow at y 328.
            if (selectedEntry == 4)
            {
                spriteBatch.Draw(arrow, new Rectangle(290, 328, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(stage4, new Rectangle(530, 175, stage4.Width, stage4.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                
                spriteBatch.DrawString(font, "STAGE 4", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(noStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));

                PBText = "PERSONAL BEST: " + PressStartScreen.stage4Best.Minutes.ToString("00") + ":" + PressStartScreen.stage4Best.Seconds.ToString("00") + "." + PressStartScreen.stage4Best.Milliseconds.ToString("000");
                if (PressStartScreen.stage4Best < TimeSpan.FromDays(1))
                {
                    spriteBatch.DrawString(font, PBText, new Vector2(587, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else
                {
                    spriteBatch.DrawString(font, "PERSONAL BEST: --:--", new Vector2(613, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                if (PressStartScreen.stage4Locked)
                {
                    spriteBatch.Draw(locked, new Rectangle(530, 175, locked.Width, locked.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }

                // Stage 4 bands: over 165 s one star, over 140 up to 165 two, 140 or less three.
                if (PressStartScreen.stage4Best > TimeSpan.FromSeconds(165) && PressStartScreen.stage4Best < TimeSpan.FromDays(1))
                {
                    spriteBatch.Draw(oneStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else if (PressStartScreen.stage4Best <= TimeSpan.FromSeconds(165) && PressStartScreen.stage4Best > TimeSpan.FromSeconds(140))
                {
                    spriteBatch.Draw(twoStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else if (PressStartScreen.stage4Best <= TimeSpan.FromSeconds(140))
                {
                    spriteBatch.Draw(threeStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
            }
            // Index 5 is Stage 3, arrow at y 375.
            if (selectedEntry == 5)
            {
                spriteBatch.Draw(arrow, new Rectangle(290, 375, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(stage3, new Rectangle(530, 175, stage3.Width, stage3.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                
                spriteBatch.DrawString(font, "STAGE 3", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(noStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));

                PBText = "PERSONAL BEST: " + PressStartScreen.stage3Best.Minutes.ToString("00") + ":" + PressStartScreen.stage3Best.Seconds.ToString("00") + "." + PressStartScreen.stage3Best.Milliseconds.ToString("000");
                if (PressStartScreen.stage3Best < TimeSpan.FromDays(1))
                {
                    spriteBatch.DrawString(font, PBText, new Vector2(587, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else
                {
                    spriteBatch.DrawString(font, "PERSONAL BEST: --:--", new Vector2(613, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                if (PressStartScreen.stage3Locked)
                {
                    spriteBatch.Draw(locked, new Rectangle(530, 175, locked.Width, locked.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }

                // Stage 3 bands: over 139 s one star, over 117 up to 139 two, 117 or less three.
                if (PressStartScreen.stage3Best > TimeSpan.FromSeconds(139) && PressStartScreen.stage3Best < TimeSpan.FromDays(1))
                {
                    spriteBatch.Draw(oneStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else if (PressStartScreen.stage3Best <= TimeSpan.FromSeconds(139) && PressStartScreen.stage3Best > TimeSpan.FromSeconds(117))
                {
                    spriteBatch.Draw(twoStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else if (PressStartScreen.stage3Best <= TimeSpan.FromSeconds(117))
                {
                    spriteBatch.Draw(threeStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
            }
            // Index 6 is Stage 2, the last index; its arrow at y 422 sits just above Stage 1's
            // slot.
            if (selectedEntry == 6)
            {
                spriteBatch.Draw(arrow, new Rectangle(290, 422, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(stage2, new Rectangle(530, 175, stage2.Width, stage2.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                
                spriteBatch.DrawString(font, "STAGE 2", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(noStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));

                PBText = "PERSONAL BEST: " + PressStartScreen.stage2Best.Minutes.ToString("00") + ":" + PressStartScreen.stage2Best.Seconds.ToString("00") + "." + PressStartScreen.stage2Best.Milliseconds.ToString("000");
                if (PressStartScreen.stage2Best < TimeSpan.FromDays(1))
                {
                    spriteBatch.DrawString(font, PBText, new Vector2(587, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else
                {
                    spriteBatch.DrawString(font, "PERSONAL BEST: --:--", new Vector2(613, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                if (PressStartScreen.stage2Locked)
                {
                    spriteBatch.Draw(locked, new Rectangle(530, 175, locked.Width, locked.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }

                // Stage 2 bands: over 112 s one star, over 95 up to 112 two, 95 or less three;
                // exactly 95 s fails the second test's lower bound and lands in three stars.
                if (PressStartScreen.stage2Best > TimeSpan.FromSeconds(112) && PressStartScreen.stage2Best < TimeSpan.FromDays(1))
                {
                    spriteBatch.Draw(oneStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else if (PressStartScreen.stage2Best <= TimeSpan.FromSeconds(112) && PressStartScreen.stage2Best > TimeSpan.FromSeconds(95))
                {
                    spriteBatch.Draw(twoStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else if (PressStartScreen.stage2Best <= TimeSpan.FromSeconds(95))
                {
                    spriteBatch.Draw(threeStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
            }

            // The static layers are drawn only while the options menu's staticOn flag is set, and
            // come after all selection content so they sit over it.
            if (OptionsMenuScreen.staticOn)
                {
                // Drawn at full white, so the static does not fade with the transition; an offset
                // of up to 99 moves the texture's left and top edges off-screen and pulls its
                // right and bottom edges inward by the same amount.
                spriteBatch.Draw(tvStatic, new Rectangle(-tvStaticMoveX, -tvStaticMoveY, tvStatic.Width, tvStatic.Height), Color.White);
                // Origin at half the texture's size, so the overlay's center lands on the viewport
                // center at scale 1 whatever the resolution.
                spriteBatch.Draw(staticOverlay, viewportCenter, null, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha), 0f, new Vector2(staticOverlay.Width / 2, staticOverlay.Height / 2), 1f, SpriteEffects.None, 0f);
                }
            // Drawn last and untinted, so the frame stays at full brightness during transitions
            // and covers everything beneath it.
            spriteBatch.Draw(tV, new Rectangle(0, 0, tV.Width, tV.Height), Color.White);
            // End flushes the batch; everything queued above is drawn now, in call order.
            spriteBatch.End();
        }
	}
}
