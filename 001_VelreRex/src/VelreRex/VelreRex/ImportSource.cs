/*
 * An import source enumeration whose only member, None, has the value zero.
 */
namespace VelreRex
{
    public enum ImportSource
    {
        None
    }
}
