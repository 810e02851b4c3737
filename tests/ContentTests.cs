/*
 * Loads real assets and every shipped level file through the game that the "Game" collection
 * builds once, and checks sizes and flags rather than pictures. The asset test uses a
 * ContentManager of its own over the game's services and unloads it afterwards, so the game's own
 * Content cache is not touched. The level test opens each numbered level text together with the
 * background-layer text of the same number and builds a Level from the pair.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace OCD.Tests
{
    /// <summary>
    /// The built content and the level files, as the game loads them.
    /// </summary>
    [Collection("Game")]
    public class ContentTests
    {
        readonly GameFixture fixture;

        public ContentTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void EachKindOfAssetLoadsThroughAContentManager()
        {
            ContentManager content = new ContentManager(fixture.Game.Services, "Content");

            // The floor texture must be exactly one tile wide.
            Assert.Equal(Tile.Width, content.Load<Texture2D>("Tiles/Floor0").Width);
            Assert.NotNull(content.Load<SpriteFont>("Fonts/Hud"));
            Assert.NotNull(content.Load<SoundEffect>("Sounds/MenuBeep"));
            Assert.NotNull(content.Load<Song>("Sounds/LevelComplete"));
            content.Unload();
        }

        [Theory]
        [InlineData("Levels", "BgLayers", 70)]
        [InlineData("TrialLevels", "TrialBgLayers", 10)]
        [InlineData("Demo", "DemoBgLayers", 1)]
        [InlineData("CasualEnd", "CasualEndBG", 1)]
        [InlineData("HardcoreEnd", "HardcoreEndBG", 1)]
        public void EveryLevelFileLoads(string folder, string backgroundFolder, int count)
        {
            // Files are named 0.txt up to count - 1, so count must match what each folder holds; a
            // missing number makes OpenStream throw.
            for (int i = 0; i < count; i++)
            {
                using (Stream level = TitleContainer.OpenStream("Content/" + folder + "/" + i + ".txt"))
                using (Stream background = TitleContainer.OpenStream("Content/" + backgroundFolder + "/" + i + ".txt"))
                {
                    Level loaded = new Level(fixture.Game.Services, level, background, i, 3);
                    // No shipped level is smaller than 32 by 24.
                    Assert.True(loaded.Width >= 32 && loaded.Height >= 24);
                    // Only levels from the Demo folder may come out flagged as demo levels.
                    Assert.Equal(folder == "Demo", loaded.isDemo);
                    loaded.Dispose();
                }
            }
        }
    }
}
