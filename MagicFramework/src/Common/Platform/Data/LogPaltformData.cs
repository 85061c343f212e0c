/*
 * Payload with a single msg string and no behavior.
 */
namespace MagicFramework.Common.Platform.Data
{
    public class LogPaltformData
    {
        public string msg;
    }
}
