/*
 * Builds small levels from text rows with Levels.Load and steps them frame by frame with
 * Levels.Run, checking how enemies, moving tiles, vertical movers, retracting spikes and rotating
 * saws behave over time. Most layouts put the player '1' above a row of E tiles that he stands on.
 * Results are read back through the level's public lists of objects, such as movableTiles or
 * rotatingBuzzsaws. One test draws a background Layer into an off-screen picture instead of
 * stepping a level.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace OCD.Tests
{
    /// <summary>
    /// The level objects that Level builds from its tile characters, run through Level.Update.
    /// </summary>
    [Collection("Game")]
    public class LevelObjectTests
    {
        readonly GameFixture fixture;

        public LevelObjectTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void EnemyTurnsAtThePlatformEdgeAndComesBackToKillThePlayer()
        {
            // The enemy starts walking left, away from the player; only by turning at the edge
            // of its floor can it reach him.
            Level level = Levels.Load(fixture,
                "............",
                "............",
                "............",
                "...A.....1..",
                "..EEEEEEEEE.",
                "............");

            // Run returns true as soon as the player dies; 900 frames is 15 seconds at 60 updates
            // a second, time for the walk left, the turn and the walk back.
            Assert.True(Levels.Run(level, 900, () => !level.Player.IsAlive));
        }

        [Fact]
        public void ReverseEnemyWalksRightIntoThePlayer()
        {
            Level level = Levels.Load(fixture,
                "............",
                "............",
                "............",
                ".B......1...",
                "EEEEEEEEEEEE",
                "............");

            // 'B' stands left of the player and must reach him by walking right; 600 frames is 10
            // seconds.
            Assert.True(Levels.Run(level, 600, () => !level.Player.IsAlive));
        }

        [Fact]
        public void MovingTileTurnsAtAReactionBlock()
        {
            Level level = Levels.Load(fixture,
                "............",
                ".r...M......",
                "............",
                "............",
                "1...........",
                "EEEEEEEEEEEE");
            MovableTile tile = level.movableTiles[0];
            // The start X bounds how far back the tile must have come after turning.
            float start = tile.BoundingRectangle.X;

            Assert.Equal(FaceDirection.Left, tile.Direction);
            // The tile first moves left, toward the 'r' block at column 1, and must turn within
            // 300 frames.
            Assert.True(Levels.Run(level, 300, () => tile.Direction == FaceDirection.Right));
            Levels.Run(level, 60, null);
            // A second after turning it is past the block's right edge and heading away from it.
            Assert.True(tile.BoundingRectangle.X > level.reactionBlocks[0].BoundingRectangle.Right);
            // By then it has come back right to within two tiles of where it started at column 5.
            Assert.True(tile.BoundingRectangle.X > start - 2 * Tile.Width);
        }

        [Fact]
        public void MovingTileHaltsOnASawpassBlock()
        {
            Level level = Levels.Load(fixture,
                "............",
                ".,...M......",
                "............",
                "............",
                "1...........",
                "EEEEEEEEEEEE");
            MovableTile tile = level.movableTiles[0];

            // Run returns once the tile's stop flag is set by the ',' block.
            Assert.True(Levels.Run(level, 300, () => tile.stop));
            float halted = tile.BoundingRectangle.X;
            Levels.Run(level, 60, null);
            // A halted tile keeps exactly the same X for the next second.
            Assert.Equal(halted, tile.BoundingRectangle.X);
        }

        [Theory]
        [InlineData('z')]
        [InlineData('(')]
        [InlineData('V')]
        public void VerticalMoversTurnAtATileInTheirOwnColumn(char mover)
        {
            // The tiles above and below stand alone in the mover's column, open on both sides.
            Level level = Levels.Load(fixture,
                "............",
                "....:.......",
                "............",
                "............",
                "...." + mover + ".......",
                "............",
                "............",
                "....:.......",
                "1...........",
                "EEEEEEEEEEEE");
            // Each mover character fills a different list of the level, so y reads the position
            // from whichever list this character lands in.
            Func<float> y = mover == 'z' ? () => level.verticalBuzzsaws[0].Position.Y
                : mover == '(' ? () => level.verticalBuzzsawsDown[0].Position.Y
                : (Func<float>)(() => level.movableVerticalTiles[0].Position.Y);
            float highest = y(), lowest = y();

            // Stepping one frame at a time keeps the highest and lowest Y seen over five seconds.
            for (int i = 0; i < 300; i++)
            {
                Levels.Run(level, 1, null);
                highest = Math.Min(highest, y());
                lowest = Math.Max(lowest, y());
            }

            // Screen Y grows downward: staying below the ':' tile in row 1 and above the one in
            // row 7 shows the mover turned at both, and a range over one tile shows it really
            // travelled.
            Assert.True(highest > 2 * Tile.Height && lowest < 7 * Tile.Height, highest + " to " + lowest);
            Assert.True(lowest - highest > Tile.Height);
        }

        [Theory]
        [InlineData('=')]
        [InlineData('+')]
        [InlineData('!')]
        [InlineData('/')]
        public void RetractSpikeSoundsOnceForEachMove(char spike)
        {
            Level level = Levels.Load(fixture,
                "............",
                "............",
                "......" + spike + ".....",
                "1...........",
                "EEEEEEEEEEEE");
            // The sound instance is checked after each frame to see whether the spike has started
            // it.
            SoundEffectInstance sound = AudioManager.Instance["SpikeUp"];
            int plays = 0;

            // 7 s from the 7.5 s start: the timer passes 5 s and 2.5 s once each. Each play is
            // stopped at once, so a second start within the same move would count again.
            for (int i = 0; i < 420; i++)
            {
                // One frame at a time, so each start is seen in the frame it happens.
                Levels.Run(level, 1, null);
                if (sound.State == SoundState.Playing)
                {
                    plays++;
                    sound.Stop();
                }
            }

            Assert.Equal(2, plays);
        }

        [Fact]
        public void BackgroundLayerCoversTheViewWhenTheCameraIsLowered()
        {
            // The layer loads its texture through the game's own Content.
            Layer layer = new Layer(fixture.Game.Content, "Backgrounds/Layer0", 1.0f);
            SpriteBatch spriteBatch = new SpriteBatch(fixture.Game.GraphicsDevice);

            Color[] pixels = Drive.Picture(fixture, () =>
            {
                spriteBatch.Begin();
                // The second position argument is 100, the lowered camera of this case.
                layer.Draw(spriteBatch, 0, 100);
                spriteBatch.End();
            });

            // The picture starts transparent, so alpha 0 at the top-left or bottom-left pixel
            // would mean part of the view is left uncovered.
            Assert.NotEqual(0, pixels[0].A);
            Assert.NotEqual(0, pixels[1280 * 719].A);
        }

        [Fact]
        public void ReverseRotatingSawTurnsTheOtherWayFromAPlainOne()
        {
            Level level = Levels.Load(fixture,
                "............",
                "............",
                "....W..J....",
                "............",
                "1...........",
                "EEEEEEEEEEEE");
            RotatingBuzzsaw plain = level.rotatingBuzzsaws[0];
            RotatingBuzzsawReverse reverse = level.rotatingBuzzsawsReverse[0];
            // The reverse saw's pivot is the centre of the 'J' tile at column 7, row 2.
            Vector2 reversePivot = level.GetBounds(7, 2).Center.ToVector2();

            // Twenty frames let both arms swing away from where they start.
            Levels.Run(level, 20, null);

            // Screen Y points down: the plain arm swings below its pivot, the reverse one above.
            Assert.True(plain.bladePosition.Y > level.GetBounds(4, 2).Center.Y);
            Assert.True(reverse.bladePosition.Y < reversePivot.Y);
            // The reverse saw's hit circle must move with the blade, not stay at the pivot.
            Assert.True(reverse.BoundingCircle.Center == reverse.bladePosition);
        }
    }
}
