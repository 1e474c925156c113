using System.IO;
using System.Threading;
using LuaInterface;
using Xunit;

// SocketManagerAPI, SDKAPI.Instance and the main Lua state are the game's one of each.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does and runs Lua through it; a failed assert is a LuaException.
/// </summary>
static class Game
{
	public static LuaState Start(string code)
	{
		LuaState L = new LuaState();
		LuaBinder.Bind(L);
		SDKAPI.Instance = new SDKAPI();
		Run(L, code);
		return L;
	}

	public static void Run(LuaState L, string code)
	{
		string file = Path.GetTempFileName();
		File.WriteAllText(file, code);
		L.DoFile(file);
	}

	// Frames of 20 ms, as the example runs them, until no remote is connected or the count is run.
	public static void Frames(int count = 250)
	{
		for (int i = 0; i < count && SocketManagerAPI.Update(); i++)
		{
			Thread.Sleep(20);
		}
	}
}
