using Microsoft.Xna.Framework;

namespace OCD
{
    /// <summary>
    /// An unseen marker filling one tile. Moving tiles and saws turn or halt on it, and the demo
    /// runner jumps or changes pace on it; the level decides which by the list it sits in.
    /// </summary>
    class ReactionBlock
    {
        Level level;
        Vector2 position;

        /// <summary>
        /// The tile cell whose bottom centre is the block's position.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get { return new Rectangle((int)position.X - Tile.Width / 2, (int)position.Y - Tile.Height, Tile.Width, Tile.Height); }
        }

        public ReactionBlock(Level level, Vector2 position)
        {
            this.level = level;
            this.position = position;
        }
    }
}
