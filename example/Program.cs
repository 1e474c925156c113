// The host's part, as Unity plays it for the game: a Lua state with every wrapper bound, the
// SDKAPI instance, the script given on the command line, then frames while any remote is
// connected. A Lua error ends it with exit code 1.
using System;
using System.Threading;
using LuaInterface;

LuaState L = new LuaState();
LuaBinder.Bind(L);
SDKAPI.Instance = new SDKAPI();
try
{
	L.DoFile(args[0]);
	while (SocketManagerAPI.Update())
	{
		Thread.Sleep(20);
	}
}
catch (LuaException e)
{
	Console.Error.WriteLine(e.Message);
	return 1;
}
return 0;
