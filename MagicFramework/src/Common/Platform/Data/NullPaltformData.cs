/*
 * Declares an empty class with no fields or methods.
 */
namespace MagicFramework.Common.Platform.Data
{
    public class NullPaltformData
    {
    }
}
