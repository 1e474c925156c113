/// <summary>
/// 32-bit helpers for scripts: bit operations, hex text and rule flags.
/// </summary>
public static class OpratorCs
{
	public static int BitOr32(int a, int b)
	{
		return a | b;
	}

	public static int BitAnd32(int a, int b)
	{
		return a & b;
	}

	// "ff" and "0x1F" alike; text that isn't hex throws, which the script gets as a Lua error.
	public static int HexInt32(string hex)
	{
		return System.Convert.ToInt32(hex, 16);
	}

	// Whether every bit of rule is set in rules.
	public static bool HasRule(int rules, int rule)
	{
		return (rules & rule) == rule;
	}
}
