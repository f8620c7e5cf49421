/*
 * Overlay choice for the HUD's Show; None is 0, the default.
 */
namespace Models
{
    public enum MaskType
    {
        None,
        Clear,
        Black
    }
}
