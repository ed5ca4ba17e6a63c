/*
 * Holds one shared, settable delegate that returns the game difficulty as a float.
 */
namespace BulletMLLib
{
    public static class GameManager
    {
        public static FloatDelegate GameDifficulty;

    }
}
