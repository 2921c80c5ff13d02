/*
 * Holds the screen references that the scene assigns and shows or hides those screens on request.
 * The tips screen has its confirm and return handlers cleared on every show, so handlers left by
 * an earlier caller are not reused.
 */
using UnityEngine;

// Routes the scripts' requests to the screens the scene wires in.
public class GUIListener : MonoBehaviour {

	public LoginUI loginUI;
	public TipsUI tipsUI;
	public ActiveUI activeUI;
	public BattleUI battleUI;
	public BattleSweepUI battleSweepUI;
	public GameObject reconnectUI;

	public void OnTipsUIShow(TipsUI.TipType type)
	{
		tipsUI.m_TipType = type;
		tipsUI.m_OnConfirmClick = null;
		tipsUI.m_OnReturnClick = null;
		tipsUI.gameObject.SetActive(true);
	}

	public void OnMyTipsUIShow(TipsUI.TipType type)
	{
		OnTipsUIShow(type);
	}

	public void OnBattleSweepUIShow(bool show)
	{
		// The sweep and reconnect screens may be left unassigned, and then these calls do nothing.
		// The tips and battle methods have no such check.
		if (battleSweepUI != null)
		{
			battleSweepUI.gameObject.SetActive(show);
		}
	}

	public void OnReconnectUIShow(bool show)
	{
		if (reconnectUI != null)
		{
			reconnectUI.SetActive(show);
		}
	}

	public void OnBattleUIShowFromActive(int actID, int index)
	{
		// The act id and index are written before the screen is activated.
		battleUI.m_ActID = actID;
		battleUI.m_ActIndex = index;
		battleUI.gameObject.SetActive(true);
	}
}
