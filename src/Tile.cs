/*
 * A fixed-size map cell that pairs a texture with its collision type.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    struct Tile
    {
        /// <summary>
        /// Built from the constants below; because they are compile-time values, their declaration
        /// order does not matter.
        /// </summary>
        public static readonly Vector2 Size = new Vector2(Width, Height);
        
        public const int Width = 40;
        public const int Height = 30;

        public Texture2D Texture;
        public TileCollision Collision;
        
        public Tile(Texture2D texture, TileCollision collision)
        {
            Texture = texture;
            Collision = collision;
        }
    }
}
