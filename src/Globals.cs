/*
 * Scene singleton that creates every manager in Awake and exposes them, with the scene's
 * GUIListener, through the static Instance. Code that reads Instance before this Awake has run
 * gets null. It also gates battle sweep on VIP level, returns to the login screen after closing
 * the server connection, and passes the SDK's text messages on to SDKPortal.
 */
using UnityEngine;

// The game's hub: holds the managers and the scene's GUIListener, and receives the SDK's messages.
public class Globals : MonoBehaviour {

	public static Globals Instance { get; private set; }

	public GUIListener GUIListener;

	public float WidthScale = 1;
	public string channelID = string.Empty;
	public bool m_bIsCharNewlyCreated = false;
	public bool m_PlatformSupportUserCenter = false;

	public LangManager LangManager;
	public IconManager IconManager;
	public PlayerManager PlayerManager;
	public StageManager StageManager;
	public OtherDataManager OtherDataManager;
	public DataAnalysisManager DataAnalysisManager;
	public AutoBattleManager AutoBattleManager;
	public ShareManager ShareManager;
	public CardManager CardManager;
	public ItemManager ItemManager;
	public CreateCardHelper CreateCardHelper;
	public BundleManager BundleManager;
	public PopupNumberManager PopupNumberManager;

	void Awake()
	{
		// A second Globals in the scene would replace Instance with itself and with a fresh set of
		// managers.
		Instance = this;

		LangManager = new LangManager();
		IconManager = new IconManager();
		PlayerManager = new PlayerManager();
		StageManager = new StageManager();
		OtherDataManager = new OtherDataManager();
		DataAnalysisManager = new DataAnalysisManager();
		AutoBattleManager = new AutoBattleManager();
		ShareManager = new ShareManager();
		CardManager = new CardManager();
		ItemManager = new ItemManager();
		CreateCardHelper = new CreateCardHelper();
		BundleManager = new BundleManager();
		PopupNumberManager = new PopupNumberManager();
	}

	public bool canEnableBattleSweep()
	{
		// Sweep is allowed from VIP level 1 up. Level 0 disables it.
		return PlayerManager.GetMainPlayer().m_property.m_mainPro.m_VipInfo.level > 0;
	}

	public void backToLoginUI(bool autoLogin)
	{
		// The connection is closed first, so NetSender drops, with a warning, any command sent
		// while the login screen is up.
		NetSender.Instance.Close();

		LoginUI loginUI = GUIListener.loginUI;
		// prepare4BacktoLoginUI runs before the screen is activated, and the SDK login starts only
		// after both.
		loginUI.prepare4BacktoLoginUI();
		loginUI.gameObject.SetActive(true);

		if (autoLogin)
		{
			loginUI.DoCommonSDKLogin();
		}
	}

	/// <summary>
	/// The SDK's Java side sends its messages to this game object.
	/// </summary>
	public void OnMessage(string message)
	{
		SDKPortal.OnMessage(message);
	}
}
