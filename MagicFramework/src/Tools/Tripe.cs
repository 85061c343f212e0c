/*
 * Plain generic holder of three public, mutable values; the constructor sets them together, and
 * they can be changed afterwards.
 */
namespace MagicFramework.Tools
{
    public class Tripe<TFirst,TSecond,TThree>
    {
        public TFirst First;
        public TSecond Second;
        public TThree Three;


        public Tripe(TFirst first, TSecond second,TThree three)
        {
            this.First = first;
            this.Second = second;
            this.Three = three;

        }

    }

}
