/*
 * Floors Random.value times (max minus min) and adds min to pick an integer.
 */
using UnityEngine;

namespace elvevex.Utils
{
	public class Randoms
	{

		public Randoms ()
		{
		}

		public static int getRandomIntBetween(int min, int max)
		{
			var value = Mathf.Floor (Random.value * (max - min)) + min;
			return (int)value;
		}

	}
}
