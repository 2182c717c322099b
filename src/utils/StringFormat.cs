/*
 * Groups a digit string with commas every three characters from the right.
 */
using UnityEngine;

namespace utils
{
	public class StringFormat
	{
		public StringFormat ()
		{
		}


		/// <summary>
		/// Walks from the end, prefixing each full group of three; the leftover head is added last.
		/// Example: "1234567" takes "567" and "234", leaving "1", giving "1,234,567"; an empty
		/// string gives an empty string.
		/// </summary>
		public static string getSectionString (string str)
		{
			int sectionCount = 0;
			int combine = 0;
			string resultStr = string.Empty;
			
			for (int i = str.Length - 1; i >= 0; i--) {
				sectionCount++;
				if (sectionCount == 3) {
					sectionCount = 0;
					combine++;

					if(resultStr.Length>0){
						resultStr = str.Substring (i,3) +","+resultStr ;
					}
					else{
						resultStr = str.Substring (i,3);
					}
				}
			}
			
			string lastStr = str.Substring (0, str.Length - combine * 3);
			if (!string.IsNullOrEmpty (lastStr)) {

				if(resultStr.Length>0){
					resultStr = lastStr +","+resultStr;
				}
				else{
					resultStr = lastStr;
				}
			}
			return resultStr;
		}

	}
}
