/*
 * Calls OpratorCs from Lua, then checks that wrong arguments come back as Lua errors that pcall
 * catches and that the state is still usable afterwards.
 */
using Xunit;

public class OpratorCsTests
{
	[Fact]
	public void BitOperationsHexAndRules()
	{
		Game.Start(@"
			assert(OpratorCs.BitOr32(5, 3) == 7 and OpratorCs.BitAnd32(6, 3) == 2)
			assert(OpratorCs.BitOr32(-1, 0) == -1 and OpratorCs.BitAnd32(5.7, 7) == 5)
			assert(OpratorCs.HexInt32('ff') == 255 and OpratorCs.HexInt32('0x1F') == 31)
			assert(OpratorCs.HasRule(7, 5) and not OpratorCs.HasRule(4, 6))");
	}

	[Fact]
	public void ArgumentErrorsAreLuaErrorsAndTheStateGoesOn()
	{
		// Calling getU3dInstallWeixin with a dot passes no self, so the count check sees zero
		// arguments.
		Game.Start(@"
			local function fails(pattern, f, ...)
				local ok, message = pcall(f, ...)
				assert(not ok and message:find(pattern), message)
			end
			fails('expected 1 arguments, got 0', function() return SDKAPI.Instance.getU3dInstallWeixin() end)
			fails('bad argument #2 %(number expected, got string%)', OpratorCs.BitOr32, 1, 'x')
			fails('digits', OpratorCs.HexInt32, 'xyz')
			fails('bad argument #1 %(Rect expected, got table%)', SDKAPI.CaptureByRect, {}, 'file')
			assert(OpratorCs.BitOr32(1, 2) == 3)");
	}
}
