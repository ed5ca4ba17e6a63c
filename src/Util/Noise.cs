/*
 * GetNoise finds the unit cube around a point and hashes its eight corners through a permutation
 * table. The table is built once from System.Random seeded with 0. GetNoise then blends the
 * gradient values at those corners along each axis, weighted by the smoothing curve Fade.
 */
using System;

namespace Util
{
    /// <summary>
    /// Three-dimensional Perlin noise scaled to 0..1; the same point always gives the same value.
    /// </summary>
    public static class Noise
    {
        static readonly int[] permutation = MakePermutation();

        static int[] MakePermutation()
        {
            // A fixed shuffle of 0..255, repeated once so that indices up to 511 need no wrapping.
            int[] p = new int[512];
            Random random = new Random(0);
            for (int i = 0; i < 256; i++)
            {
                p[i] = i;
            }
            for (int i = 255; i > 0; i--)
            {
                int j = random.Next(i + 1);
                int swap = p[i];
                p[i] = p[j];
                p[j] = swap;
            }
            Array.Copy(p, 0, p, 256, 256);
            return p;
        }

        public static float GetNoise(double x, double y, double z)
        {
            // The & 255 wraps each cell coordinate into 0..255, so the pattern repeats every 256
            // units; for example, x = -0.5 floors to -1, and -1 & 255 is 255.
            int X = (int)Math.Floor(x) & 255;
            int Y = (int)Math.Floor(y) & 255;
            int Z = (int)Math.Floor(z) & 255;
            // x, y and z now hold the position inside the cell, in 0..1; for x = 2.75 that is
            // 0.75.
            x -= Math.Floor(x);
            y -= Math.Floor(y);
            z -= Math.Floor(z);
            double u = Fade(x);
            double v = Fade(y);
            double w = Fade(z);

            // A and B can reach 255 + 255 = 510, and A + 1 up to 511; AA + 1 and the others stay
            // within 511 as well, which the doubled 512-entry table covers.
            int A = permutation[X] + Y, AA = permutation[A] + Z, AB = permutation[A + 1] + Z;
            int B = permutation[X + 1] + Y, BA = permutation[B] + Z, BB = permutation[B + 1] + Z;

            double noise = Lerp(w,
                Lerp(v, Lerp(u, Grad(permutation[AA], x, y, z), Grad(permutation[BA], x - 1, y, z)),
                        Lerp(u, Grad(permutation[AB], x, y - 1, z), Grad(permutation[BB], x - 1, y - 1, z))),
                Lerp(v, Lerp(u, Grad(permutation[AA + 1], x, y, z - 1), Grad(permutation[BA + 1], x - 1, y, z - 1)),
                        Lerp(u, Grad(permutation[AB + 1], x, y - 1, z - 1), Grad(permutation[BB + 1], x - 1, y - 1, z - 1))));

            // The noise lies in about -1..1.
            return (float)Math.Min(1, Math.Max(0, (noise + 1) / 2));
        }

        static double Fade(double t)
        {
            // This is 6t^5 - 15t^4 + 10t^3. It is 0 at 0 and 1 at 1, and flat at both ends, so the
            // blends join smoothly across cell faces; Fade(0.5) = 0.5.
            return t * t * t * (t * (t * 6 - 15) + 10);
        }

        static double Lerp(double t, double a, double b)
        {
            return a + t * (b - a);
        }

        static double Grad(int hash, double x, double y, double z)
        {
            // The low four bits pick one of twelve edge directions of a cube.
            int h = hash & 15;
            double u = h < 8 ? x : y;
            double v = h < 4 ? y : (h == 12 || h == 14 ? x : z);
            return ((h & 1) == 0 ? u : -u) + ((h & 2) == 0 ? v : -v);
        }
    }
}
