/*
 * Shows the normal-mode stage list as a menu of seven entries and starts the chosen stage through
 * the loading screen. The constructor builds the entries in display order (Stage 1 first, then
 * Stage 7 down to Stage 2). It wires each entry to a handler that checks a static lock flag on
 * PressStartScreen before loading a NormalGameScreen and GetReadyScreen pair. LoadContent must run
 * before Draw, because Draw reads the width and height of every loaded texture. Each Draw reads
 * the base class's selectedEntry to pick the arrow position, stage picture, best time and star
 * rank, using best times and lock flags from PressStartScreen statics. It then layers optional TV
 * static and the TV frame on top.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using System;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    /// <summary>
    /// The entry index does not match the stage number: index 0 is Stage 1 and indexes 1 to 6 are
    /// Stages 7 down to 2. Both Draw and the selection handlers depend on that mapping.
    /// </summary>
    class NormalLevelSelectScreen : MenuScreen
    {
        /// <summary>
        /// Frame image drawn last in Draw, on top of everything else, at its own pixel size from
        /// the top-left corner.
        /// </summary>
        Texture2D tV;
        Texture2D tvStatic;
        Texture2D bgWall;
        /// <summary>
        /// Source of the per-frame jitter for the static texture; a new offset pair is drawn from
        /// it on every Draw call.
        /// </summary>
        Random tvStaticMove = new Random();
        /// <summary>
        /// Horizontal static offset from 0 to 99, rewritten at the start of every Draw; the static
        /// texture is drawn shifted left by this amount.
        /// </summary>
        public int tvStaticMoveX;
        /// <summary>
        /// Vertical static offset from 0 to 99, rewritten at the start of every Draw; the static
        /// texture is drawn shifted up by this amount.
        /// </summary>
        public int tvStaticMoveY;
        /// <summary>
        /// Drawn centered on the viewport over the moving static, and tinted by the transition
        /// value, unlike the static itself.
        /// </summary>
        Texture2D staticOverlay;
        Texture2D arrow;
        Texture2D stageList, infoBox, buttons, locked;
        /// <summary>
        /// Stage preview pictures, drawn over the info box for the selected entry; stage1 is shown
        /// for entry 0 and stage7 for entry 1, following the reversed list order.
        /// </summary>
        Texture2D stage1, stage2, stage3, stage4, stage5, stage6, stage7;
        Texture2D casual;
        /// <summary>
        /// Every rank image is drawn into a rectangle sized from noStar, so a star image of another
        /// size is stretched to fit noStar's dimensions.
        /// </summary>
        Texture2D noStar, oneStar, twoStar, threeStar;
        SpriteFont font;

        /// <summary>
        /// The argument is copied into the base class's selectedEntry, which Draw uses to choose
        /// the stage panel, so a caller can open the screen on a given stage; for example, passing
        /// 3 shows the Stage 5 panel and arrow.
        /// </summary>
        public NormalLevelSelectScreen(int selectedEntry) : base("")
        {
            // Half-second transition on and off; Draw shows the transition through the
            // TransitionAlpha tint on most sprites.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            // Create our menu entries.
            MenuEntry stage01MenuEntry = new MenuEntry("Stage 1");
            // The entries after Stage 1 are created from Stage 7 downward because the order they
            // are added below sets their index. That index order must match the arrow positions in
            // Draw, which put Stage 7 at the top of the list and Stage 1 at the bottom.
            MenuEntry stage07MenuEntry = new MenuEntry("Stage 7");
            MenuEntry stage06MenuEntry = new MenuEntry("Stage 6");
            MenuEntry stage05MenuEntry = new MenuEntry("Stage 5");
            MenuEntry stage04MenuEntry = new MenuEntry("Stage 4");
            MenuEntry stage03MenuEntry = new MenuEntry("Stage 3");
            MenuEntry stage02MenuEntry = new MenuEntry("Stage 2");

            // Hook up menu event handlers.
            stage01MenuEntry.Selected += stage0MenuEntrySelected;
            // Each handler name is numbered one below the stage it starts: stage6MenuEntrySelected
            // serves Stage 7, and so on down to stage1MenuEntrySelected for Stage 2.
            stage07MenuEntry.Selected += stage6MenuEntrySelected;
            stage06MenuEntry.Selected += stage5MenuEntrySelected;
            stage05MenuEntry.Selected += stage4MenuEntrySelected;
            stage04MenuEntry.Selected += stage3MenuEntrySelected;
            stage03MenuEntry.Selected += stage2MenuEntrySelected;
            stage02MenuEntry.Selected += stage1MenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(stage01MenuEntry);
            // Add order fixes each entry's index: Stage 1 is 0, Stage 7 is 1, Stage 6 is 2, and so
            // on to Stage 2 at 6. The if chain in Draw uses exactly these indexes.
            MenuEntries.Add(stage07MenuEntry);
            MenuEntries.Add(stage06MenuEntry);
            MenuEntries.Add(stage05MenuEntry);
            MenuEntries.Add(stage04MenuEntry);
            MenuEntries.Add(stage03MenuEntry);
            MenuEntries.Add(stage02MenuEntry);
            // Draw has no branch for values outside 0 to 6, so such a value draws no arrow, stage
            // picture, title or best time, only the shared panels.
            this.selectedEntry = selectedEntry;
            // These are static flags shared with other screens, so building this screen changes
            // them for the whole game, not just for this instance.
            MenuScreen.beepOn = true;
            PressStartScreen.firstload = false;
            PressStartScreen.isPlaying = false;
        }

        /// <summary>
        /// Loads every asset Draw uses; it must run before the first Draw, which reads Width and
        /// Height from these textures.
        /// </summary>
        public override void LoadContent()
        {
            // Uses the game-wide ContentManager, which caches assets by name. A second build of
            // this screen gets the cached instances back, and this screen never unloads them
            // itself.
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
            stage1 = content.Load<Texture2D>("LevelSelect/Stage1A");
            stage2 = content.Load<Texture2D>("LevelSelect/Stage2A");
            stage3 = content.Load<Texture2D>("LevelSelect/Stage3A");
            stage4 = content.Load<Texture2D>("LevelSelect/Stage4A");
            stage5 = content.Load<Texture2D>("LevelSelect/Stage5A");
            stage6 = content.Load<Texture2D>("LevelSelect/Stage6A");
            stage7 = content.Load<Texture2D>("LevelSelect/Stage7A");
            casual = content.Load<Texture2D>("LevelSelect/Casual");
            noStar = content.Load<Texture2D>("LevelSelect/NoStar");
            oneStar = content.Load<Texture2D>("LevelSelect/OneStar");
            twoStar = content.Load<Texture2D>("LevelSelect/TwoStar");
            threeStar = content.Load<Texture2D>("LevelSelect/ThreeStar");
            // menuBeep is not declared in this class; it is assigned here along with the rest of
            // the screen's assets.
            menuBeep = content.Load<SoundEffect>("Sounds/MenuBeep");
            font = content.Load<SpriteFont>("Fonts/stage");
        }

        /// <summary>
        /// Stage 1 has no lock check, so it can always be started, and it is the only stage that
        /// also passes a TutorialScreen and an IntroScreen to the loading screen. Its -1 fits the
        /// formula 10 × (stage − 1) − 1 that gives the other stages' values.
        /// </summary>
        void stage0MenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The same value is passed to both NormalGameScreen and GetReadyScreen, so the two
            // screens always receive a matching argument.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                                                   new NormalGameScreen(-1),
                                                   new GetReadyScreen(-1),
                                                   new TutorialScreen(),
                                                   new IntroScreen());
        }

        /// <summary>
        /// Starts Stage 7 (entry 1) only when its lock flag is clear; while it is locked, selecting
        /// the entry does nothing here, and Draw shows the locked overlay. The 59 is 10 × (7 − 1) −
        /// 1.
        /// </summary>
        void stage6MenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Without braces the if guards only the single Load statement spanning the next lines;
            // a second statement added after it would run even when the stage is locked.
            if(!PressStartScreen.stage7ALocked)
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                                                   new NormalGameScreen(59),
                                                   new GetReadyScreen(59));
        }

        /// <summary>
        /// Stage 6 (entry 2), guarded by stage6ALocked; 49 is 10 × 5 − 1.
        /// </summary>
        void stage5MenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (!PressStartScreen.stage6ALocked)
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                                                   new NormalGameScreen(49),
                                                   new GetReadyScreen(49));
        }

        /// <summary>
        /// Stage 5 (entry 3), guarded by stage5ALocked; 39 is 10 × 4 − 1.
        /// </summary>
        void stage4MenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (!PressStartScreen.stage5ALocked)
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                                                   new NormalGameScreen(39),
                                                   new GetReadyScreen(39));
        }

        /// <summary>
        /// Stage 4 (entry 4), guarded by stage4ALocked; 29 is 10 × 3 − 1.
        /// </summary>
        void stage3MenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (!PressStartScreen.stage4ALocked)
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                                                   new NormalGameScreen(29),
                                                   new GetReadyScreen(29));

        }

        /// <summary>
        /// Stage 3 (entry 5), guarded by stage3ALocked; 19 is 10 × 2 − 1.
        /// </summary>
        void stage2MenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (!PressStartScreen.stage3ALocked)
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                                                   new NormalGameScreen(19),
                                                   new GetReadyScreen(19));
                                                
        }

        /// <summary>
        /// Stage 2 (entry 6), guarded by stage2ALocked; 9 is 10 × 1 − 1.
        /// </summary>
        void stage1MenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (!PressStartScreen.stage2ALocked)
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                                                   new NormalGameScreen(9),
                                                   new GetReadyScreen(9));
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            base.OnCancel(playerIndex);
        }

        /// <summary>
        /// Everything is drawn in one SpriteBatch pass in call order, so later draws paint over
        /// earlier ones: wall, panels, the selected stage's picture and text, rank and lock images,
        /// static, then the TV frame. Only the wall is sized to the viewport; every other position
        /// is a fixed pixel coordinate.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // New offsets every frame make the static appear to jump; Next(0, 100) excludes 100,
            // so each offset is 0 to 99. The offsets are picked even when static is turned off.
            tvStaticMoveX = tvStaticMove.Next(0, 100);
            tvStaticMoveY = tvStaticMove.Next(0, 100);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            // fullscreen covers the whole viewport and sizes the wall; position is its center and
            // is used only to center the static overlay.
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            Vector2 position = new Vector2(fullscreen.Center.X, fullscreen.Center.Y);

            spriteBatch.Begin();
            // Faded elements use TransitionAlpha for red, green and blue with full opacity, so the
            // transition changes brightness rather than transparency.
            spriteBatch.Draw(bgWall, fullscreen, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            // The buttons
            spriteBatch.Draw(stageList, new Rectangle(360, 175, stageList.Width, stageList.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            spriteBatch.Draw(infoBox, new Rectangle(530, 175, infoBox.Width, infoBox.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            spriteBatch.Draw(buttons, new Rectangle(358, 530, buttons.Width, buttons.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            spriteBatch.Draw(casual, new Rectangle(956, 175, casual.Width, casual.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            // Exactly one branch runs for indexes 0 to 6. Each draws the arrow beside the list,
            // the stage picture over the info box, the title, the best time and the star rank.
            if (selectedEntry == 0)
            {
                // Arrow y positions run up the list from 472 for Stage 1 to 184 for Stage 7, in
                // steps of 46 to 50 pixels, matching the reversed entry order.
                spriteBatch.Draw(arrow, new Rectangle(290, 472, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(stage1, new Rectangle(530, 175, stage1.Width, stage1.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.DrawString(font, "STAGE 1", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                // noStar is always drawn first as the empty rank. When a time is recorded, a one-,
                // two- or three-star image is drawn over it in the same rectangle; an unrecorded
                // stage keeps showing noStar.
                spriteBatch.Draw(noStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                // Built from the Minutes, Seconds and Milliseconds parts, padded to 2, 2 and 3
                // digits; 95.5 seconds gives PERSONAL BEST: 01:35.500. The string is built even
                // when the placeholder is shown instead.
                string personalBest = "PERSONAL BEST: " + PressStartScreen.stage1ABest.Minutes.ToString("00") + ":" + PressStartScreen.stage1ABest.Seconds.ToString("00") + "." + PressStartScreen.stage1ABest.Milliseconds.ToString("000");
                // A best of one day or more counts as no recorded time. It shows dashes, drawn 26
                // pixels further right than a full time, and fails every star test below, leaving
                // noStar. Stage 1 ranks: above 95 s one star, above 80 s up to 95 s two stars, 80
                // s or less three stars; 90 s gives two.
                if (PressStartScreen.stage1ABest < TimeSpan.FromDays(1))
                {
                    spriteBatch.DrawString(font, personalBest, new Vector2(587, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else
                    spriteBatch.DrawString(font, "PERSONAL BEST: --:--", new Vector2(613, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                // Stage 1 star ranking
                if (PressStartScreen.stage1ABest > TimeSpan.FromSeconds(95) && PressStartScreen.stage1ABest < TimeSpan.FromDays(1))
                    spriteBatch.Draw(oneStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                else if (PressStartScreen.stage1ABest <= TimeSpan.FromSeconds(95) && PressStartScreen.stage1ABest > TimeSpan.FromSeconds(80))
                    spriteBatch.Draw(twoStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                else if (PressStartScreen.stage1ABest <= TimeSpan.FromSeconds(80))
                    spriteBatch.Draw(threeStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));

            }
            // Stage 7
            else if (selectedEntry == 1)
            {
                // Stage 7, entry 1, on the top row of the list at y 184.
                spriteBatch.Draw(arrow, new Rectangle(290, 184, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(stage7, new Rectangle(530, 175, stage7.Width, stage7.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.DrawString(font, "STAGE 7", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(noStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                string personalBest = "PERSONAL BEST: " + PressStartScreen.stage7ABest.Minutes.ToString("00") + ":" + PressStartScreen.stage7ABest.Seconds.ToString("00") + "." + PressStartScreen.stage7ABest.Milliseconds.ToString("000");
                if (PressStartScreen.stage7ABest < TimeSpan.FromDays(1))
                {
                    spriteBatch.DrawString(font, personalBest, new Vector2(587, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else
                    spriteBatch.DrawString(font, "PERSONAL BEST: --:--", new Vector2(613, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                // Stage 7a star ranking
                if (PressStartScreen.stage7ALocked)
                    spriteBatch.Draw(locked, new Rectangle(530, 175, locked.Width, locked.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                // The ranks are drawn after the lock overlay, so where the two overlap the stars
                // appear over it. Stage 7 bounds: above 240 s one star, above 195 s up to 240 s
                // two, 195 s or less three; 200 s gives two stars.
                if (PressStartScreen.stage7ABest > TimeSpan.FromSeconds(240) && PressStartScreen.stage7ABest < TimeSpan.FromDays(1))
                    spriteBatch.Draw(oneStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                else if (PressStartScreen.stage7ABest <= TimeSpan.FromSeconds(240) && PressStartScreen.stage7ABest > TimeSpan.FromSeconds(195))
                    spriteBatch.Draw(twoStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                else if (PressStartScreen.stage7ABest <= TimeSpan.FromSeconds(195))
                    spriteBatch.Draw(threeStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            }
            else if (selectedEntry == 2)
            {
                // Stage 6, entry 2, second row of the list.
                spriteBatch.Draw(arrow, new Rectangle(290, 234, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(stage6, new Rectangle(530, 175, stage6.Width, stage6.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.DrawString(font, "STAGE 6", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(noStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                string personalBest = "PERSONAL BEST: " + PressStartScreen.stage6ABest.Minutes.ToString("00") + ":" + PressStartScreen.stage6ABest.Seconds.ToString("00") + "." + PressStartScreen.stage6ABest.Milliseconds.ToString("000");
                if (PressStartScreen.stage6ABest < TimeSpan.FromDays(1))
                {
                    spriteBatch.DrawString(font, personalBest, new Vector2(587, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else
                    spriteBatch.DrawString(font, "PERSONAL BEST: --:--", new Vector2(613, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                // Stage 6a star ranking
                if (PressStartScreen.stage6ALocked)
                    spriteBatch.Draw(locked, new Rectangle(530, 175, locked.Width, locked.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                // Stage 6 bounds: above 205 s one star, above 180 s up to 205 s two, 180 s or less
                // three; exactly 180 s gives three stars because the middle test needs more than
                // 180.
                if (PressStartScreen.stage6ABest > TimeSpan.FromSeconds(205) && PressStartScreen.stage6ABest < TimeSpan.FromDays(1))
                    spriteBatch.Draw(oneStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                else if (PressStartScreen.stage6ABest <= TimeSpan.FromSeconds(205) && PressStartScreen.stage6ABest > TimeSpan.FromSeconds(180))
                    spriteBatch.Draw(twoStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                else if (PressStartScreen.stage6ABest <= TimeSpan.FromSeconds(180))
                    spriteBatch.Draw(threeStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            }
            else if (selectedEntry == 3)
            {
                // Stage 5, entry 3, third row of the list.
                spriteBatch.Draw(arrow, new Rectangle(290, 282, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(stage5, new Rectangle(530, 175, stage5.Width, stage5.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.DrawString(font, "STAGE 5", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(noStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                string personalBest = "PERSONAL BEST: " + PressStartScreen.stage5ABest.Minutes.ToString("00") + ":" + PressStartScreen.stage5ABest.Seconds.ToString("00") + "." + PressStartScreen.stage5ABest.Milliseconds.ToString("000");
                if (PressStartScreen.stage5ABest < TimeSpan.FromDays(1))
                {
                    spriteBatch.DrawString(font, personalBest, new Vector2(587, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else
                    spriteBatch.DrawString(font, "PERSONAL BEST: --:--", new Vector2(613, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                // Stage 5 star rankings
                if (PressStartScreen.stage5ALocked)
                    spriteBatch.Draw(locked, new Rectangle(530, 175, locked.Width, locked.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                // Stage 5 bounds: above 235 s one star, above 215 s up to 235 s two, 215 s or less
                // three; 236 s gives one star.
                if (PressStartScreen.stage5ABest > TimeSpan.FromSeconds(235) && PressStartScreen.stage5ABest < TimeSpan.FromDays(1))
                    spriteBatch.Draw(oneStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                else if (PressStartScreen.stage5ABest <= TimeSpan.FromSeconds(235) && PressStartScreen.stage5ABest > TimeSpan.FromSeconds(215))
                    spriteBatch.Draw(twoStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                else if (PressStartScreen.stage5ABest <= TimeSpan.FromSeconds(215))
                    spriteBatch.Draw(threeStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            }
            else if (selectedEntry == 4)
            {
                // Stage 4, entry 4, fourth row of the list.
                spriteBatch.Draw(arrow, new Rectangle(290, 328, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(stage4, new Rectangle(530, 175, stage4.Width, stage4.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.DrawString(font, "STAGE 4", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(noStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                string personalBest = "PERSONAL BEST: " + PressStartScreen.stage4ABest.Minutes.ToString("00") + ":" + PressStartScreen.stage4ABest.Seconds.ToString("00") + "." + PressStartScreen.stage4ABest.Milliseconds.ToString("000");
                if (PressStartScreen.stage4ABest < TimeSpan.FromDays(1))
                {
                    spriteBatch.DrawString(font, personalBest, new Vector2(587, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else
                    spriteBatch.DrawString(font, "PERSONAL BEST: --:--", new Vector2(613, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                // Stage 4 star rankings
                if (PressStartScreen.stage4ALocked)
                    spriteBatch.Draw(locked, new Rectangle(530, 175, locked.Width, locked.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                // Stage 4 bounds: above 165 s one star, above 140 s up to 165 s two, 140 s or less
                // three; 150 s gives two stars.
                if (PressStartScreen.stage4ABest > TimeSpan.FromSeconds(165) && PressStartScreen.stage4ABest < TimeSpan.FromDays(1))
                    spriteBatch.Draw(oneStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                else if (PressStartScreen.stage4ABest <= TimeSpan.FromSeconds(165) && PressStartScreen.stage4ABest > TimeSpan.FromSeconds(140))
                    spriteBatch.Draw(twoStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                else if (PressStartScreen.stage4ABest <= TimeSpan.FromSeconds(140))
                    spriteBatch.Draw(threeStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            }
            else if (selectedEntry == 5)
            {
                // Stage 3, entry 5, fifth row of the list.
                spriteBatch.Draw(arrow, new Rectangle(290, 375, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(stage3, new Rectangle(530, 175, stage3.Width, stage3.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.DrawString(font, "STAGE 3", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(noStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                string personalBest = "PERSONAL BEST: " + PressStartScreen.stage3ABest.Minutes.ToString("00") + ":" + PressStartScreen.stage3ABest.Seconds.ToString("00") + "." + PressStartScreen.stage3ABest.Milliseconds.ToString("000");
                if (PressStartScreen.stage3ABest < TimeSpan.FromDays(1))
                {
                    spriteBatch.DrawString(font, personalBest, new Vector2(587, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else
                    spriteBatch.DrawString(font, "PERSONAL BEST: --:--", new Vector2(613, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                // Stage 3 star rankings
                if (PressStartScreen.stage3ALocked)
                    spriteBatch.Draw(locked, new Rectangle(530, 175, locked.Width, locked.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                // Stage 3 bounds: above 139 s one star, above 117 s up to 139 s two, 117 s or less
                // three; exactly 117 s gives three stars.
                if (PressStartScreen.stage3ABest > TimeSpan.FromSeconds(139) && PressStartScreen.stage3ABest < TimeSpan.FromDays(1))
                    spriteBatch.Draw(oneStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                else if (PressStartScreen.stage3ABest <= TimeSpan.FromSeconds(139) && PressStartScreen.stage3ABest > TimeSpan.FromSeconds(117))
                    spriteBatch.Draw(twoStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                else if (PressStartScreen.stage3ABest <= TimeSpan.FromSeconds(117))
                    spriteBatch.Draw(threeStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            }
            else if (selectedEntry == 6)
            {
                // Stage 2, entry 6, sixth row, just above Stage 1.
                spriteBatch.Draw(arrow, new Rectangle(290, 422, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(stage2, new Rectangle(530, 175, stage2.Width, stage2.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.DrawString(font, "STAGE 2", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(noStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                string personalBest = "PERSONAL BEST: " + PressStartScreen.stage2ABest.Minutes.ToString("00") + ":" + PressStartScreen.stage2ABest.Seconds.ToString("00") + "." + PressStartScreen.stage2ABest.Milliseconds.ToString("000");
                if (PressStartScreen.stage2ABest < TimeSpan.FromDays(1))
                {
                    spriteBatch.DrawString(font, personalBest, new Vector2(587, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                else
                    spriteBatch.DrawString(font, "PERSONAL BEST: --:--", new Vector2(613, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                // Stage 2 star rankings
                if (PressStartScreen.stage2ALocked)
                    spriteBatch.Draw(locked, new Rectangle(530, 175, locked.Width, locked.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                // Stage 2 bounds: above 112 s one star, above 95 s up to 112 s two, 95 s or less
                // three; exactly 112 s gives two stars.
                if (PressStartScreen.stage2ABest > TimeSpan.FromSeconds(112) && PressStartScreen.stage2ABest < TimeSpan.FromDays(1))
                    spriteBatch.Draw(oneStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                else if (PressStartScreen.stage2ABest <= TimeSpan.FromSeconds(112) && PressStartScreen.stage2ABest > TimeSpan.FromSeconds(95))
                    spriteBatch.Draw(twoStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                else if (PressStartScreen.stage2ABest <= TimeSpan.FromSeconds(95))
                    spriteBatch.Draw(threeStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            }
            // Static is drawn only while the options flag is set. It comes after the stage panels,
            // so it lies over them, and before the TV frame, so the frame stays on top.
            if (OptionsMenuScreen.staticOn)
            {
                // Drawn at its own size with negated offsets, so each frame it shifts 0 to 99
                // pixels up and left; offsets of 40 and 70 put its top-left at -40,-70. Its white
                // tint leaves it unaffected by the transition.
                spriteBatch.Draw(tvStatic, new Rectangle(-tvStaticMoveX, -tvStaticMoveY, tvStatic.Width, tvStatic.Height), Color.White);
                // An origin at half the texture size puts the overlay's center on the viewport
                // center at scale 1. The halving is integer division, so a width of 1281 gives an
                // origin x of 640.
                spriteBatch.Draw(staticOverlay, position, null, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha), 0f, new Vector2(staticOverlay.Width / 2, staticOverlay.Height / 2), 1f, SpriteEffects.None, 0f);
            }
            // Drawn last and untinted, so the frame is neither faded by the transition nor covered
            // by anything else on this screen.
            spriteBatch.Draw(tV, new Rectangle(0, 0, tV.Width, tV.Height), Color.White);

            // Ends the batch opened above; the sprites queued since Begin are submitted to the
            // device here in the order they were drawn.
            spriteBatch.End();
        }
    }
}
