/*
 * Equation that adds rand, a uniform value in [0, 1), and rank, the current game difficulty from
 * GameManager, to expressions.
 */
using System;
using Equationator;

namespace BulletMLLib
{
    public class BulletMLEquation : Equation
    {
        public BulletMLEquation() : base()
        {
            AddFunction("rand", RandomValue);
            AddFunction("rank", GameDifficulty);
        }

        /// <summary>
        /// One generator shared by all instances.
        /// </summary>
        static Random g_Random = new Random(DateTime.Now.Millisecond);

        public float RandomValue()
        {
            return (float)g_Random.NextDouble();
        }

        public float GameDifficulty()
        {
            return GameManager.GameDifficulty.Invoke();
        }
    }
}
