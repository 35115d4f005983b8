/*
 * Chooses between Lower, Upper or None; Lower is the default value.
 */
namespace LORRIVEX.Utils.ConfigManager2
{
    public enum LowerUpperChooser
    {
        Lower,
        Upper,
        None
    }
}
