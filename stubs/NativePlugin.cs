// Stand-in for the phone's native side that the game's native plugin reaches: the WeChat SDK,
// Apple and Huawei billing, the microphone and the speaker. It prints what it was asked and
// answers as a phone without WeChat: every call answers false (not installed, nothing paid), and
// login and share are answered with a failure through SDKAPI.Instance.
public static class NativePlugin
{
	public const string Failed = "fail";

	public static bool Call(string method, params object[] args)
	{
		System.Console.WriteLine("native: " + method + "(" + string.Join(", ", args) + ") -> false");
		if (method == "OnWXLogin")
		{
			SDKAPI.Instance.OnWXLoginCallback(Failed);
		}
		else if (method == "OnWXShare")
		{
			SDKAPI.Instance.OnWXShareCallback(Failed);
		}
		return false;
	}
}
