/*
 * Lists BulletML node names, such as bullet, fire, repeat and wait, as enum values.
 */
namespace BulletMLLib {
    public enum ENodeName {
        bullet, action, fire, changeDirection, changeSpeed, accel, wait, repeat,
        bulletRef, actionRef, fireRef, vanish, horizontal, vertical, term,
        times, direction, speed, param, bulletml, trigger
    }
}
