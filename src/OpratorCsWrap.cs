/// <summary>
/// Exposes four 32-bit integer helpers from OpratorCs to Lua as a static table named OpratorCs.
/// Register must run against a LuaState before any Lua code can call them. Each callback checks the
/// exact argument count, reads Lua numbers as int or a string, forwards them to OpratorCs and
/// pushes one result back. A C# exception thrown inside a callback becomes a Lua error instead of
/// escaping into native code.
/// </summary>
public class OpratorCsWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginStaticLibs opens the OpratorCs table, and every RegFunction call must sit between
		// it and EndStaticLibs, which closes it.
		L.BeginStaticLibs("OpratorCs");
		L.RegFunction("BitOr32", BitOr32);
		L.RegFunction("BitAnd32", BitAnd32);
		L.RegFunction("HexInt32", HexInt32);
		L.RegFunction("HasRule", HasRule);
		L.EndStaticLibs();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int BitOr32(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// luaL_checknumber yields a double and the cast truncates toward zero, so a Lua 3.9
			// reaches BitOr32 as 3 and -3.9 as -3.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int result = OpratorCs.BitOr32(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushinteger(L, result);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int BitAnd32(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int result = OpratorCs.BitAnd32(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushinteger(L, result);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int HexInt32(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			int result = OpratorCs.HexInt32(arg0);
			LuaInterface.LuaDLL.lua_pushinteger(L, result);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int HasRule(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			bool result = OpratorCs.HasRule(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushboolean(L, result);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
