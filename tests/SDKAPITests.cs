/*
 * Drives SDKAPI from Lua as a game script does and checks what reaches the script, the console,
 * the files and the clipboard. Each Game.Start makes a fresh state that becomes LuaState.Main, so
 * callbacks land in that test's script.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SDKAPITests
{
	[Fact]
	public void InstanceReadsAssignsAndCompares()
	{
		Game.Start(@"
			local instance = SDKAPI.Instance
			assert(instance ~= nil and instance == SDKAPI.Instance)
			SDKAPI.Instance = nil
			assert(SDKAPI.Instance == nil)
			SDKAPI.Instance = instance
			assert(SDKAPI.Instance == instance)");
	}

	[Fact]
	public void InstallCheckIsStored()
	{
		Game.Start(@"
			assert(SDKAPI.IsU3dInstallWeixin() == false)
			SDKAPI.Instance:IniU3dInstallWeixin()
			assert(SDKAPI.Instance:getU3dInstallWeixin() == false)");
	}

	[Fact]
	public void LoginAndShareAnswersReachTheScript()
	{
		// The first two answers come from NativePlugin during the calls, and the last two come
		// from the script calling the callbacks itself. The order shows that each answer is
		// delivered at once.
		Game.Start(@"
			local answers = {}
			function OnWXLoginCallback(result) answers[#answers + 1] = 'login ' .. result end
			function OnWXShareCallback(result) answers[#answers + 1] = 'share ' .. result end
			SDKAPI.OnWXLogin()
			SDKAPI.OnWXShare(1, 'title', 'text', 'url')
			SDKAPI.Instance:OnWXLoginCallback('mine')
			SDKAPI.Instance:OnWXShareCallback('ours')
			assert(table.concat(answers, ',') == 'login fail,share fail,login mine,share ours', table.concat(answers, ','))");
	}

	[Fact]
	public void PaymentAndVoiceAreForwardedAndNothingIsPaid()
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		// Console output is captured and restored in finally, so a failing script doesn't leave
		// later tests writing into this buffer.
		Console.SetOut(output);
		try
		{
			Game.Start("SDKAPI.WxPay('order', 'sign') SDKAPI.Instance:HWPayEnd('a', 'b') SDKAPI.StartSpeech('voice', 2.5)");
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Equal("native: WxPay(order, sign) -> false\nnative: HWPayEnd(a, b) -> false\nnative: StartSpeech(voice, 2.5) -> false\n", output.ToString());
	}

	[Fact]
	public void MachineCodeIsSaved()
	{
		string code = Guid.NewGuid().ToString();
		Game.Start($"SDKAPI.Instance:SaveMachineCode('{code}')");
		Assert.Equal(code, File.ReadAllText(Path.Combine(Application.persistentDataPath, "MachineCode.txt")));
	}

	[Fact]
	public void CapturesArePngsOfTheirSize()
	{
		string screenFile = Path.Combine(Application.persistentDataPath, "ScreenCapture.png");
		File.Delete(screenFile);
		string file = Path.GetTempFileName();
		// MoveNext runs until it returns false, which takes CaptureByRect past its frame wait so
		// the file is written. The 40 by 30 rect must give a 40 by 30 PNG.
		Game.Start($@"
			assert(SDKAPI.ScreenCapture() == '{screenFile}')
			local e = SDKAPI.CaptureByRect(UnityEngine.Rect.New(2, 3, 40, 30), '{file}')
			while e:MoveNext() do end");
		BigGustave.Png screen = BigGustave.Png.Open(screenFile);
		BigGustave.Png rect = BigGustave.Png.Open(file);
		Assert.Equal((Screen.width, Screen.height, 40, 30), (screen.Width, screen.Height, rect.Width, rect.Height));
	}

	[Fact]
	public void GetIPv6ResolvesOrFails()
	{
		// Literal addresses resolve to themselves. Localhost may give either family, so only the
		// suffix is checked for it.
		Game.Start(@"
			assert(SDKAPI.GetIPv6('::1', '80') == '::1&&ipv6')
			assert(SDKAPI.GetIPv6('127.0.0.1', '80') == '127.0.0.1&&ipv4')
			assert(SDKAPI.GetIPv6('localhost', '80'):find('&&ipv'))
			assert(not pcall(SDKAPI.GetIPv6, 'no.such.host.invalid', '80'))");
	}

	[Fact]
	public void TextIsCopiedToTheClipboard()
	{
		Game.Start("SDKAPI.CopyTextToClipboard('copied')");
		Assert.Equal("copied", GUIUtility.systemCopyBuffer);
	}
}
