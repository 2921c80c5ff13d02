/*
 * Lazily created singleton that keeps one TCP connection and writes each command as a single UTF-8
 * text line ending in "\n". Connect always drops any previous connection first and waits up to
 * three seconds for the new one. While there is no connection, Send drops lines with a warning.
 */
using UnityEngine;
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

// The connection to the game server: one text line per command, "Name arg arg...".
public class NetSender {

	private static NetSender m_Instance;

	private TcpClient m_Client;
	private StreamWriter m_Writer;

	public static NetSender Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new NetSender();
			}
			return m_Instance;
		}
	}

	public bool Connect(string ip, int port)
	{
		Close();

		TcpClient client = new TcpClient();
		try
		{
			// Wait(3000) blocks the calling thread for up to 3 seconds. Connection errors arrive
			// wrapped in an AggregateException, which is why the handler below uses
			// GetBaseException.
			if (!client.ConnectAsync(ip, port).Wait(3000))
			{
				Utility.DebugLogError("NetSender connect to " + ip + ":" + port + " timed out", null);
				client.Close();
				return false;
			}
		}
		catch (Exception e)
		{
			Utility.DebugLogError("NetSender connect to " + ip + ":" + port + " failed: " + e.GetBaseException().Message, null);
			client.Close();
			return false;
		}

		m_Client = client;
		// UTF8Encoding(false) writes no byte-order mark, so the first line the server reads starts
		// with the command name.
		m_Writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false));
		// Forces "\n" instead of the platform's default line ending.
		m_Writer.NewLine = "\n";
		return true;
	}

	public void Close()
	{
		if (m_Client != null)
		{
			m_Client.Close();
		}
		// Clearing m_Writer is what makes Send drop commands until the next successful Connect.
		m_Client = null;
		m_Writer = null;
	}

	public void SendCheckSessionID(string sessionID)
	{
		Send("SendCheckSessionID", sessionID);
	}

	public void SendBuyEnergyCmd()
	{
		Send("SendBuyEnergyCmd");
	}

	public void SendContSignReceiveCmd(int index)
	{
		Send("SendContSignReceiveCmd", index);
	}

	public void SendVipGiftReceiveCmd(int index)
	{
		Send("SendVipGiftReceiveCmd", index);
	}

	public void SendNormalActGetRewardCmd(int actID, int index)
	{
		Send("SendNormalActGetRewardCmd", actID, index);
	}

	public void SendStageSweepCmd(int stageID, int isBigStage, int times, int actID, int actItemID)
	{
		Send("SendStageSweepCmd", stageID, isBigStage, times, actID, actItemID);
	}

	private void Send(params object[] parts)
	{
		// Parts are joined as they are, with single spaces. Example: ("SendStageSweepCmd", 101, 1,
		// 5, 0, 0) becomes "SendStageSweepCmd 101 1 5 0 0".
		string line = string.Join(" ", parts);
		if (m_Writer == null)
		{
			Utility.DebugLogWarning("NetSender not connected, dropped: " + line);
			return;
		}

		try
		{
			m_Writer.WriteLine(line);
			// Flushing after each line sends the command at once instead of leaving it in the
			// writer's buffer.
			m_Writer.Flush();
		}
		catch (Exception e)
		{
			Utility.DebugLogError("NetSender send failed: " + e.Message, null);
			// A failed write closes the connection, so every later command is dropped until
			// Connect succeeds again.
			Close();
		}
	}
}
