using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LuaInterface;

/// <summary>
/// The game's TCP connections to its servers, by remote id. A frame is a 4-byte big-endian length
/// of what follows, then 4-byte cmd, 4-byte seq and UTF-8 data. Frames received are handed to the
/// script's OnSocketData(id, cmd, seq, data) by Update, on the script's thread.
/// </summary>
public static class SocketManagerAPI
{
	public const int OK = 0;
	public const int UnknownRemote = 1;
	public const int NetworkError = 2;
	public const int NotConnected = 3;

	class Link
	{
		public TcpClient Client;
		public volatile bool Open = true;
		public long LastHeard, LastBeat, Notified = -1;
	}

	static readonly Dictionary<string, (string Host, int Port)> remotes = new Dictionary<string, (string, int)>();
	static readonly Dictionary<string, Link> links = new Dictionary<string, Link>();
	static readonly ConcurrentQueue<(string, uint, uint, string)> received = new ConcurrentQueue<(string, uint, uint, string)>();
	static int heartbeatSeconds, timeoutSeconds;
	static uint heartbeatSeq;
	static string heartbeatData, timeoutBody;

	public static int SetRemoteInfo(string strHost, int nPort, string strId)
	{
		remotes[strId] = (strHost, nPort);
		return OK;
	}

	public static int SetRemoteHeartbeatInfo(int nDuration, uint nSeq, string head, string body)
	{
		heartbeatSeconds = nDuration;
		heartbeatSeq = nSeq;
		heartbeatData = head + body;
		return OK;
	}

	public static int SetRemoteTimeoutNotify(int nTimeOut, string body)
	{
		timeoutSeconds = nTimeOut;
		timeoutBody = body;
		return OK;
	}

	public static int ConnectRemote(string strId)
	{
		if (!remotes.TryGetValue(strId, out var remote))
		{
			return UnknownRemote;
		}
		CloseRemote(strId);
		Link link = new Link { LastHeard = Environment.TickCount64, LastBeat = Environment.TickCount64 };
		try
		{
			link.Client = new TcpClient(remote.Host, remote.Port);
		}
		catch (SocketException)
		{
			return NetworkError;
		}
		links[strId] = link;
		new Thread(() => Receive(strId, link)) { IsBackground = true }.Start();
		return OK;
	}

	public static int SendData(string strId, uint nCmd, uint nSeq, string data)
	{
		if (!links.TryGetValue(strId, out Link link) || !link.Open)
		{
			return NotConnected;
		}
		byte[] body = Encoding.UTF8.GetBytes(data);
		byte[] frame = new byte[12 + body.Length];
		WriteUInt(frame, 0, (uint)(8 + body.Length));
		WriteUInt(frame, 4, nCmd);
		WriteUInt(frame, 8, nSeq);
		body.CopyTo(frame, 12);
		try
		{
			link.Client.GetStream().Write(frame, 0, frame.Length);
		}
		catch (IOException)
		{
			return NetworkError;
		}
		return OK;
	}

	public static int CloseRemote(string strId)
	{
		if (!links.Remove(strId, out Link link))
		{
			return NotConnected;
		}
		link.Open = false;
		link.Client.Close();
		return OK;
	}

	// Hands the frame to the script as if remote strId had sent it; received frames and timeout
	// notices reach the script through here too.
	public static void GenTalkData(string strId, uint nCmd, uint nSeq, string data)
	{
		LuaState.Main.Call("OnSocketData", strId, nCmd, nSeq, data);
	}

	/// <summary>
	/// One frame of the game: hands the frames received to the script, sends the heartbeats that
	/// are due and tells the script of remotes silent for the timeout. Returns whether any remote
	/// is still connected.
	/// </summary>
	public static bool Update()
	{
		// Closed links go first, so that their last frames are still handed on below.
		foreach (var pair in links)
		{
			if (!pair.Value.Open)
			{
				links.Remove(pair.Key);
			}
		}
		while (received.TryDequeue(out var frame))
		{
			GenTalkData(frame.Item1, frame.Item2, frame.Item3, frame.Item4);
		}
		long now = Environment.TickCount64;
		foreach (var pair in new List<KeyValuePair<string, Link>>(links))
		{
			Link link = pair.Value;
			if (heartbeatSeconds > 0 && now - link.LastBeat >= heartbeatSeconds * 1000L)
			{
				link.LastBeat = now;
				SendData(pair.Key, 0, heartbeatSeq, heartbeatData);
			}
			long heard = link.LastHeard;
			if (timeoutSeconds > 0 && now - heard >= timeoutSeconds * 1000L && link.Notified != heard)
			{
				link.Notified = heard;
				GenTalkData(pair.Key, 0, 0, timeoutBody);
			}
		}
		return links.Count > 0;
	}

	static void Receive(string strId, Link link)
	{
		try
		{
			NetworkStream stream = link.Client.GetStream();
			byte[] length = new byte[4];
			while (link.Open)
			{
				stream.ReadExactly(length);
				byte[] frame = new byte[ReadUInt(length, 0)];
				stream.ReadExactly(frame);
				link.LastHeard = Environment.TickCount64;
				received.Enqueue((strId, ReadUInt(frame, 0), ReadUInt(frame, 4), Encoding.UTF8.GetString(frame, 8, frame.Length - 8)));
			}
		}
		catch (Exception)
		{
		}
		link.Open = false;
	}

	static void WriteUInt(byte[] buffer, int offset, uint value)
	{
		System.Buffers.Binary.BinaryPrimitives.WriteUInt32BigEndian(buffer.AsSpan(offset), value);
	}

	static uint ReadUInt(byte[] buffer, int offset)
	{
		return System.Buffers.Binary.BinaryPrimitives.ReadUInt32BigEndian(buffer.AsSpan(offset));
	}
}
