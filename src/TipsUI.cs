using UnityEngine;

// The tip dialog: shows one TipType and runs the confirm or return callback when closed.
public class TipsUI : MonoBehaviour {

	public enum TipType
	{
		GoldNotEnough,
		BuyEnergyFree,
		BuyEnergyCost,
		BuyEnergyNoTimes,
		CardSlotFull,
		TipsBattleSweep,
		WarningSelectService,
		LoginNetError,
		LoginError
	};

	public delegate void OnClickCallback();

	public TipType m_TipType;
	public OnClickCallback m_OnConfirmClick;
	public OnClickCallback m_OnReturnClick;

	public void OnConfirmBtnClick()
	{
		gameObject.SetActive(false);
		if (m_OnConfirmClick != null)
		{
			m_OnConfirmClick();
		}
	}

	public void OnReturnBtnClick()
	{
		gameObject.SetActive(false);
		if (m_OnReturnClick != null)
		{
			m_OnReturnClick();
		}
	}
}
