/*
 * Runs the login screen. It fetches and sorts the game server list, restores the last chosen
 * server, and then logs in by one of three routes: a device fast login, an account login, or a
 * platform SDK login. Every route ends in DoLogin, which asks the session endpoint for a game
 * server address and session id, connects NetSender and sends the session check. The methods share
 * state through the lastServiceID/lastServiceName fields, the services table, the recent-login
 * list and several PlayerPrefs keys. The SDK login starts only after both the server list has
 * loaded and the SDK user plugin has reported init success, whichever of the two finishes last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Implements the SDK login callback interface. Awake registers this instance with
/// AnySDKCallbackHolder, and the SDK then calls the on... methods below.
/// </summary>
public class LoginUI : MonoBehaviour,anysdk.ILoginCallbackInterface 
{

	/// <summary>
	/// Progress of the latest DoLogin: 0 once the request is sent, 1 once a response arrives, 2
	/// once the game server connect succeeds, and -1 on a request error or a failed connect.
	/// </summary>
	public int m_iLoginStep;
	
	public const int DEACENT_LOGIN_CHANNEL = 0;
	
	private bool m_bCreate = false;
	
	
	/// <summary>
	/// Decoded JSON reply of the services request. Its "services" ArrayList is sorted in place. It
	/// stays null until DoGetServiceList succeeds, so the lookup methods below must not run before
	/// then.
	/// </summary>
	private Hashtable servicesTable;
	private int serviceid;
	/// <summary>
	/// List of Hashtables with "ID" and "Password" keys, kept in step with the PlayerPrefs key
	/// "ReacentLoginArray" as JSON. DoOnStart loads it.
	/// </summary>
	private ArrayList reacentLoginArray;
	public enum LoginType
	{
		LT_Auto=0,
		LT_Account=1
	};

	public UILabel serviceBtnLabel;
	/// <summary>
	/// A value of 0 means no server is chosen yet. In that case the quick start and login buttons
	/// show a warning instead of logging in.
	/// </summary>
	private int lastServiceID;
	private string lastServiceName;
	public UILabel nameLabel;
	public UIButton logoutBtn;
	public UIButton fasterGameBtn;
	public UIButton enterGameBtn;
	public UIButton loginBtn;

	private string lastLoginID;
	private string lastLoginPW;
	public UILabel quickGameLabel;
	public UILabel enterGameLabel;
	public UILabel loginSiglLabel;
	public UILabel logoutLabel;

	public bool m_bNeedSelectService = false;
	
	//默认判断是不是需要加载anysdk
	public static bool IsUsingAnySDK = false;
	
	/// <summary>
	/// Set by onUserLoginSuccess and cleared by an account switch or prepare4BacktoLoginUI. It
	/// decides whether the enter-game button goes straight to DoLogin or starts the SDK login
	/// first.
	/// </summary>
	public bool m_AnySDKLoginSucceeded = false;
	
	/// <summary>
	/// This flag and the next one are set independently by DoGetServiceList and
	/// onUserPluginXInitSuccess. Whichever sets its flag second triggers DoCommonSDKLogin.
	/// </summary>
	private bool m_getServiceListReady = false;
	private bool m_AnySDKUserPluginXInitReady = false;
	
	/// <summary>
	/// While true, DoCommonSDKLogin returns early for one specific channel id. It is set by
	/// onUserAccountSwitchSuccess and cleared by onEnterGameBtnClick.
	/// </summary>
	private bool m_IsSwitchingAccount=false;

	private string sUserName=string.Empty;
	private string sPassword=string.Empty;

	private bool m_bLogin = true;
	
	private string m_sErrorInfo=string.Empty;
	
	public string url = "127.0.0.1:8083";

    /// <summary>
    /// Replaced by "loginBaseUrl" from the services reply. The fast and account login page names
    /// are appended to it directly, with no separator added.
    /// </summary>
    [HideInInspector]
    public string dctBaseUrl = "http://203.0.113.10:8686";

    [HideInInspector]
    public string dct_Loginurl = "login.php";


    private string fast_LoginUrl = "fastlogin.php";

	public GameObject  m_cloud1;
	public GameObject  m_cloud2;
	//添加登陆界面花的动画....
	private GameObject m_FlowerAni;
	
	// Use this for component initialization before OnEnable/Start.
	void Awake ()
	{

		// Reads the saved credentials and sets the button labels from the language table. It then
		// registers this object as the SDK login callback receiver before InitCommonSDK runs.
		Utility.DebugLog("LoginUI Awake()");		
		sUserName = PlayerPrefs.GetString("UserName", string.Empty);
		sPassword = PlayerPrefs.GetString("Password", string.Empty);
		
		gameObject.SetActiveRecursively(true);
        Utility.DebugLog("url:" + dctBaseUrl + dct_Loginurl);
		
		quickGameLabel.text = Globals.Instance.LangManager.GetString(207);
		enterGameLabel.text = Globals.Instance.LangManager.GetString(210);            
		loginSiglLabel.text = Globals.Instance.LangManager.GetString(208);
		logoutLabel.text = Globals.Instance.LangManager.GetString(209);
		anysdk.AnySDKCallbackHolder.setLoginCallback((anysdk.ILoginCallbackInterface)this);

		InitCommonSDK();
	}

	// Use this for initialization
	void Start () 
	{
		Utility.DebugLog("LoginUI Start()");
		if(m_cloud1!=null)
		{
			// Both clouds slide linearly in local x over 20 seconds, to -640 and to 0
			// respectively, and restart from their start position on each loop.
			iTween.MoveTo(m_cloud1, iTween.Hash("x", -640, "time", 20, "islocal", true, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop)); 

		}
	
		if(m_cloud2!=null)
		{
			iTween.MoveTo(m_cloud2, iTween.Hash("x", 0, "time", 20, "islocal", true, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop)); 
		}


		// The flower particle object is looked up by name in the scene when it was not assigned.
		if(m_FlowerAni==null)
		{
			m_FlowerAni =GameObject.Find("UI_Login_Particle");
		}
		DoOnStart();
	}
	                       
	/// <summary>
	/// The server list request runs as a coroutine, so the recent-login list and the button hiding
	/// below finish before the list arrives.
	/// </summary>
	public void DoOnStart()
	{

		Utility.DebugLog("Get services list!");

		nameLabel.text = "";
		
		StartCoroutine(DoGetServiceList());
		initReacentLoginArray();
		
		initLastLogin();
	}

	// Update is called once per frame
	void Update () 
	{
	}
	
	public Hashtable getServices()
	{
		return servicesTable;
	}

	/// <summary>
	/// Linear search over the loaded list. It returns an empty string when no id matches, and it
	/// reads the table through Globals.Instance.GUIListener.loginUI rather than through this
	/// instance.
	/// </summary>
	public string getServiceNameWithID(int aID)
	{
		Hashtable serviceTable = Globals.Instance.GUIListener.loginUI.getServices();

		ArrayList serviceList = (ArrayList)(serviceTable["services"]);
		
		for(int i=0;i<serviceList.Count;i++)
		{
			Hashtable myServiceTable = (Hashtable)serviceList[i];
			
			// Every entry's id is parsed before the comparison, so each entry needs a numeric "id"
			// value.
			int resultserviceid = int.Parse(myServiceTable["id"].ToString());
			string resultservicename = myServiceTable["name"].ToString();
			
			if(resultserviceid==aID)
			{				
				return resultservicename;
			}
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Same search as getServiceNameWithID, but it returns the entry's "status" text, or an empty
	/// string on a miss.
	/// </summary>
	public string getServiceStatusWithID(int aID)
	{

		Hashtable serviceTable = Globals.Instance.GUIListener.loginUI.getServices();

		ArrayList serviceList = (ArrayList)(serviceTable["services"]);
		
		for(int i=0;i<serviceList.Count;i++)
		{
			Hashtable myServiceTable = (Hashtable)serviceList[i];

			int resultserviceid = int.Parse(myServiceTable["id"].ToString());
			string resultservicestatus = myServiceTable["status"].ToString();
			
			if(resultserviceid==aID)
			{				
				return resultservicestatus;
			}
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Unlike the name and status lookups, a miss returns 2. Each entry's "stateflag" is parsed
	/// before its id is compared, so every entry scanned needs a numeric stateflag.
	/// </summary>
	public int getServicesStateFlagWithID(int aID)
	{
		Hashtable serviceTable = Globals.Instance.GUIListener.loginUI.getServices();
		
		ArrayList serviceList = (ArrayList)(serviceTable["services"]);
		
		for(int i=0;i<serviceList.Count;i++)
		{
			Hashtable myServiceTable = (Hashtable)serviceList[i];
			
			int resultserviceid = int.Parse(myServiceTable["id"].ToString());
			int resultserviceid_stateflag = int.Parse(myServiceTable["stateflag"].ToString());
			
			if(resultserviceid==aID)
			{				
				return resultserviceid_stateflag;
			}
		}
		
		return 2;
	}
	
	/// <summary>
	/// Posts the region id and a version field to the services endpoint and polls until the request
	/// is done. On success it keeps the table, saves billingBaseUrl, replaces dctBaseUrl, sorts the
	/// list and restores the last server. On an error or a result of -1, the tip's return button
	/// restarts this same coroutine.
	/// </summary>
	IEnumerator DoGetServiceList()
	{
		showPanelLoading();
		string getServicesUrl = string.Format("http://{0}/services",url);

		// The region id comes from the bundled "regionid" text asset and is copied to PlayerPrefs
		// on every run.
		TextAsset region = Resources.Load("regionid",typeof(TextAsset)) as TextAsset;
		Hashtable regionTable = (Hashtable)MiniJSON.JsonDecode(region.text);
		string regionid = regionTable["regionid"].ToString();
		PlayerPrefs.SetString("regionid",regionid);//防止策划发生改变

		WWWForm wf = new WWWForm();
		wf.AddField ("regionid",regionid);
		wf.AddField("version", "0.8");
		Utility.DebugLogWarning("regionid:" + regionid);
		Utility.DebugLog("Get serives error: " + getServicesUrl);
		WWW www = new WWW(getServicesUrl, wf);
		while (!www.isDone)
		{
			// Polling in half-second steps means completion is noticed up to 0.5 s late.
			yield return new WaitForSeconds(0.5f);
		}
		
		if (www.error != null)
		{
			Utility.DebugLog("Get serives error: "+www.error);
			showOffPanelLoading();
			Globals.Instance.GUIListener.OnMyTipsUIShow(TipsUI.TipType.LoginNetError);
			// Assigning the delegate replaces any return handler that was set earlier.
			Globals.Instance.GUIListener.tipsUI.m_OnReturnClick = delegate() 
			{
				StartCoroutine(DoGetServiceList());
			};
		}
		else
		{
			Utility.DebugLog("Get serives result: " + www.text);
			string retData = www.text;
			
			Hashtable  t =(Hashtable)MiniJSON.JsonDecode(retData);
			int result = int.Parse(t["result"].ToString());
			
			if (result == 0)
			{
                // The reply is decoded a second time, so servicesTable is a separate object from
                // t. t is still used for the URLs below.
                servicesTable = (Hashtable)MiniJSON.JsonDecode(retData);
				
				ArrayList services = (ArrayList)servicesTable["services"];

                string billingBaseUrl = t["billingBaseUrl"].ToString();
                PlayerPrefs.SetString("billingBaseUrl", billingBaseUrl);

                dctBaseUrl = t["loginBaseUrl"].ToString();

				MySortCompare sc = new MySortCompare();
				
				// The in-place sort changes the order that initLastService and the lookup methods
				// see.
				services.Sort(sc);

				// The re-encoded JSON is used only for the log line.
				string json = MiniJSON.JsonEncode(servicesTable);
				
				Utility.DebugLog("Get serives sort result: " + json);

				// initLastService must run after the sort, because with no saved server it picks
				// the first non-shutdown entry in sorted order. setService then updates the label
				// and PlayerPrefs.
				initLastService();
				setService(lastServiceID,lastServiceName);
				showOffPanelLoading();
				m_getServiceListReady = true;
				
				// The first flag was just set, so this effectively checks whether SDK init has
				// already reported.
				if (m_getServiceListReady && m_AnySDKUserPluginXInitReady)
				{
					DoCommonSDKLogin();
				}
			}
			else if(result == -1)
			{
				Utility.DebugLog("Get serives result = -1: ");
				showOffPanelLoading();

				Globals.Instance.GUIListener.OnMyTipsUIShow(TipsUI.TipType.LoginNetError);
				Globals.Instance.GUIListener.tipsUI.m_OnReturnClick = delegate(){StartCoroutine(DoGetServiceList());};
			}
		}
	}

	//回调用的CallBack
	public void onUserPluginXInitSuccess(string msg)
	{
		// Counterpart to the check in DoGetServiceList: login starts here only if the server list
		// is already loaded.
		m_AnySDKUserPluginXInitReady = true;
		if (m_getServiceListReady && m_AnySDKUserPluginXInitReady)
		{
			DoCommonSDKLogin();
		}

		startUmengForAnySDK();
	}

	public void startUmengForAnySDK()
	{
	}

	public void DoAnySDKLogin()
	{
	}

	public void DoAnySDKLogout()
	{
	}

	//显示工具栏
	public static void showToolBarSimple()
	{
	}

	public static bool exitAnySDK()
	{
		return false;
	}

	public static void exitCommonSDK()
	{
		// Hands the exit request to SDKPortal with a placeholder argument.
		SDKPortal.RunSimpleCommand("exitgame","dummy");
	}

	/// <summary>
	/// The create-role event is sent only for a newly created character, and the flag is cleared so
	/// it goes out once. The login-game event is sent every time.
	/// </summary>
	public static void submitLoginGameRole(PlayerPropertyMain pm)
	{
		//跳转页面"登陆游戏角色"是否是新角色
		if(Globals.Instance.m_bIsCharNewlyCreated)
		{
			SDKPortal.sendGameRoleEventNotification("QH_CREATE_ROLE");
			Globals.Instance.m_bIsCharNewlyCreated=false;
		}

		//发送  玩家登陆游戏 事件
		SDKPortal.sendGameRoleEventNotification("QH_LOGIN_GAME");
	}
	
	public static void show25PPCenter()
	{
	    // Each of these static helpers forwards one named command to SDKPortal.RunSimpleCommand.
	    SDKPortal.RunSimpleCommand("show25ppCenter","");
	}
	
	
	public static void showPlatformUserCenter()
	{
		SDKPortal.RunSimpleCommand("showUserCenter","");
	}
	
	public static void logOffPlatformUser()
	{
		//"logOff"先写死在这里
		SDKPortal.RunSimpleCommand("logOff","");
	}

	public static void sendGameRoleEvent(string eventId)
	{
		SDKPortal.sendGameRoleEventNotification(eventId);
	}
	
	//实名注册接口
	public static void realNameRegister()
	{
		//只有当SDK有这个接口的时候 才调用
		if(anysdk.AnySDKUser.isSupportFunction("realNameRegister"))
		{
			anysdk.AnySDKUser.callFunction("realNameRegister");		
		}
	}
	
	//防沉迷查询接口
	public static void antiAddictionQuery()
	{
		if(anysdk.AnySDKUser.isSupportFunction("antiAddictionQuery"))
		{
			anysdk.AnySDKUser.callFunction("antiAddictionQuery");
		}					
	}


	public static void showToolBar(anysdk.AnySDKToolBarPlaceEnum align)
	{
	}
	
	public static void hideToolBar()
	{
	}

	//快速开始游戏按钮
	void onQuickStarBtnClick()
	{
		// With no server chosen, shows the select-server warning and moves the tip to z -20, the
		// same depth the server select panel uses. Otherwise it shows the loading panel and starts
		// the device fast login.
		if (lastServiceID == 0)
		{
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.WarningSelectService); //警告同时强制选服务器
			
			Vector3 stlp = Globals.Instance.GUIListener.tipsUI.transform.localPosition;
			Globals.Instance.GUIListener.tipsUI.transform.localPosition = new Vector3(stlp.x,stlp.y,-20);
		}
		else
		{
			showPanelLoading();
			StartCoroutine(DoFastLogin());
		}
	}
	
	//选服界面
	void onShowServicesListBtnClick()
	{
			// Creates the server selection panel under the scene's "Anchor" object at z -20, named
			// "ServiceChoiceUI".
			GameObject obj = Instantiate(Resources.Load("GUI/ServiceSelectUI")) as GameObject;
			ServiceSelectUI seleteUI =obj.GetComponent<ServiceSelectUI>();
			obj.name = "ServiceChoiceUI";
			obj.transform.parent = GameObject.Find("Anchor").transform;
			obj.transform.localPosition = new Vector3(0,0,-20);
	}
	
	//自由登录选项
	void onLoginBtnClick()
	{
		// Only the no-server warning is handled here; a chosen server leads to no action in this
		// method.
		if (lastServiceID == 0)
		{
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.WarningSelectService); //警告同时强制选服务器

			Vector3 stlp = Globals.Instance.GUIListener.tipsUI.transform.localPosition;
			Globals.Instance.GUIListener.tipsUI.transform.localPosition = new Vector3(stlp.x,stlp.y,-20);
		}
	}
	
	public void SetErrorInfo(string sInfo)
	{
		m_sErrorInfo = sInfo;
	}
	
	/// <summary>
	/// Switches the flags to character creation and re-enables this component.
	/// </summary>
	public void CreateChar()
	{
		m_bLogin = false;
		m_bCreate = true;
		this.enabled = true;
	}

    /// <summary>
    /// Posts the device's unique identifier with channel 0 to the fast login page. On status 0, the
    /// returned userid becomes the passport for DoLogin, and nothing is added to the recent-login
    /// list.
    /// </summary>
    IEnumerator DoFastLogin()
    {
        String uuid = SystemInfo.deviceUniqueIdentifier;
        Utility.DebugLogWarning("DoFastLogin android  uuid:" + uuid);
        Utility.DebugLog("DoFastLogin");

        WWWForm wf = new WWWForm();
        wf.AddField("key", "YOUR_LOGIN_KEY");
        wf.AddField("deviceid", uuid);
        wf.AddField("channel", 0);

        // dctBaseUrl here is the loginBaseUrl value from the services reply when that reply has
        // arrived.
        WWW www = new WWW(dctBaseUrl + fast_LoginUrl, wf);
        while (!www.isDone)
        {
            yield return new WaitForSeconds(0.5f);
        }

        if (www.error != null)
        {
            Utility.DebugLog("fast login error: " + www.error);
            showOffPanelLoading();
        }
        else
        {
            Utility.DebugLog("fast login result: " + www.text);
            string retData = www.text;

            Hashtable t = (Hashtable)MiniJSON.JsonDecode(retData);
            int result = int.Parse(t["status"].ToString());

            if (result == 0)
            {
                Hashtable userTable = (Hashtable)t["user"];
                string userid = userTable["userid"].ToString();
                string username = userTable["username"].ToString();
                Utility.DebugLog("userid : " + userid);
                StartCoroutine(DoLogin(string.Format("http://{0}/session/get", url), userid, false, null, null));
            }
            else if (result == -1)
            {
                Utility.DebugLog("fast login result = -1: ");
                showOffPanelLoading();
            }
        }
    
    }
	
	/// <summary>
	/// The url parameter hides the url field; callers pass the full session endpoint. The server id
	/// always comes from lastServiceID. On success it connects, stores the session on the main
	/// player, sends the session check and saves the passport and server id to PlayerPrefs.
	/// </summary>
	public IEnumerator DoLogin(string url, string name,bool add2ReacentLogin,string reacentLoginName,string reacentLoginPw)
	{
		Utility.DebugLog("DoLogin serviceid "+lastServiceID+ " url:"+url+" name:"+name+ " add2ReacentLogin:"+add2ReacentLogin+"  reacentloginname:"+reacentLoginName);
		serviceid = lastServiceID;
		WWWForm wf = new WWWForm();
		wf.AddField("passport", name);
		wf.AddField("serverid", serviceid);
		wf.AddField("auth", 0);

		WWW www = new WWW(url, wf);
        m_iLoginStep = 0;
		
		while (!www.isDone)
		{
			yield return new WaitForSeconds(0.5f);
		}

		if (www.error != null)
		{
			Utility.DebugLog("Login error: "+www.error);
			showOffPanelLoading();
            m_iLoginStep = -1;
		}
		else
		{
			Utility.DebugLog("Login result: " + www.text);
			string retData = www.text;

            m_iLoginStep = 1;
			
			Hashtable  t =(Hashtable)MiniJSON.JsonDecode(retData);
			// Only results 0 and -1 are handled. A result of -1 shows the reconnect UI with its
			// argument false and pops up language string 132.
			int result = int.Parse(t["result"].ToString());
			
			if (result == 0)
			{
				string ip =(string)t["serverip"];
				Utility.DebugLog("ip:"+ip);
				int port = int.Parse(t["serverport"].ToString());
				Utility.DebugLog("port:"+port.ToString());
				
				string sessionID = (string)t["sessionid"];
				
				long expireTime = long.Parse(t["expiretime"].ToString());
                Utility.DebugLogWarning("######## expiretime:" + expireTime);
				
				// Close runs before Connect on every attempt, including a retry after a failed
				// connect.
				NetSender.Instance.Close();
				if (NetSender.Instance.Connect(ip,port) == true)
				{
                    m_iLoginStep = 2;

					SetMainPlayerSessionID(ip,port,sessionID, expireTime);
					
					Utility.DebugLog("Send Session");
					NetSender.Instance.SendCheckSessionID(sessionID);
					
					//登陆前处理
					Utility.DebugLog("set string passport:"+name);
					PlayerPrefs.SetString("passport",name);
					PlayerPrefs.SetInt("serverid",serviceid);
					
					// Fast login and SDK login pass false here, so only account logins add to the
					// recent-login list.
					if(add2ReacentLogin)
					{
						addReacentLogin(reacentLoginName,reacentLoginPw);
					}
					
					// This runs after every successful connect. Fast login and SDK login pass null
					// for the name.
					PlayerPrefs.SetString("LastLoginID",reacentLoginName);
					// Any stored password key is removed, and addReacentLogin also stores an empty
					// password.
					PlayerPrefs.DeleteKey("LastLoginPW");
					
					Utility.DebugLog("save to playerprefs "+reacentLoginName);
					
					showToolBarSimple();
				}
				else
				{
                    Utility.DebugLogWarning("NetSender.Instance.Connect fail");
					showOffPanelLoading();
					Globals.Instance.GUIListener.OnMyTipsUIShow(TipsUI.TipType.LoginNetError);
                    m_iLoginStep = -1;
				}
			}
			else if(result == -1)
			{
				Globals.Instance.GUIListener.OnReconnectUIShow(false);
				Globals.Instance.PopupNumberManager.AddElement(ElementProperty.ElePos.EP_Middle,Globals.Instance.LangManager.GetString(132));
			}
		}
	}
	
	/// <summary>
	/// Reaches the main player's property through GetMainPlayer, so a main player must exist at
	/// this point.
	/// </summary>
	private void SetMainPlayerSessionID(string ip, int port, string sessionID, long expireTime)
	{
		//由于从断线重连进入游戏时，sessio信息需要重新获取，所以每次获取后都需要保存，由于此处是第一次获取玩家ID，故添加此代码
		Actor main = Globals.Instance.PlayerManager.GetMainPlayer();
		main.m_property.m_mainPro.SetReconnectInfo(ip, port, sessionID, expireTime);
	}

	
	/// <summary>
	/// Returns without any change when the ID is already listed. A new entry always stores an empty
	/// password, whatever is passed, and the whole list is then saved as JSON.
	/// </summary>
	public void addReacentLogin(string id ,string passward)
	{
		for(int i=0;i<reacentLoginArray.Count;i++)
		{
			Hashtable hashtable = (Hashtable)reacentLoginArray[i];
			
			string resultid = hashtable["ID"].ToString();
			string resultpassward = hashtable["Password"].ToString();
			
			if(resultid==id)
			{
				return;
			}
		}
		
		Hashtable newhashtable = new Hashtable();
		newhashtable.Add("ID",id);
		newhashtable.Add("Password",string.Empty);
		reacentLoginArray.Add(newhashtable);
		
		string newReacentLoginArrayJsonEncode = MiniJSON.JsonEncode(reacentLoginArray);
		PlayerPrefs.SetString("ReacentLoginArray",newReacentLoginArrayJsonEncode);
	}
	
	public ArrayList getReacentLoginArray()
	{
		return reacentLoginArray;
	}
	
	/// <summary>
	/// Scans the whole list, so with duplicate IDs the last match is removed. PlayerPrefs is
	/// written only when a match was found.
	/// </summary>
	public void deleteReacentLogin(string id)
	{
		int target =-1;
		
		for(int i=0;i<reacentLoginArray.Count;i++)
		{
			Hashtable hashtable = (Hashtable)reacentLoginArray[i];
			
			string resultid = hashtable["ID"].ToString();
			string resultpassward = hashtable["Password"].ToString();
			
			if(resultid==id)
			{
				target = i;
			}
		}
		
		if(target!=-1)
		{
			reacentLoginArray.RemoveAt(target);
			
			string newReacentLoginArrayJsonEncode = MiniJSON.JsonEncode(reacentLoginArray);
			PlayerPrefs.SetString("ReacentLoginArray",newReacentLoginArrayJsonEncode);
		}
	}
	
	/// <summary>
	/// When the key is missing, PlayerPrefs.GetString returns an empty string, which leads to a
	/// fresh list. Saved data must decode to a JSON array.
	/// </summary>
	private void initReacentLoginArray()
	{
		string reacentloginArrayJsonDecode = PlayerPrefs.GetString("ReacentLoginArray");
		Utility.DebugLog("initReacentLoginArray:" + reacentloginArrayJsonDecode);
		if (reacentloginArrayJsonDecode != string.Empty)
		{
			reacentLoginArray = (ArrayList)MiniJSON.JsonDecode(reacentloginArrayJsonDecode);
			Utility.DebugLog("read reacentLoginArray:");
		}
		else
		{
			reacentLoginArray = new ArrayList();
			Utility.DebugLog("new reacentLoginArray:");
		}
	}
	
	
	/// <summary>
	/// Creates the loading panel under the "LoginUI" object at z -30. It is named "panelLoading" so
	/// that showOffPanelLoading can find it.
	/// </summary>
	public void showPanelLoading()
	{
		GameObject obj =  Instantiate(Resources.Load("GUI/Panel-Loading")) as GameObject;
		obj.name = "panelLoading";
		obj.transform.parent = GameObject.Find("LoginUI").transform;
		obj.transform.localPosition = new Vector3(0,0,-30);
	}
	
	public void showOffPanelLoading()
	{
		
		// GameObject.Find returns one match, so each call removes at most one panel. Repeated
		// showPanelLoading calls need as many hides.
		GameObject t = GameObject.Find("panelLoading");
		if (t!=null)
		{
			Destroy(t);
		}
	}
	
	/// <summary>
	/// An id of 0 shows the placeholder text (string 222) and leaves the fields and PlayerPrefs
	/// unchanged. The bracketed hex codes are NGUI colour tags for the two parts of the label.
	/// </summary>
	public void setService(int serviceID , string serviceName)
	{

		if (serviceID == 0)
		{
			serviceBtnLabel.text = "[fff000]"+Globals.Instance.LangManager.GetString(222)+"   [ffffff]"+Globals.Instance.LangManager.GetString(223);
		}
		else
		{
			lastServiceID = serviceID;
			lastServiceName = serviceName;
			
			//使数字不会被判断为id而报错
			serviceid = serviceID;
			
			serviceBtnLabel.text = "[fff000]"+serviceName+"   [ffffff]"+Globals.Instance.LangManager.GetString(223);
			
			PlayerPrefs.SetString("LastServiceID",lastServiceID.ToString());
			PlayerPrefs.SetString("LastServiceName",lastServiceName);
			Utility.DebugLog(" LastServiceID:"+lastServiceID);
		}
		
	}
	
	/// <summary>
	/// With no saved id, it picks the first entry whose status is not "shutdown". If every entry is
	/// shut down, the loop ends on the last entry and that one is used. With a saved id, it looks
	/// up that server's name; when the name is still null, the first sorted server is used instead.
	/// The list must hold at least one entry.
	/// </summary>
	private void initLastService()
	{
		string LastServiceIDJsonDecode = PlayerPrefs.GetString("LastServiceID").ToString();
		if(LastServiceIDJsonDecode==string.Empty)
		{
			Hashtable serviceTable = Globals.Instance.GUIListener.loginUI.getServices();
			ArrayList serviceList = (ArrayList)(serviceTable["services"]);
			Hashtable myServiceTable=null;
			for(int i=0;i<serviceList.Count;i++)
			{
				myServiceTable = (Hashtable)serviceList[i];
				
				string resultservicestatus = myServiceTable["status"].ToString();
				if(resultservicestatus != "shutdown")
				{
					break;
				}
			}
			
			if(myServiceTable!=null)
			{
				lastServiceID = int.Parse(myServiceTable["id"].ToString());
				lastServiceName = myServiceTable["name"].ToString();
				
				PlayerPrefs.SetString("LastServiceID",lastServiceID.ToString());
				PlayerPrefs.SetString("LastServiceName",lastServiceName);
				Utility.DebugLog("create LastServiceID:"+lastServiceID+" LastServiceName:"+lastServiceName);
			}
		}
		else
		{
			lastServiceID = int.Parse(LastServiceIDJsonDecode);
			
			Hashtable serviceTable = Globals.Instance.GUIListener.loginUI.getServices();
			ArrayList serviceList = (ArrayList)(serviceTable["services"]);
			string firstServerName = ((Hashtable)serviceList[0])["name"].ToString();
			int firstServerId = int.Parse(((Hashtable)serviceList[0])["id"].ToString());
			
			for(IEnumerator it = serviceList.GetEnumerator();it.MoveNext();)  
			{      
		        Hashtable hashTable = (Hashtable)it.Current;

				int resultserviceid = int.Parse(hashTable["id"].ToString());
				if(resultserviceid==lastServiceID)
				{				
					// The name is replaced only for a matching id. A stale id whose name was
					// already set keeps both values.
					lastServiceName = hashTable["name"].ToString();
					PlayerPrefs.SetString("LastServiceName",lastServiceName);
				}
			}
			
			// Example: the saved id is 7, no server 7 is listed, and this is the first run, so the
			// name is null. The first sorted server's id and name are then used, and PlayerPrefs
			// is not updated.
			if(lastServiceName==null)
			{
				lastServiceName = firstServerName;
				lastServiceID = firstServerId;
			}
			Utility.DebugLog("read LastServiceID:"+lastServiceID+" LastServiceName:"+lastServiceName);
		}
	}

	
	public void loginSuccessRemovePanelLogin()
	{
		GameObject obj =  GameObject.Find("PanelLogin");
		if(obj!=null)
		{
			Destroy(obj);
		}
	}

	/// <summary>
	/// Account login: posts the user name and password to the page at url. Status 0 passes the
	/// returned userid to DoLogin, together with the name and password for the recent-login list.
	/// Status -2 shows the login error tip, and status -1 only hides the loading panel.
	/// </summary>
	public IEnumerator DoDctLogin(string url, string name, string password, bool add2ReacentLogin)
	{
       
		Utility.DebugLog("DoDctLogin url:" + url +" name:"+name);
		
		WWWForm wf = new WWWForm();
		wf.AddField("key", "YOUR_LOGIN_KEY");
		wf.AddField("username", name);
		wf.AddField("password", password);
		
		WWW www = new WWW(url, wf);
		
		while (!www.isDone)
		{
			yield return new WaitForSeconds(0.5f);
		}
		if (www.error != null)
		{
			Utility.DebugLog("dctlogin error: "+www.error);
			showOffPanelLoading();
			Globals.Instance.GUIListener.OnMyTipsUIShow(TipsUI.TipType.LoginNetError);
		}
		else
		{
/*
        (1)错误码 说明 
		0 成功 
		-1 为用户不存在 (status) 
		-2 为密码错误 
		-3 注册失败 
		-4 游戏未进行测试注册
 {"status": 0, "user": {"userid": "2025"}}
 */
            Utility.DebugLog("dctlogin result: " + www.text);
			string retData = www.text;
			
			Hashtable  t =(Hashtable)MiniJSON.JsonDecode(retData);
			int result = int.Parse (t["status"].ToString());
			
			if (result == 0)
			{
				Hashtable userTable = (Hashtable)t["user"];
                string  userid = userTable["userid"].ToString();
				
				// this.url is the host field, because the url parameter holds the account login
				// page.
				StartCoroutine(DoLogin(string.Format("http://{0}/session/get",this.url), userid, add2ReacentLogin, name, password));
			}
			else if(result == -1)
			{
				Utility.DebugLog("error  dctlogin result = -1: ");
				showOffPanelLoading();
			}
            else if (result == -2)
            {
                Globals.Instance.GUIListener.OnMyTipsUIShow(TipsUI.TipType.LoginError);
                showOffPanelLoading();
                Utility.DebugLog("error  dctlogin result = -2: ");
            }

		}
	}
	
	
	/// <summary>
	/// Hides the fast, login and logout buttons, leaving the enter-game route.
	/// </summary>
	public void initLastLogin()
	{
		fasterGameBtn.gameObject.SetActiveRecursively(false);
		loginBtn.gameObject.SetActiveRecursively(false);
		logoutBtn.gameObject.SetActiveRecursively(false);
	}

	//进入游戏按钮  默认是用channel
	public void onEnterGameBtnClick()
	{
		// After a successful SDK login, the passport that onUserLoginSuccess saved is used
		// directly. Otherwise the switching flag is cleared so that DoCommonSDKLogin is not
		// skipped, and the SDK login starts.
		if(m_AnySDKLoginSucceeded)
		{
			showPanelLoading();
			string my_passport = PlayerPrefs.GetString("ANYSDK_passport");
			StartCoroutine(DoLogin(string.Format("http://{0}/session/get", this.url), my_passport,false,null,null));
		}
		else
		{
            // 开启SDK登录
			m_IsSwitchingAccount=false;
			DoCommonSDKLogin();
		}
	}

		
	public void onLogoutClick()
	{

		nameLabel.gameObject.SetActiveRecursively(false);
		logoutBtn.gameObject.SetActiveRecursively(false);
	}
	
	//SDK
	
	//新的初始化SDK，统一改为SDKPortal这个类
	public static void InitCommonSDK()
	{
		SDKPortal.InitSDK();
	}

	public void DoCommonSDKLogin()
	{
		// Skipped only for this one channel id while an account switch is pending, so the
		// automatic triggers do not start a login then.
		if(string.Compare(Globals.Instance.channelID, "888005") == 0 && m_IsSwitchingAccount == true)
		{
			return;
		}
		SDKPortal.DoCommonSDKLogin();
	}
	
	public void ShowAnnouncePopup()
	{
		SDKPortal.ShowAnnouncePopup();
	}

	/// <summary>
	/// Returns the channel unchanged, so the passport prefix equals the channel id.
	/// </summary>
	public string getPassportPrefix4Channel(string channel)
	{
        return channel;
	}
	
	/// <summary>
	/// Ignores an empty message or JSON that is not an object. Otherwise the passport is channel +
	/// "_" + uid; for example, channel "abc" and uid "42" give "abc_42". For the channel 000286, or
	/// when the result exceeds 64 characters and the uid fits in 64, the uid alone is used. The
	/// channel and passport are saved for onEnterGameBtnClick.
	/// </summary>
	public void onUserLoginSuccess(string msg)
	{
		if(!String.IsNullOrEmpty(msg))
		{
			Hashtable jsonTable = (Hashtable)MiniJSON.JsonDecode(msg);
			if(jsonTable != null)
			{
				m_AnySDKLoginSucceeded = true;
				string my_uid = jsonTable["uid"].ToString();
				string my_channel = jsonTable["channel"].ToString();
                
                string my_passport = getPassportPrefix4Channel(my_channel) + "_" + my_uid;
				
				Globals.Instance.channelID = my_channel;
				if (string.Compare(my_channel, "000286") == 0)
				{
					my_passport = my_uid;
				}
				else
				{
					//sougou的passport长度超过64，用uid代替
					if(my_passport.Length > 64 && my_uid!=null && my_uid.Length<=64)
					{
						my_passport = my_uid;
					}
				}

				PlayerPrefs.SetString("ANYSDK_channel",my_channel);
				PlayerPrefs.SetString("ANYSDK_passport",my_passport);
			}
		}
	}
	
	public void onUserLoginNetworkError(string msg)
	{
	}
	
	public void onUserLoginNoNeed(string msg)
	{
	}
	
	public void onUserLoginFailed(string msg)
	{
		UnityEngine.Debug.Log("onUserLoginFailed:" + msg);
	}
	
	//渠道的账户切换成功 
	public void onUserAccountSwitchSuccess(string msg)
	{
		UnityEngine.Debug.Log("onUserAccountSwitchSuccess:" + msg);
		m_AnySDKLoginSucceeded = false;
		m_IsSwitchingAccount=true;
		//回到登陆界面
        Globals.Instance.backToLoginUI(false);
	}
	
	public void logOffAnySDKUser()
	{
        // Calls logout only when the user plugin reports that it supports it.
        if (anysdk.AnySDKUser.isSupportFunction("logout"))
        {
            anysdk.AnySDKUser.callFunction("logout");
	        
        }

	}

    public void prepare4BacktoLoginUI()
    {
        
        
        // Forces the next enter-game click to run the SDK login again.
        m_AnySDKLoginSucceeded = false;
    }

	//游戏服务器组排序
	private class MySortCompare:IComparer
	{
		public MySortCompare()
		{        
		}
		
		public int Compare(object x, object y)
		{
			Hashtable tx = (Hashtable)x;
			Hashtable ty = (Hashtable)y;
			
			int x_serviceid = int.Parse(tx["id"].ToString());
			int x_stateflag = int.Parse(tx["stateflag"].ToString());
			int y_serviceid = int.Parse(ty["id"].ToString());
			int y_stateflag = int.Parse(ty["stateflag"].ToString());
			
			int x_weight = (x_stateflag==1 ? x_serviceid +10000 : x_serviceid);
			int y_weight = (y_stateflag==1 ? y_serviceid +10000 : y_serviceid);
			
			//x <y 时返回 - x要放在y后面
			if(x_weight<y_weight)
			{
				// Returning 1 when x weighs less places x after y, which produces the descending
				// order.
				return 1;
			}
			else if(x_weight>y_weight)
			{
				return -1;
			}
			else
			{
				return 0;
			}
		}
	}
}
