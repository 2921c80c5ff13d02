// The host's part for the login screen: what Unity and the scene file would do.
// It builds the scene objects, registers the two GUI prefabs LoginUI loads, runs frames at about
// 30 per second, presses quick start once the service list is in, and prints each step.
using System;
using System.Threading;
using UnityEngine;

public static class Program
{
	static UILabel AddLabel(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<UILabel>();
	}

	static UIButton AddButton(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<UIButton>();
	}

	static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	public static int Main(string[] args)
	{
		// The scene: Globals with its GUIListener, the UI root and the tips window.
		GameObject globalsObj = new GameObject("Globals");
		Globals globals = globalsObj.AddComponent<Globals>();
		GUIListener listener = globalsObj.AddComponent<GUIListener>();
		globals.GUIListener = listener;

		GameObject anchor = new GameObject("Anchor");
		GameObject tipsObj = new GameObject("TipsUI");
		tipsObj.transform.parent = anchor.transform;
		listener.tipsUI = tipsObj.AddComponent<TipsUI>();
		tipsObj.SetActive(false);

		// The assets LoginUI loads with Resources.Load.
		GameObject serviceSelect = Prefab("ServiceSelectUI");
		serviceSelect.AddComponent<ServiceSelectUI>();
		Resources.Register("GUI/ServiceSelectUI", serviceSelect);
		GameObject loading = Prefab("Panel-Loading");
		loading.AddComponent<UILabel>();
		Resources.Register("GUI/Panel-Loading", loading);

		// The login screen, wired while inactive so that Awake sees its fields.
		GameObject loginObj = new GameObject("LoginUI");
		loginObj.SetActive(false);
		loginObj.transform.parent = anchor.transform;
		LoginUI login = loginObj.AddComponent<LoginUI>();
		if (args.Length > 0)
		{
			login.url = args[0];
		}
		login.serviceBtnLabel = AddLabel(loginObj, "ServiceBtnLabel");
		login.nameLabel = AddLabel(loginObj, "NameLabel");
		login.quickGameLabel = AddLabel(loginObj, "QuickGameLabel");
		login.enterGameLabel = AddLabel(loginObj, "EnterGameLabel");
		login.loginSiglLabel = AddLabel(loginObj, "LoginSiglLabel");
		login.logoutLabel = AddLabel(loginObj, "LogoutLabel");
		login.logoutBtn = AddButton(loginObj, "LogoutBtn");
		login.fasterGameBtn = AddButton(loginObj, "FasterGameBtn");
		login.enterGameBtn = AddButton(loginObj, "EnterGameBtn");
		login.loginBtn = AddButton(loginObj, "LoginBtn");
		listener.loginUI = login;
		loginObj.SetActive(true);

		Console.WriteLine("== login screen up, asking http://" + login.url + "/services");
		string shown = null;
		int step = -2;
		bool pressed = false;
		for (int frame = 0; frame < 30 * 30; frame++)
		{
			Engine.Frame(1f / 30f);
			Thread.Sleep(33);

			if (login.serviceBtnLabel.text != shown)
			{
				shown = login.serviceBtnLabel.text;
				Console.WriteLine("== service shown: " + shown);
			}
			if (tipsObj.activeSelf)
			{
				Console.WriteLine("== tip " + listener.tipsUI.m_TipType + ": the login server at " + login.url + " cannot be reached (start it with: dotnet run --project stubs/Server)");
				return 1;
			}
			if (!pressed && login.getServices() != null && GameObject.Find("panelLoading") == null)
			{
				pressed = true;
				Console.WriteLine("== pressing quick start");
				loginObj.SendMessage("onQuickStarBtnClick");
			}
			if (login.m_iLoginStep != step && pressed)
			{
				step = login.m_iLoginStep;
				Console.WriteLine("== login step " + step);
				if (step == 2)
				{
					Console.WriteLine("== the game server accepted the connection; session id sent");
					Engine.Frame(1f / 30f);
					return 0;
				}
				if (step == -1)
				{
					Console.WriteLine("== the game server could not be reached");
					return 1;
				}
			}
		}
		Console.WriteLine("== gave up waiting for the login");
		return 1;
	}
}
