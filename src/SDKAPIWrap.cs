/// <summary>
/// Publishes SDKAPI's members to Lua as a static table named SDKAPI, filled by Register between
/// BeginStaticLibs and EndStaticLibs. Each callback follows one pattern: check the exact number of
/// Lua arguments, read them off the stack by position, call SDKAPI, push any result and return how
/// many values were pushed. Instance members expect the SDKAPI object as the first argument, so
/// their counts include it and their own arguments start at slot 2, while static members read from
/// slot 1. The Instance property gives Lua that object, and exceptions become Lua errors.
/// </summary>
public class SDKAPIWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginStaticLibs("SDKAPI");
		L.RegFunction("getU3dInstallWeixin", getU3dInstallWeixin);
		L.RegFunction("IsU3dInstallWeixin", IsU3dInstallWeixin);
		L.RegFunction("IniU3dInstallWeixin", IniU3dInstallWeixin);
		L.RegFunction("OnWXLogin", OnWXLogin);
		L.RegFunction("LoginSuccessAndroid", LoginSuccessAndroid);
		L.RegFunction("OnWXShare", OnWXShare);
		L.RegFunction("WxPay", WxPay);
		L.RegFunction("AppleInterface", AppleInterface);
		L.RegFunction("AppleInterfaceSdk", AppleInterfaceSdk);
		L.RegFunction("appleyPayEnd", appleyPayEnd);
		L.RegFunction("HWPayEnd", HWPayEnd);
		L.RegFunction("SaveMachineCode", SaveMachineCode);
		L.RegFunction("OnWXLoginCallback", OnWXLoginCallback);
		L.RegFunction("OnWXShareCallback", OnWXShareCallback);
		L.RegFunction("ScreenCapture", ScreenCapture);
		L.RegFunction("CaptureByRect", CaptureByRect);
		L.RegFunction("PlaySpeech", PlaySpeech);
		L.RegFunction("StartSpeech", StartSpeech);
		L.RegFunction("StopSpeech", StopSpeech);
		L.RegFunction("RecordStartRequest", RecordStartRequest);
		L.RegFunction("RecordStopRequest", RecordStopRequest);
		L.RegFunction("RecordStartPlayRequest", RecordStartPlayRequest);
		L.RegFunction("RecordStopPlayRequest", RecordStopPlayRequest);
		L.RegFunction("GetIPv6", GetIPv6);
		L.RegFunction("CopyTextToClipboard", CopyTextToClipboard);
		L.RegFunction("HWPay", HWPay);
		// Binding op_Equality as the __eq metamethod makes Lua's == on wrapped objects use
		// UnityEngine.Object equality instead of userdata identity.
		L.RegFunction("__eq", op_Equality);
		// Instance is registered as a property: get_Instance runs when Lua reads SDKAPI.Instance
		// and set_Instance when Lua assigns to it.
		L.RegVar("Instance", get_Instance, set_Instance);
		L.EndStaticLibs();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int getU3dInstallWeixin(System.IntPtr L)
	{
		try
		{
			// The count of 1 is the SDKAPI object alone, so Lua must call this with method syntax,
			// for example SDKAPI.Instance:getU3dInstallWeixin(), or pass the object explicitly.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			SDKAPI obj = (SDKAPI)LuaInterface.ToLua.CheckObject(L, 1, typeof(SDKAPI));
			bool result = obj.getU3dInstallWeixin();
			LuaInterface.LuaDLL.lua_pushboolean(L, result);
			// Returning 1 tells Lua that exactly one value, the pushed boolean, is the call's
			// result.
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int IsU3dInstallWeixin(System.IntPtr L)
	{
		try
		{
			// Unlike getU3dInstallWeixin this is a static member, so it takes no object and any
			// argument at all fails the count check.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			bool result = SDKAPI.IsU3dInstallWeixin();
			LuaInterface.LuaDLL.lua_pushboolean(L, result);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int IniU3dInstallWeixin(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			SDKAPI obj = (SDKAPI)LuaInterface.ToLua.CheckObject(L, 1, typeof(SDKAPI));
			obj.IniU3dInstallWeixin();
			// Returning 0 means the Lua caller receives no results from this call.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnWXLogin(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			SDKAPI.OnWXLogin();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int LoginSuccessAndroid(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			SDKAPI.LoginSuccessAndroid();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnWXShare(System.IntPtr L)
	{
		try
		{
			// Four arguments in order: a Lua number truncated to int (2.8 becomes 2), then three
			// strings read from slots 2 to 4.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string arg2 = LuaInterface.ToLua.CheckString(L, 3);
			string arg3 = LuaInterface.ToLua.CheckString(L, 4);
			SDKAPI.OnWXShare(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int WxPay(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// WxPay is static, so no object is expected and the two strings come from slots 1 and
			// 2.
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			SDKAPI.WxPay(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int AppleInterface(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			SDKAPI.AppleInterface(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int AppleInterfaceSdk(System.IntPtr L)
	{
		try
		{
			// Three slots for two strings because slot 1 holds the SDKAPI object, so the strings
			// are read from slots 2 and 3.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			SDKAPI obj = (SDKAPI)LuaInterface.ToLua.CheckObject(L, 1, typeof(SDKAPI));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			obj.AppleInterfaceSdk(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int appleyPayEnd(System.IntPtr L)
	{
		try
		{
			// Same layout as AppleInterfaceSdk: object first, then two strings.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			SDKAPI obj = (SDKAPI)LuaInterface.ToLua.CheckObject(L, 1, typeof(SDKAPI));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			obj.appleyPayEnd(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int HWPayEnd(System.IntPtr L)
	{
		try
		{
			// HWPayEnd is an instance member while HWPay below is static, so this one needs the
			// object in slot 1 and three arguments in total.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			SDKAPI obj = (SDKAPI)LuaInterface.ToLua.CheckObject(L, 1, typeof(SDKAPI));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			obj.HWPayEnd(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SaveMachineCode(System.IntPtr L)
	{
		try
		{
			// Slot 1 is the object and slot 2 the single string handed to SaveMachineCode.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SDKAPI obj = (SDKAPI)LuaInterface.ToLua.CheckObject(L, 1, typeof(SDKAPI));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.SaveMachineCode(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnWXLoginCallback(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// The object comes first even though Lua is passing a callback payload; the string in
			// slot 2 is the only value forwarded.
			SDKAPI obj = (SDKAPI)LuaInterface.ToLua.CheckObject(L, 1, typeof(SDKAPI));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.OnWXLoginCallback(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnWXShareCallback(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SDKAPI obj = (SDKAPI)LuaInterface.ToLua.CheckObject(L, 1, typeof(SDKAPI));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.OnWXShareCallback(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ScreenCapture(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			string result = SDKAPI.ScreenCapture();
			// The string from ScreenCapture is pushed as the single Lua result.
			LuaInterface.LuaDLL.lua_pushstring(L, result);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CaptureByRect(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Rect is a value type, so this cast unboxes the object CheckObject returns into a
			// local copy.
			UnityEngine.Rect arg0 = (UnityEngine.Rect)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.Rect));
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			System.Collections.IEnumerator result = SDKAPI.CaptureByRect(arg0, arg1);
			// The IEnumerator is pushed to Lua as an object and is not advanced here; stepping it
			// is left to whoever receives it.
			LuaInterface.ToLua.Push(L, result);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PlaySpeech(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			// The number is truncated to int, so 1.9 arrives as 1 and -1.9 as -1.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			SDKAPI.PlaySpeech(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int StartSpeech(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			// The double is narrowed to float, which can lose precision but keeps the fraction,
			// unlike the int casts elsewhere in this class.
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			SDKAPI.StartSpeech(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int StopSpeech(System.IntPtr L)
	{
		try
		{
			// No arguments are accepted; a call with any value fails the count check before
			// StopSpeech runs.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			SDKAPI.StopSpeech();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int RecordStartRequest(System.IntPtr L)
	{
		try
		{
			// Recording requests are instance members, so the object occupies slot 1 and the
			// string slot 2.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SDKAPI obj = (SDKAPI)LuaInterface.ToLua.CheckObject(L, 1, typeof(SDKAPI));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.RecordStartRequest(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int RecordStopRequest(System.IntPtr L)
	{
		try
		{
			// Only the object is expected here; any extra argument fails the count check.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			SDKAPI obj = (SDKAPI)LuaInterface.ToLua.CheckObject(L, 1, typeof(SDKAPI));
			obj.RecordStopRequest();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int RecordStartPlayRequest(System.IntPtr L)
	{
		try
		{
			// Same layout as RecordStartRequest: object in slot 1, string in slot 2.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SDKAPI obj = (SDKAPI)LuaInterface.ToLua.CheckObject(L, 1, typeof(SDKAPI));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.RecordStartPlayRequest(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int RecordStopPlayRequest(System.IntPtr L)
	{
		try
		{
			// Like RecordStopRequest, the object is the only accepted argument.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			SDKAPI obj = (SDKAPI)LuaInterface.ToLua.CheckObject(L, 1, typeof(SDKAPI));
			obj.RecordStopPlayRequest();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetIPv6(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			// Both strings go to GetIPv6 and its string result is pushed back as one value.
			string result = SDKAPI.GetIPv6(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, result);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CopyTextToClipboard(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// The single string is read from slot 1 because CopyTextToClipboard is static and
			// takes no object.
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			SDKAPI.CopyTextToClipboard(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int HWPay(System.IntPtr L)
	{
		try
		{
			// HWPay is static, unlike HWPayEnd, so its two strings start at slot 1.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			SDKAPI.HWPay(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject reads the slots without a type check; if either value is not a
			// UnityEngine.Object the cast throws and the catch turns that into a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// This == is UnityEngine.Object's overloaded operator, which also treats a destroyed
			// object as equal to null, rather than a plain reference comparison.
			bool result = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, result);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Instance(System.IntPtr L)
	{
		try
		{
			// A property getter takes no argument check; the cast to UnityEngine.Object selects
			// the Push overload for Unity objects.
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)SDKAPI.Instance);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Instance(System.IntPtr L)
	{
		try
		{
			// A property setter finds the target in slot 1 and the new value in slot 2, so the
			// value is read from index 2 and CheckUnityObject requires it to be an SDKAPI.
			SDKAPI arg0 = (SDKAPI)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(SDKAPI));
			// The assignment runs only after the check succeeds, so a rejected value leaves the
			// previous Instance in place for later reads.
			SDKAPI.Instance = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
