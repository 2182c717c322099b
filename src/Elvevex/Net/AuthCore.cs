/// <summary>
/// Per-byte body coding shared by both packet stacks: builders pass every plain body byte through
/// GetDecodeChar before sending, parsers pass every received byte through GetEncodeChar to get the
/// plain byte back. The two are inverse permutations of 0..255 (23 is 167's inverse mod 256).
/// </summary>
public static class AuthCore
{
	public static byte GetEncodeChar (byte b)
	{
		return (byte)(b * 167 + 89);
	}

	public static byte GetDecodeChar (byte c)
	{
		return (byte)((c - 89) * 23);
	}
}
