/*
 * Maps a digit index to a circled-number glyph; index 0 gives ten.
 */
namespace Assets.Scripts.GameLogic.Config
{
    public class Constants
    {
        public static string[] CircleNum = new string[] {"⑩", "①", "②", "③", "④", "⑤", "⑥", "⑦", "⑧", "⑨"};
    }
}
