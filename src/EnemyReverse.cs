using Microsoft.Xna.Framework;

namespace OCD
{
    /// <summary>
    /// The liquefier that starts its patrol walking right instead of left.
    /// </summary>
    class EnemyReverse : Enemy
    {
        public EnemyReverse(Level level, Vector2 position, string spriteSet)
            : base(level, position, spriteSet)
        {
            direction = WalkDirection.Right;
        }
    }
}
