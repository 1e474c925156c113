/*
 * Passes the script's device requests to NativePlugin.Call by method name with the same arguments,
 * and brings answers back. OnWXLoginCallback and OnWXShareCallback call the script global of the
 * same name on LuaState.Main. The machine code, screen captures, host lookup and clipboard are
 * handled in managed code instead, with files under Application.persistentDataPath.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using LuaInterface;
using UnityEngine;

/// <summary>
/// The game's bridge to the phone: WeChat login, share and pay, Apple and Huawei payments, voice,
/// screen capture, the IPv6 lookup and the clipboard. Native work goes to the native plugin, and
/// its answers come back to the script's global functions of the same name.
/// </summary>
public class SDKAPI : MonoBehaviour
{
	/// <summary>
	/// The host sets this before scripts run. NativePlugin answers login and share through it, so
	/// it must not be null when OnWXLogin or OnWXShare is called.
	/// </summary>
	public static SDKAPI Instance;

	/// <summary>
	/// Cached result of the install check; it stays false until IniU3dInstallWeixin runs.
	/// </summary>
	bool installWeixin;

	public static bool IsU3dInstallWeixin()
	{
		return NativePlugin.Call("IsU3dInstallWeixin");
	}

	public void IniU3dInstallWeixin()
	{
		installWeixin = IsU3dInstallWeixin();
	}

	public bool getU3dInstallWeixin()
	{
		return installWeixin;
	}

	public static void OnWXLogin()
	{
		NativePlugin.Call("OnWXLogin");
	}

	public static void LoginSuccessAndroid()
	{
		NativePlugin.Call("LoginSuccessAndroid");
	}

	public static void OnWXShare(int type, string title, string text, string url)
	{
		NativePlugin.Call("OnWXShare", type, title, text, url);
	}

	public static void WxPay(string arg0, string arg1)
	{
		NativePlugin.Call("WxPay", arg0, arg1);
	}

	public static void AppleInterface(string arg0, string arg1)
	{
		NativePlugin.Call("AppleInterface", arg0, arg1);
	}

	public void AppleInterfaceSdk(string arg0, string arg1)
	{
		NativePlugin.Call("AppleInterfaceSdk", arg0, arg1);
	}

	public void appleyPayEnd(string arg0, string arg1)
	{
		NativePlugin.Call("appleyPayEnd", arg0, arg1);
	}

	public static void HWPay(string arg0, string arg1)
	{
		NativePlugin.Call("HWPay", arg0, arg1);
	}

	public void HWPayEnd(string arg0, string arg1)
	{
		NativePlugin.Call("HWPayEnd", arg0, arg1);
	}

	public void SaveMachineCode(string code)
	{
		// Overwrites any code saved before.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "MachineCode.txt"), code);
	}

	public void OnWXLoginCallback(string result)
	{
		LuaState.Main.Call("OnWXLoginCallback", result);
	}

	public void OnWXShareCallback(string result)
	{
		LuaState.Main.Call("OnWXShareCallback", result);
	}

	public static string ScreenCapture()
	{
		const string file = "ScreenCapture.png";
		UnityEngine.ScreenCapture.CaptureScreenshot(file);
		// The capture is written under persistentDataPath by its relative name, so this is the
		// path of the written file.
		return Path.Combine(Application.persistentDataPath, file);
	}

	public static IEnumerator CaptureByRect(Rect rect, string file)
	{
		// The first MoveNext stops here and the second reads the pixels and writes the file, so
		// nothing is written unless the enumerator is stepped to its end.
		yield return new WaitForEndOfFrame();
		// The casts cut fractions off: a rect 40.7 wide gives a texture 40 pixels wide.
		Texture2D texture = new Texture2D((int)rect.width, (int)rect.height);
		texture.ReadPixels(rect, 0, 0);
		texture.Apply();
		File.WriteAllBytes(file, texture.EncodeToPNG());
	}

	public static void PlaySpeech(string file, int arg1)
	{
		NativePlugin.Call("PlaySpeech", file, arg1);
	}

	public static void StartSpeech(string file, float seconds)
	{
		NativePlugin.Call("StartSpeech", file, seconds);
	}

	public static void StopSpeech()
	{
		NativePlugin.Call("StopSpeech");
	}

	public void RecordStartRequest(string file)
	{
		NativePlugin.Call("RecordStartRequest", file);
	}

	public void RecordStopRequest()
	{
		NativePlugin.Call("RecordStopRequest");
	}

	public void RecordStartPlayRequest(string file)
	{
		NativePlugin.Call("RecordStartPlayRequest", file);
	}

	public void RecordStopPlayRequest()
	{
		NativePlugin.Call("RecordStopPlayRequest");
	}

	// The address to connect to and its family, e.g. "::1&&ipv6"; an IPv6 address wins.
	public static string GetIPv6(string host, string port)
	{
		// OrderBy is stable and false sorts first, so the first IPv6 address wins, else the first
		// address returned. A host that doesn't resolve throws, which the script gets as a Lua
		// error.
		IPAddress address = Dns.GetHostAddresses(host).OrderBy(a => a.AddressFamily != AddressFamily.InterNetworkV6).First();
		return address + (address.AddressFamily == AddressFamily.InterNetworkV6 ? "&&ipv6" : "&&ipv4");
	}

	public static void CopyTextToClipboard(string text)
	{
		GUIUtility.systemCopyBuffer = text;
	}
}
