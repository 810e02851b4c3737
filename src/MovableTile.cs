using Microsoft.Xna.Framework;

namespace OCD
{
    /// <summary>
    /// The moving platform that MovableRightTile mirrors: the same platform, starting leftward.
    /// </summary>
    class MovableTile : MovableRightTile
    {
        public MovableTile(Level level, Vector2 position, TileCollision collision)
            : base(level, position, collision)
        {
            Direction = FaceDirection.Left;
        }
    }
}
