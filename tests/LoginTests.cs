/*
 * Exercises the login screen end to end against stub HTTP and game servers on local ports. Build
 * makes a fresh scene with the login UI's labels and buttons set by reflection while it is
 * inactive, so activation starts with them in place; WWW requests are real, so Until pumps frames
 * with short sleeps until a condition holds. SDK calls are seen only as lines in Scene.Log, and
 * SDK replies are injected by Msg as JSON messages to Globals. Dispose closes the connection and
 * servers and resets static SDK and quit state, which outlives each test instance.
 */
using System;
using System.Collections;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using StubServer;
using UnityEngine;
using Xunit;

// The login screen and the SDK portal, in the scene example/Program.cs builds, against the stub servers.
public class LoginTests : IDisposable
{
	/// <summary>
	/// Every static call through the Java portal class is logged with this prefix; the tests count
	/// lines that carry it or strip it off.
	/// </summary>
	const string Portal = "AndroidJavaClass com.syvolor.minisdk.CommonSDKPortal.CallStatic ";
	Globals m_G;
	LoginUI m_Login;
	GameObject m_Reconnect;
	Servers m_Srv;
	int m_Port = FreePort(), m_GamePort;

	// Two free ports, told apart: a port let go may be handed out again.
	public LoginTests()
	{
		do m_GamePort = FreePort(); while (m_GamePort == m_Port);
	}

