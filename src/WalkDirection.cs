using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace OCD
{
    /// <summary>
    /// Direction in which the enemy is currently moving.
    /// </summary>
    enum WalkDirection
    {
        /// <summary>
        /// Like FaceDirection, the values are signs that can be multiplied straight into velocity.
        /// </summary>
        Left = -1,
        Right = 1,
    }
}
