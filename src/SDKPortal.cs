/*
 * Bridges the game to a Java class on Android: outgoing calls for login, payment, role event
 * reports and generic commands go through one cached AndroidJavaClass, and OnMessage parses JSON
 * messages and routes them by type and subtype to the registered AnySDK login callback or to
 * Globals. InitSDK reports initialisation success straight to the login callback without calling
 * Java.
 */
using UnityEngine;
using System.Collections;
using anysdk;
using System;

public class SDKPortal {
	
	private static AndroidJavaClass m_AndroidJavaClass = null;
	private static AndroidJavaClass GetJavaPortalClass() {
		
		// The Java class handle is created on first use and reused by every later call.
		if (m_AndroidJavaClass == null) {
			m_AndroidJavaClass = new AndroidJavaClass("com.syvolor.minisdk.CommonSDKPortal");
		}
		
		return m_AndroidJavaClass;
	}
	
	public static void InitSDK() {
		ILoginCallbackInterface loginCallback = AnySDKCallbackHolder.getLoginCallback();
		if(loginCallback != null)
		    loginCallback.onUserPluginXInitSuccess("success");
	}
	
	public static void DoCommonSDKLogin() {
		
		AndroidJavaClass Jc = GetJavaPortalClass();
		Jc.CallStatic("DoCommonSDKLogin");
	}
	
	public static void PayForProduct(string productID, 
	                                  int price,
	                                  string billingBaseUrl,
	                                  string passport,
	                                  int serverid,
	                                  string region,
	                                  string servername,
	                                  string udid,
	                                  string Product_Name,
	                                  string Role_Id,
	                                  string Role_Name,
	                                  string Role_Grade,
	                                  string Role_Balance,
	                                  string Role_VipLevel,
	                                  string Guild_Name) {
		
		AndroidJavaClass Jc = GetJavaPortalClass();
		// The numeric price and server id are converted, so every argument crosses to Java as a
		// string, in this fixed order.
		Jc.CallStatic("PayForProduct", productID, price.ToString(), billingBaseUrl, passport, serverid.ToString(), region, servername, udid, Product_Name, Role_Id, Role_Name, Role_Grade, Role_Balance, Role_VipLevel, Guild_Name);
	}
	
	public static void sendGameRoleEventNotification(string eventId) {
		string value = string.Empty;
		
		// Role fields come from the main player, so this is only meaningful once one exists.
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer ();
		PlayerPropertyMain property = player.m_property.m_mainPro;
		
		string roleId = string.Format("{0}", property.m_id);
		string roleName = property.m_name;
		string level = string.Format("{0}", property.m_level);
		
		int chargeMoney = 0;
		// Balance is the sum of the two gold fields, e.g. 100 and 25 report as 125.
		chargeMoney += property.m_gold1;
		chargeMoney += property.m_gold2;
		
		string balance = string.Format("{0}", chargeMoney);
		
		string vip = string.Format("{0}", property.m_VipInfo.level);
		
		string guild = "???";

		string server = PlayerPrefs.GetString("LastServiceName");
		string serverid = string.Format("{0}", PlayerPrefs.GetInt("serverid"));
		
		// Colons are stripped from free-text fields because the value string uses colons as
		// separators; e.g. a name A:B is sent as AB.
		roleName = roleName.Replace(":", string.Empty);
		guild = guild.Replace(":", string.Empty);
		server = server.Replace(":", string.Empty);
		
		// Fields go out as id:name:level:balance:vip:guild:server:serverid.
		value = roleId + ":" + roleName + ":" + level + ":" + balance + ":" + vip + ":" + guild + ":" + server + ":" + serverid;
		
		AndroidJavaClass Jc = GetJavaPortalClass();
		Jc.CallStatic("onGameEventNotification", eventId, value);
	}
	
	public static void ShowAnnouncePopup() {
	}
	
	public static void RunSimpleCommand(string command, string param) {
		
		AndroidJavaClass Jc = GetJavaPortalClass();
		Jc.CallStatic("runSimpleCommand", command, param);
	}
	
	public static void OnMessage(string message) {
		
		// A message that decodes to null leaves the three fields empty, so no branch below
		// matches.
		Hashtable jsonObj = (Hashtable)MiniJSON.JsonDecode(message);
			
		string type = string.Empty;
		string subtype = string.Empty;
		string value = string.Empty;
			
		if (jsonObj != null) {
			type = jsonObj["type"].ToString();
			subtype = jsonObj["subtype"].ToString();
			value = jsonObj["value"].ToString();
		}
			
		// Each type acts only on the listed subtypes; other subtypes and unknown types are
		// ignored.
		if (type.CompareTo("login") == 0) {

			if (subtype.CompareTo("success") == 0) {
				ILoginCallbackInterface loginCallback = AnySDKCallbackHolder.getLoginCallback();
				if(loginCallback != null)
					loginCallback.onUserLoginSuccess(value);
			}
			
		} else if(type.CompareTo("initsdk") == 0) {
			
			if (subtype.CompareTo("success") == 0) {
				ILoginCallbackInterface loginCallback = AnySDKCallbackHolder.getLoginCallback();
				if(loginCallback != null)
					loginCallback.onUserPluginXInitSuccess(value);
			}
		} else if(type.CompareTo("back2loginui") == 0) {
			
			if (subtype.CompareTo("success") == 0) {
		
				Globals.Instance.backToLoginUI(true);
				
			} else if(subtype.CompareTo("noautologin") == 0) {
				
				Globals.Instance.backToLoginUI(false);
			}
		} else if (type.CompareTo("enablePlatformSupportUserCenter") == 0) {
			if (subtype.CompareTo("success") == 0) {
				Globals.Instance.m_PlatformSupportUserCenter = true;
			}
		} else if (type.CompareTo("exitapp") == 0) {
			if (subtype.CompareTo("success") == 0) {
				Application.Quit();
			}
		}
	}
}
