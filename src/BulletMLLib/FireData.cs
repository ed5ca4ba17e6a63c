/*
 * Plain holder of a source speed, source direction and speed flag.
 */
namespace BulletMLLib
{
    public class FireData
    {
        public float srcSpeed;
        public float srcDir;
        public bool speedInit;
    }
}