	static int FreePort()
	{
		// Port 0 lets the OS pick an unused port, which is read back and released so the servers
		// can bind it.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	static T Add<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	static GameObject Prefab(string path)
	{
		GameObject go = new GameObject(path);
		go.SetActive(false);
		// Registered under its path so a load by that path finds it.
		Resources.Register(path, go);
		return go;
	}

	void Build(bool serve = true)
	{
		m_G = Scene.New();
		if (serve)
		{
			m_Srv = Servers.Start(m_Port, m_GamePort);
		}
		GameObject anchor = new GameObject("Anchor");
		m_Reconnect = m_G.GUIListener.reconnectUI = new GameObject("ReconnectUI");
		Prefab("GUI/ServiceSelectUI").AddComponent<ServiceSelectUI>();
		Prefab("GUI/Panel-Loading").AddComponent<UILabel>();
		GameObject go = new GameObject("LoginUI");
		go.SetActive(false);
		go.transform.parent = anchor.transform;
		m_Login = go.AddComponent<LoginUI>();
		m_Login.url = "127.0.0.1:" + m_Port;
		foreach (string f in new[] { "serviceBtnLabel", "nameLabel", "quickGameLabel", "enterGameLabel", "loginSiglLabel", "logoutLabel" })
		{
			// The names must match LoginUI's public fields exactly: GetField returns null for an
			// unknown name and SetValue on null throws.
			typeof(LoginUI).GetField(f).SetValue(m_Login, Add<UILabel>(go, f));
		}
		foreach (string f in new[] { "logoutBtn", "fasterGameBtn", "enterGameBtn", "loginBtn" })
		{
			typeof(LoginUI).GetField(f).SetValue(m_Login, Add<UIButton>(go, f));
		}
		m_G.GUIListener.loginUI = m_Login;
		// Activated last, so its start-up sees every field set; the service list is then requested
		// with no further call, which is what Ready waits for.
		go.SetActive(true);
	}

	// WWW is real HTTP: frames with a short real sleep until the condition holds.
	static void Until(Func<bool> done)
	{
		// At most 300 frames of 0.1 s with 10 ms sleeps: about 30 s of game time and at least 3 s
		// of real time; the final assert fails the test if the condition never held.
		for (int i = 0; i < 300 && !done(); i++)
		{
			Scene.Run(0.1f);
			Thread.Sleep(10);
		}
		Assert.True(done());
	}

	bool Ready()
	{
		// Ready means the service list has arrived and the loading panel has been removed.
		return m_Login.getServices() != null && GameObject.Find("panelLoading") == null;
	}

	TipsUI Tip { get { return m_G.GUIListener.tipsUI; } }

	void Msg(string type, string subtype, string value = "")
	{
		// SDK replies arrive as this JSON with type, subtype and value, handled by Globals'
		// OnMessage.
		m_G.gameObject.SendMessage("OnMessage", MiniJSON.JsonEncode(new Hashtable { { "type", type }, { "subtype", subtype }, { "value", value } }));
	}

	static int SdkLogins()
	{
		// Counts exact matches, so each SDK login request adds exactly one.
		return Scene.Log.Count(l => l == Portal + "DoCommonSDKLogin()");
	}

	static string Label(string name)
	{
		return "[fff000]" + name + "   [ffffff]Tap to change";
	}

	public void Dispose()
	{
		NetSender.Instance.Close();
		if (m_Srv != null)
		{
			m_Srv.Dispose();
		}
		anysdk.AnySDKCallbackHolder.setLoginCallback(null);
		// Turns off the three functions SdkCommandsReachThePortal enables; the quit flag below is
		// the one SdkMessagesThroughGlobals sets.
		foreach (string f in new[] { "realNameRegister", "antiAddictionQuery", "logout" })
		{
			anysdk.AnySDKUser.setSupportFunction(f, false);
		}
		Application.quitRequested = false;
	}

	[Fact]
	public void UnreachableServerTipRetriesThenSavedServiceAndSdkLogin()
	{
		Build(false);
		PlayerPrefs.SetString("LastServiceID", "7");
		// With nothing listening the network-error tip appears and no SDK login has been
		// requested.
		Until(() => Tip.gameObject.activeSelf);
		Assert.Equal(TipsUI.TipType.LoginNetError, Tip.m_TipType);
		Assert.Equal(0, SdkLogins());

		// Starting the servers and pressing the tip's return button retries; the saved service 7
		// is chosen over the default, and the SDK login is requested only now, after the list has
		// loaded.
		m_Srv = Servers.Start(m_Port, m_GamePort);
		Tip.gameObject.SendMessage("OnReturnBtnClick");
		Until(Ready);
		Assert.Equal(Label("Crystal Lake"), m_Login.serviceBtnLabel.text);
		Assert.Equal("http://127.0.0.1:" + m_Port + "/", m_Login.dctBaseUrl);
		Assert.Equal(1, SdkLogins());
	}

	[Fact]
	public void ServiceListSortedFirstOpenChosenLookedUpAndSelectable()
	{
		Build();
		Until(Ready);
		ArrayList list = (ArrayList)m_Login.getServices()["services"];
		// The list comes back in the order 9 8 3 7 5 2, yet service 8 is chosen and saved, not 9
		// at its head.
		Assert.Equal("9 8 3 7 5 2", string.Join(" ", list.Cast<Hashtable>().Select(s => s["id"])));
		Assert.Equal(Label("Iron Pass"), m_Login.serviceBtnLabel.text);
		Assert.Equal("8", PlayerPrefs.GetString("LastServiceID"));

		Assert.Equal("Crystal Lake", m_Login.getServiceNameWithID(7));
		Assert.Equal("busy", m_Login.getServiceStatusWithID(7));
		// 1 for this listed service, 2 for an id not in the list such as 99.
		Assert.Equal(1, m_Login.getServicesStateFlagWithID(3));
		Assert.Equal(2, m_Login.getServicesStateFlagWithID(99));
		// Id 0 with no name shows the select prompt in place of a service name.
		m_Login.setService(0, null);
		Assert.Equal(Label("Select a server"), m_Login.serviceBtnLabel.text);
		m_Login.setService(3, "Dragon Vale");
		Assert.Equal(Label("Dragon Vale"), m_Login.serviceBtnLabel.text);
		Assert.Equal("3", PlayerPrefs.GetString("LastServiceID"));

		m_Login.gameObject.SendMessage("onShowServicesListBtnClick");
		// The chooser is created as ServiceChoiceUI under Anchor, the login screen's parent, not
		// under the login screen itself.
		Assert.Equal("Anchor", GameObject.Find("ServiceChoiceUI").GetComponent<ServiceSelectUI>().transform.parent.name);
	}

	[Fact]
	public void QuickStartWarnsWithoutServiceThenConnectsWithSession()
	{
		Build();
		// Before the list arrives, quick start only warns that a service must be selected.
		Scene.Run(0.1f);
		m_Login.gameObject.SendMessage("onQuickStarBtnClick");
		Assert.Equal(TipsUI.TipType.WarningSelectService, Tip.m_TipType);

		Until(Ready);
		// Once ready, quick start connects to the game server, whose only message is the main
		// player's session check; the reconnect port is the game port, and a generated passport
		// with the dev_ prefix and server 8 are saved.
		m_Login.gameObject.SendMessage("onQuickStarBtnClick");
		PlayerPropertyMain main = m_G.PlayerManager.GetMainPlayer().m_property.m_mainPro;
		Until(() => m_Srv.Received.Count > 0);
		Assert.Equal("SendCheckSessionID " + main.m_SessionID, m_Srv.Received.Single());
		Assert.Equal(m_GamePort, main.m_ReconnectPort);
		Assert.StartsWith("dev_", PlayerPrefs.GetString("passport"));
		Assert.Equal(8, PlayerPrefs.GetInt("serverid"));
	}

	[Fact]
	public void AccountLoginAndItsFailures()
	{
		Build();
		Until(Ready);
		string url = m_Login.dctBaseUrl + m_Login.dct_Loginurl;
		// DoDctLogin is a coroutine and must run through StartCoroutine; a success ends in a
		// message to the game server, which Until waits for.
		m_Login.StartCoroutine(m_Login.DoDctLogin(url, "alice", "wonder", true));
		Until(() => m_Srv.Received.Count > 0);
		// Success saves the passport from the reply and records the account in the recent list,
		// while nothing is stored under LastLoginPW.
		Assert.Equal("1001", PlayerPrefs.GetString("passport"));
		Assert.Equal("alice", m_Login.getReacentLoginArray().Cast<Hashtable>().Single()["ID"]);
		Assert.False(PlayerPrefs.HasKey("LastLoginPW"));

		m_Login.StartCoroutine(m_Login.DoDctLogin(url, "devtester", "nope", true));
		Until(() => Tip.gameObject.activeSelf);
		// A wrong password raises the login-error tip.
		Assert.Equal(TipsUI.TipType.LoginError, Tip.m_TipType);

		// The loading panel is shown first so that the next failure can be seen removing it.
		m_Login.showPanelLoading();
		m_Login.StartCoroutine(m_Login.DoDctLogin(url, "nobody", "x", true));
		Until(() => GameObject.Find("panelLoading") == null);

		// With an unknown service the failure hides the reconnect screen and pops up the message,
		// and the failed account is not added to the recent list.
		m_Login.setService(99, "Nowhere");
		m_Login.StartCoroutine(m_Login.DoDctLogin(url, "bob", "builder", true));
		Until(() => !m_Reconnect.activeSelf);
		Assert.Equal("Login failed, please try again", GameObject.Find("PopupElement").GetComponent<UILabel>().text);
		Assert.Single(m_Login.getReacentLoginArray());
	}

	[Fact]
	public void RecentLoginsAddOnceDeleteAndReadBack()
	{
		Build(false);
		Scene.Run(0.1f);
		// Adding alice twice keeps one entry for her, and deleting bob removes his.
		m_Login.addReacentLogin("alice", "wonder");
		m_Login.addReacentLogin("bob", "builder");
		m_Login.addReacentLogin("alice", "other");
		m_Login.deleteReacentLogin("bob");
		string saved = PlayerPrefs.GetString("ReacentLoginArray");

		// The saved string is written back after the rebuild, so the list is read from it rather
		// than held in memory; the entry that comes back has an empty password.
		Build(false);
		PlayerPrefs.SetString("ReacentLoginArray", saved);
		Scene.Run(0.1f);
		Hashtable only = m_Login.getReacentLoginArray().Cast<Hashtable>().Single();
		Assert.Equal("alice ", only["ID"] + " " + only["Password"]);
	}

	[Fact]
	public void SdkLoginGivesPassportForEnterGameAndAccountSwitchGoesBack()
	{
		Build();
		Until(Ready);
		Assert.Equal(1, SdkLogins());
		// Before the SDK has reported a login, entering the game requests another SDK login
		// instead of connecting.
		m_Login.gameObject.SendMessage("onEnterGameBtnClick");
		Assert.Equal(2, SdkLogins());

		Msg("login", "success", "{\"uid\":\"u42\",\"channel\":\"000255\"}");
		m_Login.gameObject.SendMessage("onEnterGameBtnClick");
		Until(() => m_Srv.Received.Count > 0);
		// The passport joins channel and uid with an underscore: 000255 and u42 give 000255_u42.
		Assert.Equal("000255_u42", PlayerPrefs.GetString("passport"));
		Msg("login", "success", "{\"uid\":\"u43\",\"channel\":\"000286\"}");
		// For these other channels the stored SDK passport is the uid alone, kept whole even at 60
		// characters.
		Assert.Equal("u43", PlayerPrefs.GetString("ANYSDK_passport"));
		string uid = new string('x', 60);
		Msg("login", "success", "{\"uid\":\"" + uid + "\",\"channel\":\"888005\"}");
		Assert.Equal(uid, PlayerPrefs.GetString("ANYSDK_passport"));

		// After an account switch, a back-to-login success message requests no further SDK login.
		m_Login.onUserAccountSwitchSuccess("");
		Msg("back2loginui", "success");
		Assert.Equal(2, SdkLogins());
	}

	[Fact]
	public void SdkCommandsReachThePortal()
	{
		Build(false);
		PlayerPropertyMain p = m_G.PlayerManager.GetMainPlayer().m_property.m_mainPro;
		p.m_id = 77;
		p.m_name = "Ka:ra";
		p.m_level = 12;
		p.m_gold1 = 100;
		p.m_gold2 = 23;
		p.m_VipInfo.level = 3;
		PlayerPrefs.SetString("LastServiceName", "Iron: Pass");
		PlayerPrefs.SetInt("serverid", 8);
		m_G.m_bIsCharNewlyCreated = true;

		LoginUI.exitCommonSDK();
		LoginUI.show25PPCenter();
		LoginUI.showPlatformUserCenter();
		LoginUI.logOffPlatformUser();
		LoginUI.sendGameRoleEvent("EV");
		// A newly created character sends a create-role event before the login event, and the flag
		// is cleared afterwards.
		LoginUI.submitLoginGameRole(p);
		// Before support is switched on these calls log nothing through the user object;
		// afterwards each logs one callFunction line.
		LoginUI.realNameRegister();
		m_Login.logOffAnySDKUser();
		anysdk.AnySDKUser.setSupportFunction("realNameRegister", true);
		anysdk.AnySDKUser.setSupportFunction("antiAddictionQuery", true);
		anysdk.AnySDKUser.setSupportFunction("logout", true);
		LoginUI.realNameRegister();
		LoginUI.antiAddictionQuery();
		m_Login.logOffAnySDKUser();
		SDKPortal.PayForProduct("p1", 6, "b", "pp", 8, "1", "Iron Pass", "dev", "Gems", "77", "Kara", "12", "123", "3", "G");

		// The role string joins id, name, level, gold1 + gold2 = 100 + 23 = 123, VIP level, a
		// fixed field, service name and server id with colons; the colons inside "Ka:ra" and
		// "Iron: Pass" are dropped so they cannot split fields.
		string role = ", 77:Kara:12:123:3:???:Iron Pass:8)";
		// Lines starting with "An" take in both the portal calls and the user-object calls, in the
		// order made.
		Assert.Equal(new[] { "runSimpleCommand(exitgame, dummy)", "runSimpleCommand(show25ppCenter, )",
			"runSimpleCommand(showUserCenter, )", "runSimpleCommand(logOff, )", "onGameEventNotification(EV" + role,
			"onGameEventNotification(QH_CREATE_ROLE" + role, "onGameEventNotification(QH_LOGIN_GAME" + role,
			"AnySDKUser.callFunction realNameRegister", "AnySDKUser.callFunction antiAddictionQuery", "AnySDKUser.callFunction logout",
			"PayForProduct(p1, 6, b, pp, 8, 1, Iron Pass, dev, Gems, 77, Kara, 12, 123, 3, G)" },
			Scene.Log.Where(l => l.StartsWith("An")).Select(l => l.Replace(Portal, "")));
		Assert.False(m_G.m_bIsCharNewlyCreated);
	}

	[Fact]
	public void SdkMessagesThroughGlobals()
	{
		Build();
		Until(Ready);
		// An init success requests a second SDK login.
		Msg("initsdk", "success");
		Assert.Equal(2, SdkLogins());
		Msg("login", "success", "{\"uid\":\"u1\",\"channel\":\"000255\"}");
		Assert.True(m_Login.m_AnySDKLoginSucceeded);

		m_Login.gameObject.SetActive(false);
		// noautologin shows the login screen again and clears the success flag without requesting
		// an SDK login; a success subtype does request one.
		Msg("back2loginui", "noautologin");
		Assert.True(m_Login.gameObject.activeSelf);
		Assert.False(m_Login.m_AnySDKLoginSucceeded);
		Assert.Equal(2, SdkLogins());
		Msg("back2loginui", "success");
		Assert.Equal(3, SdkLogins());

		Msg("enablePlatformSupportUserCenter", "success");
		Assert.True(m_G.m_PlatformSupportUserCenter);
		// Cancel leaves quitting unrequested; success requests it.
		Msg("exitapp", "cancel");
		Assert.False(Application.quitRequested);
		Msg("exitapp", "success");
		Assert.True(Application.quitRequested);
	}
}
