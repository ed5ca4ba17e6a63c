/*
 * Lists node type values: none, aim, absolute, relative and sequence.
 */
namespace BulletMLLib {
    public enum ENodeType {
        none, aim, absolute, relative, sequence
    }
}
