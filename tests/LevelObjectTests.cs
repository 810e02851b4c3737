using Microsoft.Xna.Framework;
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
            float start = tile.BoundingRectangle.X;

            Assert.Equal(FaceDirection.Left, tile.Direction);
            Assert.True(Levels.Run(level, 300, () => tile.Direction == FaceDirection.Right));
            Levels.Run(level, 60, null);
            Assert.True(tile.BoundingRectangle.X > level.reactionBlocks[0].BoundingRectangle.Right);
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

            Assert.True(Levels.Run(level, 300, () => tile.stop));
            float halted = tile.BoundingRectangle.X;
            Levels.Run(level, 60, null);
            Assert.Equal(halted, tile.BoundingRectangle.X);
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
            Vector2 reversePivot = level.GetBounds(7, 2).Center.ToVector2();

            Levels.Run(level, 20, null);

            // Screen Y points down: the plain arm swings below its pivot, the reverse one above.
            Assert.True(plain.bladePosition.Y > level.GetBounds(4, 2).Center.Y);
            Assert.True(reverse.bladePosition.Y < reversePivot.Y);
            Assert.True(reverse.BoundingCircle.Center == reverse.bladePosition);
        }
    }
}
