/*
 * Lists pattern type values: vertical, horizontal, or none.
 */
namespace BulletMLLib {
    public enum EPatternType {
        vertical, horizontal, none
    }
}
