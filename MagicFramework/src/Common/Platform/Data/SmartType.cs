/*
 * Kinds of smart target, with implicit values User 0, Rubik 1 and Toothbrush 2.
 */
namespace MagicFramework.Common.Platform.Data
{
    public enum SmartType
    {
        User,
        Rubik,
        Toothbrush,
    }
}
