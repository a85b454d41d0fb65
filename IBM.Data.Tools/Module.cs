/// <summary>
/// Rebuilds a string by XORing each character's two bytes with a running key, swapping them, then
/// interning the result.
/// </summary>
internal class Module
{
	internal static string Decode(string text, int offset)
	{
		char[] chars = text.ToCharArray();
		int key = 641852428 + offset;
		for (int i = 0; i < chars.Length; i++)
		{
			short value = (short)chars[i];
			// The key advances after every byte, so each character uses two consecutive key
			// values.
			byte low = (byte)(value & 255 ^ key++);
			byte high = (byte)(value >> 8 ^ key++);
			chars[i] = (char)(low << 8 | high);
		}
		return string.Intern(new string(chars));
	}
}
