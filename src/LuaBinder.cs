/*
 * Registers the script-facing wrappers on a Lua state and adds two libraries by hand.
 * UnityEngine.Rect gets New, which builds a Rect from four numbers, and
 * System.Collections.IEnumerator gets MoveNext, which steps an enumerator pushed to Lua. Each
 * function checks its arguments, and any exception comes back through toluaL_exception as a Lua
 * error.
 */
using System;
using System.Collections;
using LuaInterface;

/// <summary>
/// Registers every wrapper with the Lua state, with the two engine bindings that the scripts use
/// with SDKAPI: UnityEngine.Rect.New and a pushed IEnumerator's MoveNext.
/// </summary>
public static class LuaBinder
{
	public static void Bind(LuaState L)
	{
		OpratorCsWrap.Register(L);
		SDKAPIWrap.Register(L);
		SocketManagerAPIWrap.Register(L);
		L.BeginStaticLibs("UnityEngine.Rect");
		L.RegFunction("New", Rect_New);
		L.EndStaticLibs();
		// ToLua.Push gives every IEnumerator it pushes this table as its metatable, so
		// e:MoveNext() in a script lands here.
		L.BeginStaticLibs("System.Collections.IEnumerator");
		L.RegFunction("MoveNext", IEnumerator_MoveNext);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Rect_New(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			float x = (float)LuaDLL.luaL_checknumber(L, 1);
			float y = (float)LuaDLL.luaL_checknumber(L, 2);
			float width = (float)LuaDLL.luaL_checknumber(L, 3);
			float height = (float)LuaDLL.luaL_checknumber(L, 4);
			ToLua.Push(L, new UnityEngine.Rect(x, y, width, height));
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IEnumerator_MoveNext(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			IEnumerator obj = (IEnumerator)ToLua.CheckObject(L, 1, typeof(IEnumerator));
			LuaDLL.lua_pushboolean(L, obj.MoveNext());
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
