// Stand-in for the game's login server (HTTP) and game server (TCP), which can't be had: answers from
// services.json and accounts.json beside the program, and prints and keeps each line the game server gets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Web;
using System.Collections.Specialized;

namespace StubServer
{
	public class Servers : IDisposable
	{
		readonly int m_LoginPort;
		readonly int m_GamePort;
		readonly JsonObject m_Services;
		readonly JsonObject m_Accounts;
		readonly HttpListener m_Http = new HttpListener();
		readonly TcpListener m_Tcp;
		readonly List<TcpClient> m_Clients = new List<TcpClient>();
		readonly List<string> m_Received = new List<string>();

		Servers(int loginPort, int gamePort)
		{
			m_LoginPort = loginPort;
			m_GamePort = gamePort;
			m_Services = ReadJson("services.json");
			m_Accounts = ReadJson("accounts.json");
			m_Tcp = new TcpListener(IPAddress.Loopback, gamePort);
		}

		public static Servers Start(int loginPort, int gamePort)
		{
			Servers s = new Servers(loginPort, gamePort);
			s.m_Http.Prefixes.Add("http://127.0.0.1:" + loginPort + "/");
			s.m_Http.Start();
			s.m_Tcp.Start();
			Task.Run(s.ServeHttp);
			Task.Run(s.ServeGame);
			return s;
		}

		// The lines the game server got so far, a snapshot.
		public List<string> Received
		{
			get { lock (m_Received) return new List<string>(m_Received); }
		}

		public void Dispose()
		{
			m_Http.Close();
			m_Tcp.Stop();
			lock (m_Clients)
			{
				foreach (TcpClient c in m_Clients)
				{
					c.Close();
				}
			}
		}

		static JsonObject ReadJson(string file)
		{
			return JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, file))).AsObject();
		}

		async Task ServeHttp()
		{
			while (true)
			{
				HttpListenerContext ctx;
				try { ctx = await m_Http.GetContextAsync(); }
				catch (Exception) { return; }
				_ = Task.Run(() => Handle(ctx));
			}
		}

		void Handle(HttpListenerContext ctx)
		{
			HttpListenerResponse res = ctx.Response;
			try
			{
				string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
				NameValueCollection form = HttpUtility.ParseQueryString(body);
				string path = ctx.Request.Url.AbsolutePath;
				List<string> fields = new List<string>();
				foreach (string key in form.AllKeys)
				{
					fields.Add(key + "=" + form[key]);
				}
				Console.WriteLine("login server: " + ctx.Request.HttpMethod + " " + path + " " + string.Join(" ", fields));
				JsonObject answer = ctx.Request.HttpMethod == "POST" ? Answer(path, form) : null;
				if (answer == null)
				{
					res.StatusCode = 404;
					return;
				}
				byte[] bytes = Encoding.UTF8.GetBytes(answer.ToJsonString());
				res.ContentType = "application/json; charset=utf-8";
				res.OutputStream.Write(bytes, 0, bytes.Length);
			}
			catch (Exception e)
			{
				Console.WriteLine("login server: " + e.Message);
				res.StatusCode = 500;
			}
			finally
			{
				res.Close();
			}
		}

		JsonObject Answer(string path, NameValueCollection form)
		{
			switch (path)
			{
				case "/services":
					JsonNode list = form["regionid"] == null ? null : m_Services[form["regionid"]];
					if (list == null)
					{
						return new JsonObject { ["result"] = -1 };
					}
					string baseUrl = "http://127.0.0.1:" + m_LoginPort + "/";
					return new JsonObject { ["result"] = 0, ["services"] = list.DeepClone(),
						["billingBaseUrl"] = baseUrl + "billing/", ["loginBaseUrl"] = baseUrl };
				case "/login.php":
					JsonNode account = form["username"] == null ? null : m_Accounts[form["username"]];
					if (account == null)
					{
						return new JsonObject { ["status"] = -1 };
					}
					if ((string)account["password"] != form["password"])
					{
						return new JsonObject { ["status"] = -2 };
					}
					return User((string)account["userid"], form["username"]);
				case "/fastlogin.php":
					string device = form["deviceid"];
					if (string.IsNullOrEmpty(device))
					{
						return new JsonObject { ["status"] = -1 };
					}
					string hash = Convert.ToHexStringLower(SHA1.HashData(Encoding.UTF8.GetBytes(device)));
					return User("dev_" + hash.Substring(0, 8), device);
				case "/session/get":
					if (!IsService(form["serverid"]))
					{
						return new JsonObject { ["result"] = -1 };
					}
					return new JsonObject { ["result"] = 0, ["serverip"] = "127.0.0.1", ["serverport"] = m_GamePort,
						["sessionid"] = Guid.NewGuid().ToString("N"),
						["expiretime"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 3600 };
				default:
					return null;
			}
		}

		static JsonObject User(string userid, string username)
		{
			return new JsonObject { ["status"] = 0, ["user"] = new JsonObject { ["userid"] = userid, ["username"] = username } };
		}

		bool IsService(string serverid)
		{
			int id;
			if (!int.TryParse(serverid, out id))
			{
				return false;
			}
			foreach (KeyValuePair<string, JsonNode> region in m_Services)
			{
				foreach (JsonNode service in region.Value.AsArray())
				{
					if ((int)service["id"] == id)
					{
						return true;
					}
				}
			}
			return false;
		}

		async Task ServeGame()
		{
			while (true)
			{
				TcpClient client;
				try { client = await m_Tcp.AcceptTcpClientAsync(); }
				catch (Exception) { return; }
				lock (m_Clients) m_Clients.Add(client);
				_ = Task.Run(() => ReadLines(client));
			}
		}

		async Task ReadLines(TcpClient client)
		{
			string who = client.Client.RemoteEndPoint.ToString();
			Console.WriteLine("game server: " + who + " connected");
			try
			{
				StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
				string line;
				while ((line = await reader.ReadLineAsync()) != null)
				{
					Console.WriteLine("game server got: " + line);
					lock (m_Received) m_Received.Add(line);
				}
			}
			catch (Exception)
			{
			}
			lock (m_Clients) m_Clients.Remove(client);
			client.Close();
			Console.WriteLine("game server: " + who + " disconnected");
		}
	}
}
