/*
 * Decodes a string with an integer key. Each character's low and high bytes are XORed with the
 * next two mask values, starting from a key-offset constant, and then swapped. The result is
 * interned.
 */
using System;
using System.Windows.Forms;
using IBM.Data.Tools.db2vutlx;


namespace IBM.Data.Tools.db2vc2cs
{
	internal static class StringDecoder
	{
		internal static string Decode(string text, int key)
		{
			char[] chars = text.ToCharArray();
			int mask = 1549680861 + key;
			for (int i = 0; i < chars.Length; i++)
			{
				int value = chars[i];
				byte low = (byte)((value & 0xFF) ^ mask++);
				byte high = (byte)((value >> 8) ^ mask++);
				chars[i] = (char)((low << 8) | high);
			}
			return string.Intern(new string(chars));
		}
	}
}
