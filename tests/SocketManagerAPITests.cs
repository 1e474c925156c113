/*
 * Tests SocketManagerAPI against loopback servers from Listen, with Game.Frames pumping Update so
 * that received frames reach the script's OnSocketData. The statuses 0 to 3 are OK, UnknownRemote,
 * NetworkError and NotConnected.
 */
using System;
using System.Buffers.Binary;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

public class SocketManagerAPITests
{
	// A listener on 127.0.0.1 that hands its first connection to serve.
	static Task Listen(Action<NetworkStream> serve, out int port)
	{
		// Port 0 lets the system pick a free port, which is read back once the listener has
		// started.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		port = ((IPEndPoint)listener.LocalEndpoint).Port;
		return Task.Run(() =>
		{
			using TcpClient client = listener.AcceptTcpClient();
			listener.Stop();
			serve(client.GetStream());
		});
	}

	[Fact]
	public void FramesGoThroughAnEchoAndBack()
	{
		// The echo sends the frames back a byte at a time, so that they arrive split.
		Listen(stream =>
		{
			// ReadByte returns -1 once the client has closed, which ends the echo.
			for (int b; (b = stream.ReadByte()) >= 0; stream.Flush())
			{
				stream.WriteByte((byte)b);
			}
		}, out int port);
		// The second frame closes the remote inside OnSocketData, so Update finds no link and
		// Frames stops. The é in 'héllo' takes two bytes, which tests the UTF-8 length.
		var L = Game.Start($@"
			got = {{}}
			function OnSocketData(id, cmd, seq, data)
				got[#got + 1] = table.concat({{id, cmd, seq, data}}, ' ')
				if #got == 2 then assert(SocketManagerAPI.CloseRemote('game') == 0) end
			end
			assert(SocketManagerAPI.SetRemoteInfo('127.0.0.1', {port}, 'game') == 0)
			assert(SocketManagerAPI.ConnectRemote('game') == 0)
			assert(SocketManagerAPI.SendData('game', 3, 4, 'héllo') == 0)
			assert(SocketManagerAPI.SendData('game', 5, 6, '') == 0)");
		Game.Frames();
		Game.Run(L, "assert(got[1] == 'game 3 4 héllo' and got[2] == 'game 5 6 ', table.concat(got, ','))");
	}

	[Fact]
	public async Task HeartbeatIsSentAndSilenceIsNotified()
	{
		// Holds one heartbeat frame: length 12, cmd 0, seq 9 and 'head', which is head 'he' joined
		// to body 'ad'.
		byte[] heartbeat = new byte[16];
		Task server = Listen(stream =>
		{
			stream.ReadExactly(heartbeat);
			// Waiting on one more byte keeps the connection open but silent, so LastHeard stays at
			// connect time.
			stream.ReadByte();
		}, out int port);
		var L = Game.Start($@"
			notices = {{}}
			function OnSocketData(id, cmd, seq, data)
				notices[#notices + 1] = table.concat({{id, cmd, seq, data}}, ' ')
			end
			SocketManagerAPI.SetRemoteHeartbeatInfo(1, 9, 'he', 'ad')
			SocketManagerAPI.SetRemoteTimeoutNotify(1, 'silent')
			SocketManagerAPI.SetRemoteInfo('localhost', {port}, 'game')
			assert(SocketManagerAPI.ConnectRemote('game') == 0)");
		// One silence of 1.5 s: the heartbeat due after 1 s and a single notice.
		Game.Frames(75);
		// The heartbeat and timeout settings are static, so they are switched off before later
		// tests run.
		SocketManagerAPI.SetRemoteHeartbeatInfo(0, 0, "", "");
		SocketManagerAPI.SetRemoteTimeoutNotify(0, "");
		Game.Run(L, "SocketManagerAPI.CloseRemote('game') assert(#notices == 1 and notices[1] == 'game 0 0 silent', table.concat(notices, ','))");
		await server.WaitAsync(TimeSpan.FromSeconds(5));
		Assert.Equal((12u, 0u, 9u, "head"), (BinaryPrimitives.ReadUInt32BigEndian(heartbeat), BinaryPrimitives.ReadUInt32BigEndian(heartbeat.AsSpan(4)), BinaryPrimitives.ReadUInt32BigEndian(heartbeat.AsSpan(8)), System.Text.Encoding.UTF8.GetString(heartbeat, 12, 4)));
	}

	[Fact]
	public void TalkDataReachesTheScriptWithoutTheNetwork()
	{
		// GenTalkData calls OnSocketData at once and gives Lua no results, so select('#', ...) is
		// zero.
		Game.Start(@"
			function OnSocketData(id, cmd, seq, data) got = table.concat({id, cmd, seq, data}, ' ') end
			assert(select('#', SocketManagerAPI.GenTalkData('chat', 7, 8, 'hi')) == 0)
			assert(got == 'chat 7 8 hi', got)");
	}

	[Fact]
	public void FailuresReturnTheirStatus()
	{
		// A port that was listened on and then freed, so connecting to it is refused.
		TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		int refused = ((IPEndPoint)closed.LocalEndpoint).Port;
		closed.Stop();
		Listen(stream => stream.ReadByte(), out int port);
		// After the close, 'game' has no link, so SendData and a second CloseRemote both return 3.
		Game.Start($@"
			assert(SocketManagerAPI.ConnectRemote('nobody') == 1)
			SocketManagerAPI.SetRemoteInfo('127.0.0.1', {refused}, 'refused')
			assert(SocketManagerAPI.ConnectRemote('refused') == 2)
			assert(SocketManagerAPI.SendData('refused', 1, 1, 'x') == 3)
			SocketManagerAPI.SetRemoteInfo('127.0.0.1', {port}, 'game')
			assert(SocketManagerAPI.ConnectRemote('game') == 0)
			assert(SocketManagerAPI.CloseRemote('game') == 0)
			assert(SocketManagerAPI.SendData('game', 1, 1, 'x') == 3)
			assert(SocketManagerAPI.CloseRemote('game') == 3)");
	}
}
