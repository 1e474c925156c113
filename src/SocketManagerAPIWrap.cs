/*
 * Exposes a static socket API to Lua scripts as a global library named SocketManagerAPI. Register
 * binds seven C# callbacks. Each callback checks the exact Lua argument count, reads and converts
 * the arguments by position, forwards them to the matching SocketManagerAPI method and pushes any
 * integer result back onto the Lua stack. Exceptions thrown while checking arguments or during the
 * forwarded call are reported to Lua as errors instead of escaping the callback.
 */
using System;
using LuaInterface;

public class SocketManagerAPIWrap
{
	public static void Register(LuaState L)
	{
		// Every RegFunction call must sit between BeginStaticLibs and EndStaticLibs so that it
		// lands in this library table; the string is the name Lua scripts call.
		L.BeginStaticLibs("SocketManagerAPI");
		L.RegFunction("SetRemoteInfo", SetRemoteInfo);
		L.RegFunction("SetRemoteHeartbeatInfo", SetRemoteHeartbeatInfo);
		L.RegFunction("SetRemoteTimeoutNotify", SetRemoteTimeoutNotify);
		L.RegFunction("ConnectRemote", ConnectRemote);
		L.RegFunction("SendData", SendData);
		L.RegFunction("CloseRemote", CloseRemote);
		L.RegFunction("GenTalkData", GenTalkData);
		L.EndStaticLibs();
	}

	/// <summary>
	/// The attribute lets this static method be invoked from native Lua code on ahead-of-time
	/// compiled platforms.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetRemoteInfo(IntPtr L)
	{
		try
		{
			// Rejects the call unless exactly three arguments are passed, so both missing and
			// extra arguments fail.
			ToLua.CheckArgsCount(L, 3);
			string strHost = ToLua.CheckString(L, 1);
			// luaL_checknumber returns a double, and the cast truncates toward zero, so 8080.9
			// becomes 8080.
			int nPort = (int)LuaDLL.luaL_checknumber(L, 2);
			string strId = ToLua.CheckString(L, 3);
			int result = SocketManagerAPI.SetRemoteInfo(strHost,nPort,strId);
			// Returning 1 tells Lua that exactly one value, the pushed integer, is the result.
			LuaDLL.lua_pushinteger(L, result);
			return 1;
		}
		catch (Exception e)
		{
			// Converts the caught exception into a Lua error for the calling script.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetRemoteHeartbeatInfo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			int nDuration = (int)LuaDLL.luaL_checknumber(L, 1);
			uint nSeq = (uint)LuaDLL.luaL_checknumber(L, 2);
			string head = ToLua.CheckString(L, 3);
			string body = ToLua.CheckString(L, 4);
			int result = SocketManagerAPI.SetRemoteHeartbeatInfo(nDuration,nSeq,head,body);
			LuaDLL.lua_pushinteger(L, result);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetRemoteTimeoutNotify(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int nTimeOut = (int)LuaDLL.luaL_checknumber(L, 1);
			string body = ToLua.CheckString(L, 2);
			int result = SocketManagerAPI.SetRemoteTimeoutNotify(nTimeOut,body);
			LuaDLL.lua_pushinteger(L, result);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ConnectRemote(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string strId = ToLua.CheckString(L, 1);
			int result = SocketManagerAPI.ConnectRemote(strId);
			LuaDLL.lua_pushinteger(L, result);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			string strId = ToLua.CheckString(L, 1);
			uint nCmd = (uint)LuaDLL.luaL_checknumber(L, 2);
			uint nSeq = (uint)LuaDLL.luaL_checknumber(L, 3);
			string data = ToLua.CheckString(L, 4);
			int result = SocketManagerAPI.SendData(strId,nCmd,nSeq,data);
			LuaDLL.lua_pushinteger(L, result);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CloseRemote(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string strId = ToLua.CheckString(L, 1);
			int result = SocketManagerAPI.CloseRemote(strId);
			LuaDLL.lua_pushinteger(L, result);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GenTalkData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			string strId = ToLua.CheckString(L, 1);
			uint nCmd = (uint)LuaDLL.luaL_checknumber(L, 2);
			uint nSeq = (uint)LuaDLL.luaL_checknumber(L, 3);
			string data = ToLua.CheckString(L, 4);
			SocketManagerAPI.GenTalkData(strId,nCmd,nSeq,data);
			// Nothing is pushed here, so returning 0 gives the Lua caller no return values.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
