/*
 * Lists three run status values: Continue, End and Stop.
 */
namespace BulletMLLib {
    public enum ERunStatus {
        Continue, End, Stop
    }
}
