// Stand-in for ToLua's LuaInterface: only the members that the wrappers, the binder, the example
// and the event delivery call. The Lua work itself is done by KeraLua (Lua 5.4).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using KeraLua;

namespace LuaInterface
{
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int LuaCSFunction(IntPtr L);

	[AttributeUsage(AttributeTargets.Method)]
	public class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type type)
		{
		}
	}

	public class LuaException : Exception
	{
		public LuaException(string message) : base(message)
		{
		}
	}

	public class LuaState
	{
		// Each registered C# function runs inside a Lua closure. A wrapper that caught an
		// exception returns the marker and the message, and the closure raises the error from Lua,
		// so no Lua error ever unwinds through managed frames.
		const string Prelude = @"
local tolua, marker = {}, {}
local function check(...)
	if rawequal(..., marker) then error(select(2, ...), 2) end
	return ...
end
function tolua.wrap(f) return function(...) return check(f(...)) end end
function tolua.lib(name, gc)
	local t = _G
	for k in name:gmatch('[^.]+') do t[k] = t[k] or {} t = t[k] end
	t.__index, t.__gc = t, gc
	debug.getregistry()[name] = t
	return t
end
function tolua.var(t, name, get, set)
	local mt = getmetatable(t)
	if not mt then
		mt = { get = {}, set = {} }
		function mt.__index(t, k) local g = mt.get[k] if g then return g(t) end end
		function mt.__newindex(t, k, v) local s = mt.set[k] if s then return s(t, v) end rawset(t, k, v) end
		setmetatable(t, mt)
	end
	mt.get[name], mt.set[name] = get, set
end
tolua.marker = marker
debug.getregistry().tolua = tolua";

		// The state the game's events go to: the one created last.
		public static LuaState Main { get; private set; }

		// Native Lua holds only function pointers: one delegate for each function, kept for the
		// life of the process, as the states are.
		static readonly Dictionary<LuaCSFunction, LuaFunction> functions = new Dictionary<LuaCSFunction, LuaFunction>();

		readonly Lua lua = new Lua();

		public LuaState()
		{
			// There is no Dispose here: the native state lives as long as the process, and the GC
			// doesn't close it behind the script's back.
			GC.SuppressFinalize(lua);
			lua.Encoding = System.Text.Encoding.UTF8;
			lua.DoString(Prelude);
			Main = this;
		}

		public void BeginStaticLibs(string name)
		{
			PushTolua(lua, "lib");
			lua.PushString(name);
			PushFunction(ToLua.Collect);
			lua.Call(2, 1);
		}

		public void RegFunction(string name, LuaCSFunction func)
		{
			PushFunction(func);
			lua.SetField(-2, name);
		}

		public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
		{
			PushTolua(lua, "var");
			lua.PushCopy(-2);
			lua.PushString(name);
			PushFunction(get);
			PushFunction(set);
			lua.Call(4, 0);
		}

		public void EndStaticLibs()
		{
			lua.Pop(1);
		}

		public void DoFile(string fileName)
		{
			if (lua.DoFile(fileName))
			{
				ThrowTop();
			}
		}

		// Calls the script's global function with the arguments; a function the script doesn't
		// define is skipped.
		public void Call(string funcName, params object[] args)
		{
			if (lua.GetGlobal(funcName) != LuaType.Function)
			{
				lua.Pop(1);
				return;
			}
			foreach (object arg in args)
			{
				if (arg is string s) lua.PushString(s);
				else lua.PushInteger(Convert.ToInt64(arg));
			}
			if (lua.PCall(args.Length, 0, 0) != LuaStatus.OK)
			{
				ThrowTop();
			}
		}

		void ThrowTop()
		{
			string message = lua.ToString(-1);
			lua.Pop(1);
			throw new LuaException(message);
		}

		// Pushes a field of the prelude's tolua table.
		internal static void PushTolua(Lua lua, string field)
		{
			lua.GetField(LuaRegistry.Index, "tolua");
			lua.GetField(-1, field);
			lua.Remove(-2);
		}

		void PushFunction(LuaCSFunction func)
		{
			if (!functions.TryGetValue(func, out LuaFunction function))
			{
				functions[func] = function = new LuaFunction(func);
			}
			PushTolua(lua, "wrap");
			lua.PushCFunction(function);
			lua.Call(1, 1);
		}
	}

	public static class ToLua
	{
		// C# objects pushed to Lua, by the address of the userdata that stands for each.
		static readonly Dictionary<IntPtr, object> objects = new Dictionary<IntPtr, object>();

		public static void CheckArgsCount(IntPtr L, int count)
		{
			int top = Lua.FromIntPtr(L).GetTop();
			if (top != count)
			{
				throw new LuaException("expected " + count + " arguments, got " + top);
			}
		}

		public static string CheckString(IntPtr L, int stackPos)
		{
			Lua lua = Lua.FromIntPtr(L);
			if (!lua.IsString(stackPos))
			{
				throw ArgumentError(lua, stackPos, "string");
			}
			return lua.ToString(stackPos, false);
		}

		public static object CheckObject(IntPtr L, int stackPos, Type type)
		{
			object obj = ToObject(L, stackPos);
			if (!type.IsInstanceOfType(obj))
			{
				throw ArgumentError(Lua.FromIntPtr(L), stackPos, type.Name);
			}
			return obj;
		}

		// Unlike CheckObject, nil is taken, as null.
		public static object CheckUnityObject(IntPtr L, int stackPos, Type type)
		{
			return Lua.FromIntPtr(L).IsNil(stackPos) ? null : CheckObject(L, stackPos, type);
		}

		public static object ToObject(IntPtr L, int stackPos)
		{
			Lua lua = Lua.FromIntPtr(L);
			objects.TryGetValue(lua.IsUserData(stackPos) ? lua.ToUserData(stackPos) : IntPtr.Zero, out object obj);
			return obj;
		}

		// A full userdata whose metatable is the table registered for the object's type.
		public static void Push(IntPtr L, object obj)
		{
			Lua lua = Lua.FromIntPtr(L);
			if (obj == null)
			{
				lua.PushNil();
				return;
			}
			objects[lua.NewUserData(IntPtr.Size)] = obj;
			lua.GetField(LuaRegistry.Index, obj is IEnumerator ? "System.Collections.IEnumerator" : obj.GetType().FullName);
			lua.SetMetaTable(-2);
		}

		internal static int Collect(IntPtr L)
		{
			objects.Remove(Lua.FromIntPtr(L).ToUserData(1));
			return 0;
		}

		internal static LuaException ArgumentError(Lua lua, int stackPos, string expected)
		{
			return new LuaException("bad argument #" + stackPos + " (" + expected + " expected, got " + lua.TypeName(stackPos) + ")");
		}
	}

	public static class LuaDLL
	{
		public static double luaL_checknumber(IntPtr L, int stackPos)
		{
			Lua lua = Lua.FromIntPtr(L);
			if (!lua.IsNumber(stackPos))
			{
				throw ToLua.ArgumentError(lua, stackPos, "number");
			}
			return lua.ToNumber(stackPos);
		}

		public static void lua_pushinteger(IntPtr L, long n)
		{
			Lua.FromIntPtr(L).PushInteger(n);
		}

		public static void lua_pushboolean(IntPtr L, bool value)
		{
			Lua.FromIntPtr(L).PushBoolean(value);
		}

		public static void lua_pushstring(IntPtr L, string str)
		{
			Lua.FromIntPtr(L).PushString(str);
		}

		// Returns the marker and the message; the Lua closure around the wrapper raises the error.
		public static int toluaL_exception(IntPtr L, Exception e)
		{
			Lua lua = Lua.FromIntPtr(L);
			LuaState.PushTolua(lua, "marker");
			lua.PushString(e.Message);
			return 2;
		}
	}
}
