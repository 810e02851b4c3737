/*
 * Checks the player's movement and the level's win and death rules by loading small text levels
 * and holding keys through Levels.Run, which feeds the same KeyboardState to Level.Update on every
 * frame. Floor is the shared layout, with the player '1' in row 3 over a full row of E in row 4.
 * Each test then reads state back from the player and the level, such as Position, isOnGround,
 * IsAlive, DeathTimer, CompletedTimer and the gem list; one also draws the level each frame to
 * follow the camera.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace OCD.Tests
{
    /// <summary>
    /// The player in a level, moved by held keys through Level.Update.
    /// </summary>
    [Collection("Game")]
    public class PlayerTests
    {
        readonly GameFixture fixture;

        public PlayerTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        static readonly string[] Floor =
        {
            "............",
            "............",
            "............",
            ".....1......",
            "EEEEEEEEEEEE",
            "............",
        };

        [Fact]
        public void PlayerFallsToTheFloorAndStays()
        {
            Level level = Levels.Load(fixture,
                ".....1......",
                "............",
                "............",
                "............",
                "EEEEEEEEEEEE",
                "............");

            // One second is enough to fall from row 0 to the floor in row 4.
            Levels.Run(level, 60, null);
            // Position is the player's feet: standing on the row-4 floor puts it at the top of
            // that row, 4 * Tile.Height.
            Assert.Equal(4 * Tile.Height, level.Player.Position.Y);
            Assert.True(level.Player.isOnGround);
            // A second more with no keys held: he must neither sink through the floor nor die.
            Levels.Run(level, 60, null);
            Assert.Equal(4 * Tile.Height, level.Player.Position.Y);
            Assert.True(level.Player.IsAlive);
        }

        [Theory]
        [InlineData(Keys.Right, 1)]
        [InlineData(Keys.Left, -1)]
        public void HeldArrowRunsThatWay(Keys key, int sign)
        {
            Level level = Levels.Load(fixture, Floor);
            float start = level.Player.Position.X;

            // Twenty frames is a third of a second.
            Levels.Run(level, 20, null, key);

            // More than 60 pixels in the key's direction; sign flips the difference for Left.
            Assert.True(sign * (level.Player.Position.X - start) > 60);
            // Either way the horizontal speed stays within MaxMoveSpeed.
            Assert.True(Math.Abs(level.Player.velocity.X) <= Player.MaxMoveSpeed);
        }

        [Fact]
        public void JumpLeavesTheGroundAndLands_HeldLongerGoesHigher()
        {
            // Each call builds a fresh level, so the two jumps share no state, and returns how
            // high above the floor the feet rose.
            float Peak(int heldFrames)
            {
                Level level = Levels.Load(fixture, Floor);
                // Five frames put the player on the floor first, since he may jump only after
                // touching ground.
                Levels.Run(level, 5, null);
                float top = level.Player.Position.Y;
                // The callback never ends the run; it only keeps the smallest Y, which is the
                // highest point because Y grows downward.
                Levels.Run(level, heldFrames, () => { top = Math.Min(top, level.Player.Position.Y); return false; }, Keys.Space);
                Levels.Run(level, 90, () => { top = Math.Min(top, level.Player.Position.Y); return false; });
                // Ninety frames with no keys are enough to come down; he must land back on the
                // floor.
                Assert.Equal(4 * Tile.Height, level.Player.Position.Y);
                Assert.True(level.Player.isOnGround);
                return 4 * Tile.Height - top;
            }

            // A press of a tenth of a second against one held past MaxJumpTime.
            float tap = Peak(6);
            // Thirty frames, half a second, is the long hold.
            float held = Peak(30);
            Assert.True(tap > Tile.Height);
            // Holding longer must gain more than 10 pixels of height over the tap.
            Assert.True(held > tap + 10);
        }

        [Fact]
        public void SprintRunsFasterThanRunning()
        {
            Level run = Levels.Load(fixture, Floor);
            Level sprint = Levels.Load(fixture, Floor);
            // The two levels start the same; only LeftShift differs between the runs.
            Levels.Run(run, 15, null, Keys.Right);
            Levels.Run(sprint, 15, null, Keys.Right, Keys.LeftShift);

            // After fifteen frames the sprinter must be more than 20 pixels ahead.
            Assert.True(sprint.Player.Position.X > run.Player.Position.X + 20);
        }

        [Theory]
        [InlineData('S')]
        [InlineData('Z')]
        public void TouchingAHazardKillsAndTheDeathTimerRuns(char hazard)
        {
            Level level = Levels.Load(fixture,
                "............",
                "............",
                "............",
                ".1......" + hazard + "...",
                "EEEEEEEEEEEE",
                "............");

            // Running right from column 1 reaches the hazard at column 8 within 300 frames.
            Assert.True(Levels.Run(level, 300, () => !level.Player.IsAlive, Keys.Right));
            TimeSpan dead = level.DeathTimer;
            Levels.Run(level, 10, null, Keys.Right);
            // DeathTimer counts down after death; ten more frames must lower it.
            Assert.True(level.DeathTimer < dead);
        }

        [Fact]
        public void FallingOutOfTheLevelKills()
        {
            Level level = Levels.Load(fixture,
                "............",
                "............",
                "............",
                ".1..........",
                "EEE.........",
                "............");

            // The floor ends at column 2, so running right drops him out of the level, and that
            // must kill him.
            Assert.True(Levels.Run(level, 300, () => !level.Player.IsAlive, Keys.Right));
        }

        [Fact]
        public void CollectingTheLastGemEndsTheLevel()
        {
            Level level = Levels.Load(fixture,
                "............",
                "............",
                "............",
                ".1...G...G..",
                "EEEEEEEEEEEE",
                "............");

            // The gem at column 5 is picked up first, leaving one; the level must not end yet.
            Assert.True(Levels.Run(level, 300, () => level.gems.Count == 1, Keys.Right));
            Assert.False(level.ReachedExit);
            // Running on to the gem at column 9 empties the list and sets ReachedExit.
            Assert.True(Levels.Run(level, 300, () => level.ReachedExit, Keys.Right));
            TimeSpan completed = level.CompletedTimer;
            Levels.Run(level, 10, null);
            // CompletedTimer then counts down once the level is complete.
            Assert.True(level.CompletedTimer < completed);
        }

        [Fact]
        public void GemWhoseCentreIsInsideThePlayerIsCollected()
        {
            Level level = Levels.Load(fixture,
                "............",
                "............",
                ".1...G......",
                "EEEEEEEEEEEE",
                "............");

            // The player is moved straight onto the gem, so the single update that follows is the
            // only chance to collect it.
            level.Player.Position = level.gems[0].Position;
            Levels.Run(level, 1, null);

            Assert.Empty(level.gems);
        }

        [Fact]
        public void DemoRunnerTurnsAtTheWallAndTheCameraFollowsItBack()
        {
            // The only gem lies behind the runner's start: the demo ends only if it turns at the
            // far wall and runs all the way back.
            Level level = Levels.Load(fixture,
                "................................................",
                "................................................",
                ":G.b...........................................:",
                "EEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEE");
            // The level is drawn each frame after its update, as in the game, before the camera
            // position is read.
            SpriteBatch spriteBatch = new SpriteBatch(fixture.Game.GraphicsDevice);
            float camera = 0, furthest = 0, largestStep = 0;

            // The loop stops early once the gem is gone; 1200 frames is 20 seconds.
            for (int i = 0; i < 1200 && level.gems.Count > 0; i++)
            {
                GameTime gameTime = new GameTime(TimeSpan.FromTicks(Levels.Frame.Ticks * i), Levels.Frame);
                level.Update(gameTime, new KeyboardState(), new GamePadState(), TimeSpan.Zero);
                level.Draw(gameTime, spriteBatch);
                // largestStep keeps the biggest change in camera X between two frames, and
                // furthest keeps its largest value.
                largestStep = Math.Max(largestStep, Math.Abs(level.cameraPositionXAxis - camera));
                camera = level.cameraPositionXAxis;
                furthest = Math.Max(furthest, camera);
            }

            Assert.Empty(level.gems);
            // The camera must have followed the runner past 300 pixels and come back with no jump
            // of more than 10 pixels in a single frame.
            Assert.True(furthest > 300);
            Assert.True(largestStep <= 10, "the camera jumped " + largestStep);
        }

        [Fact]
        public void PlatformIsJumpedThroughFromBelowAndStoodOn()
        {
            Level level = Levels.Load(fixture,
                "............",
                "............",
                ".....---....",
                ".....1......",
                "EEEEEEEEEEEE",
                "............");

            // A new player touches the ground on his first update, and only then may jump.
            Levels.Run(level, 1, null);
            // Forty frames of Space carry him up through the '-' platform in row 2 from below.
            Levels.Run(level, 40, null, Keys.Space);
            Levels.Run(level, 60, null);

            // He ends standing on the platform, feet at the top of row 2.
            Assert.Equal(2 * Tile.Height, level.Player.Position.Y);
            Assert.True(level.Player.isOnGround);
        }

        [Fact]
        public void WallStopsTheRun()
        {
            Level level = Levels.Load(fixture,
                "............",
                "............",
                "........:...",
                ".....1..:...",
                "EEEEEEEEEEEE",
                "............");

            // A second of running right toward the ':' column.
            Levels.Run(level, 60, null, Keys.Right);

            // His right edge must stop at the wall's left side, 8 * Tile.Width.
            Assert.True(level.Player.BoundingRectangle.Right <= 8 * Tile.Width);
        }

        [Fact]
        public void TravelatorCarriesThePlayerStandingOnIt()
        {
            Level level = Levels.Load(fixture,
                "............",
                "............",
                "............",
                "..1.........",
                "EERRRRRRRREE",
                "............");
            float start = level.Player.Position.X;

            // No keys are held, so only the 'R' tiles under him can move him, by more than 100
            // pixels in a second.
            Levels.Run(level, 60, null);

            Assert.True(level.Player.Position.X > start + 100);
        }

        [Fact]
        public void MovingTileCarriesThePlayerStandingOnIt()
        {
            Level level = Levels.Load(fixture,
                "............",
                "............",
                "............",
                "..1.........",
                "..{.........",
                "............");
            float start = level.Player.Position.X;

            // The '{' tile is the only thing under him: he must be carried over 60 pixels right
            // and stay alive, so he rode it and did not fall off.
            Levels.Run(level, 60, null);

            Assert.True(level.Player.IsAlive);
            Assert.True(level.Player.Position.X > start + 60);
        }

        [Fact]
        public void DisappearingTileHoldsThePlayerOnlyWhileShown()
        {
            Level level = Levels.Load(fixture,
                "............",
                "............",
                "............",
                ".....1......",
                ".....d......",
                "............");

            // With no condition Run returns false; for the first second the 'd' tile holds him at
            // the top of row 4.
            Assert.True(Levels.Run(level, 60, null) == false && level.Player.IsAlive);
            Assert.Equal(4 * Tile.Height, level.Player.Position.Y);
            // Within three more seconds the tile is no longer shown, and he drops and dies.
            Assert.True(Levels.Run(level, 180, () => !level.Player.IsAlive));
        }
    }
}
