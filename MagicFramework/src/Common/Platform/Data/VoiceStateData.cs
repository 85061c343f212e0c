/*
 * Extends the state payload with cleanui and animation ints, both defaulting to 0.
 */
namespace MagicFramework.Common.Platform.Data
{
    public class VoiceStateData : StatePaltformData
    {
        public int cleanui = 0;

        public int animation = 0;
    }

    internal class VoiceAnswerData
    {
        
    }
}
