using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using EasyStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace OCD.Tests
{
    /// <summary>
    /// The real game, made once for the whole run: its GraphicsDevice, Content and services.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        internal OCDGame Game { get; }

        public GameFixture()
        {
            Game = new OCDGame();
            Game.RunOneFrame();
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }

    /// <summary>
    /// Builds levels from text and steps them frame by frame at 60 updates a second.
    /// </summary>
    internal static class Levels
    {
        public static readonly TimeSpan Frame = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);

        public static Level Load(GameFixture fixture, params string[] rows)
        {
            string background = string.Join("\n", rows.Select(r => new string('.', r.Length)));
            return new Level(fixture.Game.Services, ToStream(string.Join("\n", rows)), ToStream(background), 0, 3);
        }

        public static Stream ToStream(string text)
        {
            return new MemoryStream(Encoding.ASCII.GetBytes(text));
        }

        /// <summary>
        /// Updates the level for the given frames with these keys held, until the condition holds.
        /// </summary>
        public static bool Run(Level level, int frames, Func<bool> until, params Keys[] keys)
        {
            KeyboardState keyboard = new KeyboardState(keys);
            for (int i = 0; i < frames; i++)
            {
                level.Update(new GameTime(TimeSpan.FromTicks(Frame.Ticks * i), Frame), keyboard, new GamePadState(), TimeSpan.Zero);
                if (until != null && until())
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Drives the game's ScreenManager for the tests.
    /// </summary>
    internal static class Drive
    {
        public static ScreenManager Manager(GameFixture fixture)
        {
            return fixture.Game.Components.OfType<ScreenManager>().First();
        }

        /// <summary>
        /// Empties the stack, then adds the screens, bottom first, for player one.
        /// </summary>
        public static void Show(GameFixture fixture, params GameScreen[] screens)
        {
            ScreenManager manager = Manager(fixture);
            foreach (GameScreen screen in manager.GetScreens())
                manager.RemoveScreen(screen);
            foreach (GameScreen screen in screens)
                manager.AddScreen(screen, PlayerIndex.One);
        }

        /// <summary>
        /// The demo with the main menu over it, run for a frame so it has set its entries.
        /// </summary>
        public static MainMenuScreen MainMenu(GameFixture fixture)
        {
            MainMenuScreen menu = new MainMenuScreen();
            Show(fixture, new DemoScreen(), menu);
            fixture.Game.RunOneFrame();
            return menu;
        }

        public static Type[] Stack(GameFixture fixture)
        {
            return Manager(fixture).GetScreens().Select(s => s.GetType()).ToArray();
        }

        /// <summary>
        /// The screen that gets the input: the top one that is on or coming on.
        /// </summary>
        public static GameScreen Top(GameFixture fixture)
        {
            return Manager(fixture).GetScreens().LastOrDefault(
                s => s.ScreenState == ScreenState.TransitionOn || s.ScreenState == ScreenState.Active);
        }

        /// <summary>
        /// Gives the top screen these keys, newly pressed.
        /// </summary>
        public static void Press(GameFixture fixture, params Keys[] keys)
        {
            InputState input = new InputState();
            input.CurrentKeyboardStates[0] = new KeyboardState(keys);
            Top(fixture).HandleInput(input);
        }

        /// <summary>
        /// Moves down from the first entry of the top menu to the given one and selects it.
        /// </summary>
        public static void Pick(GameFixture fixture, int entry)
        {
            for (int i = Selected((MenuScreen)Top(fixture)); i < entry; i++)
                Press(fixture, Keys.Down);
            Press(fixture, Keys.Enter);
        }

        public static void Frames(GameFixture fixture, int count)
        {
            for (int i = 0; i < count; i++)
                fixture.Game.RunOneFrame();
        }

        /// <summary>
        /// Runs frames until the condition holds, at most the given number.
        /// </summary>
        public static bool Until(GameFixture fixture, int frames, Func<bool> condition)
        {
            for (int i = 0; !condition(); i++)
            {
                if (i == frames)
                    return false;
                fixture.Game.RunOneFrame();
            }
            return true;
        }

        /// <summary>
        /// Runs frames until a screen of this type is the top one, and returns it.
        /// </summary>
        public static GameScreen Open(GameFixture fixture, Type type, int frames = 300)
        {
            Assert.True(Until(fixture, frames, () => type.IsInstanceOfType(Top(fixture))),
                type.Name + " did not open: " + string.Join(", ", Stack(fixture).Select(t => t.Name)));
            return Top(fixture);
        }

        public static T Open<T>(GameFixture fixture, int frames = 300) where T : GameScreen
        {
            return (T)Open(fixture, typeof(T), frames);
        }

        /// <summary>
        /// Continues through the intro (which ignores cancel) and the tutorial's two pages, then
        /// through the get ready countdown (which ignores cancel too; cut short unless full)
        /// until play starts.
        /// </summary>
        public static void PlayIntroAndCountdown(GameFixture fixture, bool fullCountdown)
        {
            GameScreen intro = Top(fixture);
            Press(fixture, Keys.Escape);
            fixture.Game.RunOneFrame();
            Assert.Same(intro, Top(fixture));
            Press(fixture, Keys.Enter);
            Press(fixture, Keys.Enter);
            Open<TutorialScreen>(fixture, 60);
            Press(fixture, Keys.Enter);
            Press(fixture, Keys.Enter);
            GetReadyScreen ready = Open<GetReadyScreen>(fixture, 60);
            Press(fixture, Keys.Escape);
            Assert.Same(ready, Top(fixture));
            Press(fixture, Keys.Enter);
            if (!fullCountdown)
                ready.timer = TimeSpan.FromSeconds(0.1);
            Assert.True(Until(fixture, 240, () => !(Top(fixture) is GetReadyScreen) && Top(fixture).IsActive));
        }

        /// <summary>
        /// Draws into a clear picture of the view, as the game draws to the screen, and gives its
        /// pixels.
        /// </summary>
        public static Color[] Picture(GameFixture fixture, Action draw)
        {
            GraphicsDevice device = fixture.Game.GraphicsDevice;
            Color[] pixels = new Color[1280 * 720];
            using (RenderTarget2D target = new RenderTarget2D(device, 1280, 720))
            {
                device.SetRenderTarget(target);
                device.Clear(Color.Transparent);
                draw();
                device.SetRenderTarget(null);
                target.GetData(pixels);
            }
            return pixels;
        }

        public static int Selected(MenuScreen menu)
        {
            return (int)typeof(MenuScreen).GetField("selectedEntry", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu);
        }

        public static T Field<T>(object screen, string name)
        {
            return (T)screen.GetType().GetField(name).GetValue(screen);
        }

        public static string[] Entries(MenuScreen menu)
        {
            object entries = typeof(MenuScreen).GetProperty("MenuEntries", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu);
            return ((IList<MenuEntry>)entries).Select(e => e.Text).ToArray();
        }
    }

    /// <summary>
    /// Points the save device at a fresh temporary folder, selected and ready, and puts the
    /// old folder and device back afterwards.
    /// </summary>
    internal sealed class TempSaves : IDisposable
    {
        readonly string oldRoot = SaveDevice.RootPath;
        readonly IAsyncSaveDevice oldDevice = Global.SaveDevice;
        readonly string folder = Path.Combine(Path.GetTempPath(), "ocd-tests-" + Guid.NewGuid().ToString("N"));

        public TempSaves()
        {
            SaveDevice.RootPath = folder;
            SharedSaveDevice device = new SharedSaveDevice();
            device.PromptForDevice();
            device.Update(new GameTime());
            Global.SaveDevice = device;
        }

        public string FileOf(string fileName)
        {
            return Path.Combine(folder, Global.containerName, fileName);
        }

        public bool Saved(string fileName)
        {
            return File.Exists(FileOf(fileName));
        }

        public void Dispose()
        {
            SaveDevice.RootPath = oldRoot;
            Global.SaveDevice = oldDevice;
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }
    }
}
