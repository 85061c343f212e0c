namespace MagicFramework.Tools
{
	public class Pair<TFirst, TSecond>
	{
		public Pair(TFirst first, TSecond second)
		{
			First = first;
			Second = second;
		}

		public TFirst First { get; set; }

		public TSecond Second { get; set; }
	}

	public class Tripe<TFirst ,TSecond , TThree> : Pair<TFirst, TSecond>
	{
		public Tripe(TFirst first, TSecond second, TThree three) : 
			base(first, second)
		{
			Three = three;
		}

		public TThree Three { get; set; }
	}
}
