/*
 * Fills one entry of an activity list (name, reward, count, state badge, card icon) and turns taps
 * on it or on its sweep button into server commands or tips. SetData reads m_ActType, m_ActStage
 * and sweepLeftTime to decide whether the sweep button shows, so the caller sets those first; it
 * then stores m_State, m_Index and m_ActID for OnClick and sweepClick. DisableBackground sets the
 * m_IsEnable flag that gates OnClick. When energy is short, both tap paths go through
 * OnEnergyLessTipShow, which offers a free or paid energy purchase and, for a paid one, runs
 * CheckBuyEnergyCost as a coroutine.
 */
using UnityEngine;
using System.Collections;

public class ItemActiveChild : MonoBehaviour {
	
	public UILabel NameLabel;
	public UILabel RewardLabel;
	public UILabel NumLabel;
	public GameObject IconSlot;
	public UIImageButton Background;
	public UISprite m_NormalBackground;
	public UISprite m_GrayBackground;
	public UISprite stateSprite;
	private GameObject m_CardIcon;
	public UIAtlas m_Atlas;
	public UIAtlas m_Atlas1;
	public UIAtlas m_CommonAtlas;

	public GameObject sweepBtn;
	
	public int m_ActID = -1;
	public int m_Index = -1;
	/// <summary>
	/// Stays -1 until SetData; OnClick acts only on states 0 and 1.
	/// </summary>
	private int m_State = -1;
	
	private int m_NeedEnergy = 0;
	
	public int m_ActType = -1;
	public int m_ActStage = -1;
	public int sweepLeftTime = 0;
	
	/// <summary>
	/// Starts false, so the entry ignores taps until SetData enables it through DisableBackground.
	/// </summary>
	private bool m_IsEnable = false;

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
		
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
		
	}
	
	public void SetData(string name, int needEnergy, string reward, string icon, int cardID, string numstr, int state, int slot, int actID)
	{
		// Hidden first, then shown only for a daily-challenge entry (m_ActType 0) when sweeping is
		// globally allowed, uses remain and the stage is already passed.
		sweepBtn.SetActive(false);

		// 如果是每日挑战， 则判断能否扫荡
		bool isAct0_StagePassed            = Globals.Instance.GUIListener.activeUI.isStagePassed(m_ActStage);
		if (m_ActType == 0
			&& Globals.Instance.canEnableBattleSweep()
			&& sweepLeftTime > 0
			&& isAct0_StagePassed)
		{
			sweepBtn.SetActive(true);
		}

		Utility.DebugLogWarning("icon:" + icon);
		// The badge from an earlier SetData is destroyed before a new one may be added, so reusing
		// the entry does not stack badges.
		if (stateSprite != null)
		{
			GameObject.Destroy(stateSprite.gameObject);
		}
		
		NameLabel.text = "[fff900]" + name;
		RewardLabel.text = " [00ff00]" + reward;
		NumLabel.text = "[00ff00]" + numstr;
		
		m_NeedEnergy = needEnergy;
		
		// States -1 and 2 gray the entry out while 0 and 1 enable it. State -1 always gets the
		// spriteList[3] badge; 0 and 1 get spriteList[2] or [1] only when actID is 0, 1, 2 or
		// passes actIDMod. Any other state leaves the enabled flag and backgrounds as they were.
		if (state == -1)
		{
			DisableBackground(false);
			stateSprite = NGUITools.AddSprite(this.gameObject, m_Atlas, m_Atlas.spriteList[3].name);
			if (stateSprite)
			{
				stateSprite.MakePixelPerfect();
				stateSprite.transform.localPosition = new Vector3(185, -14, -2);
			}
		}
		else if (state == 0)
		{
			DisableBackground(true);
			if (actID == 0 || actID == 1)
			{
				stateSprite = NGUITools.AddSprite(this.gameObject, m_Atlas, m_Atlas.spriteList[2].name);
				if (stateSprite)
				{
					stateSprite.MakePixelPerfect();
					stateSprite.transform.localPosition = new Vector3(185, -14, -2);
				}
			}
			else if (actID == 2 || actIDMod(actID))
			{
				stateSprite = NGUITools.AddSprite(this.gameObject, m_Atlas, m_Atlas.spriteList[2].name);
				if (stateSprite)
				{
					stateSprite.MakePixelPerfect();
					stateSprite.transform.localPosition = new Vector3(185, -14, -2);
				}
			}
		}
		else if (state == 1)
		{
			DisableBackground(true);
			if (actID == 0 || actID == 1)
			{
				stateSprite = NGUITools.AddSprite(this.gameObject, m_Atlas, m_Atlas.spriteList[1].name);
				if (stateSprite)
				{
					stateSprite.MakePixelPerfect();
					stateSprite.transform.localPosition = new Vector3(185, -14, -2);
				}
			}
			else if (actID == 2 || actIDMod(actID))
			{
				stateSprite = NGUITools.AddSprite(this.gameObject, m_Atlas, m_Atlas.spriteList[1].name);
				if (stateSprite)
				{
					stateSprite.MakePixelPerfect();
					stateSprite.transform.localPosition = new Vector3(185, -14, -2);
				}
			}
		}
		else if (state == 2)
		{
			DisableBackground(false);
		}

		// The previous icon goes too, so that only the new card shows and takes taps.
		if (m_CardIcon != null)
		{
			GameObject.Destroy(m_CardIcon);
		}
		GameObject goCard = Globals.Instance.IconManager.GetHeadIcon(icon, -1);
		m_CardIcon = goCard;
		if (goCard != null)
		{
			goCard.transform.parent = IconSlot.transform;
			goCard.transform.localPosition = new Vector3(0, 0, -1);
			
			UISprite cardSprite = goCard.GetComponent<UISprite>();
			if (cardSprite != null)
			{
				cardSprite.MakePixelPerfect();
			}

			// A card id of 0 leaves the icon without collider or CardHeadInfo; otherwise it gets a
			// unit-size collider and card info at level 1.
			if (cardID != 0)
			{
				BoxCollider collider = goCard.AddComponent<BoxCollider>();
				if (collider)
				{
					collider.size = new Vector3(1, 1, 1);
				}

				CardHeadInfo info = goCard.GetComponent<CardHeadInfo>();
				if (info == null)
				{
					info = goCard.AddComponent<CardHeadInfo>();
				}
				info.m_CardID = cardID;
				info.m_Level = 1;
			}
		}
		// Stored after the visuals are built; OnClick reads all three.
		m_State = state;
		m_Index = slot;
		m_ActID = actID;
	}
	
	/// <summary>
	/// Despite the name, true enables the entry: collider on, normal background shown, gray hidden.
	/// Either background may be null and is then skipped.
	/// </summary>
	public void DisableBackground(bool bEnable)
	{
		m_IsEnable = bEnable;
		
		if (bEnable)
		{
			BoxCollider collider = Background.GetComponent<BoxCollider>();
			if (collider)
			{
				collider.enabled = true;
			}

			if (m_NormalBackground != null)
			{
				m_NormalBackground.gameObject.SetActiveRecursively(true);
			}

			if (m_GrayBackground != null)
			{
				m_GrayBackground.gameObject.SetActiveRecursively(false);
			}
		}
		else
		{
			BoxCollider collider = Background.GetComponent<BoxCollider>();
			if (collider)
			{
				collider.enabled = false;
			}

			if (m_NormalBackground != null)
			{
				m_NormalBackground.gameObject.SetActiveRecursively(false);
			}

			if (m_GrayBackground != null)
			{
				m_GrayBackground.gameObject.SetActiveRecursively(true);
			}
		}
	}

	public void SetStateTokenFinish()
	{
		if (stateSprite != null)
		{
			GameObject.Destroy(stateSprite.gameObject);
		}

		stateSprite = NGUITools.AddSprite(this.gameObject, m_Atlas, m_Atlas.spriteList[3].name);
		if (stateSprite)
		{
			stateSprite.MakePixelPerfect();
			stateSprite.transform.localPosition = new Vector3(185, -14, -2);
		}
	}

	/// <summary>
	/// Gold is the sum of m_gold1 and m_gold2: with 30 and 20 on hand, a cost of 60 shows the gold
	/// tip after a 0.1 s wait, while a cost of 50 sends the buy command and records the cost.
	/// </summary>
	IEnumerator CheckBuyEnergyCost(int cost)
	{
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pm = player.m_property.m_mainPro;
		if (cost > pm.m_gold1 + pm.m_gold2)
		{
			yield return new WaitForSeconds(0.1f);
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.GoldNotEnough);
		}
		else
		{
			NetSender.Instance.SendBuyEnergyCmd();
			Globals.Instance.DataAnalysisManager.CollectBuyEnergyCost(cost);
		}
	}
	
	/// <summary>
	/// 能量不足的情况-----主界面相同代码
	/// </summary>
	private void OnEnergyLessTipShow()
	{
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pm = player.m_property.m_mainPro;

		// At 20 or more only the no-times tip shows. Below that, a free purchase is offered if the
		// VIP level's m_BuyTimes exceeds count; otherwise the price comes from the row for count +
		// 1, so count 3 looks up the 4th purchase.
		if (pm.m_EnergyInfo.count < 20)
		{
			VipInfo vipInfo = pm.m_VipInfo;
			OtherDataManager odm = Globals.Instance.OtherDataManager;
			AddValueData data = odm.GetEnergyCostData(vipInfo.level);
			if (data != null && data.m_BuyTimes > pm.m_EnergyInfo.count)
			{
				Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.BuyEnergyFree);
				Globals.Instance.GUIListener.tipsUI.m_OnConfirmClick = delegate()
				{
					NetSender.Instance.SendBuyEnergyCmd();
				};
			}
			else
			{
				data = odm.GetEnergyCostDataByTimes(pm.m_EnergyInfo.count + 1);
				
				Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.BuyEnergyCost);
				// The closure keeps the data looked up here, so confirming later uses this price.
				Globals.Instance.GUIListener.tipsUI.m_OnConfirmClick = delegate()
				{
					StartCoroutine(CheckBuyEnergyCost(data.m_BuyPrice));
				};
			}
		}
		else
		{
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.BuyEnergyNoTimes);
		}
	}

	/// <summary>
	/// 鼠标单击
	/// </summary>
	public void OnClick()
	{
		if (!m_IsEnable)
		{
			return;
		}

		// m_ActID 0 and 1 are checked before m_ActType, so those entries never reach the
		// daily-challenge branch. For 0, m_Index must lie in 0..4 or the tap is dropped.
		if (m_ActID == 0)
		{
			if (m_Index < 0 || m_Index > 4)
			{
				return;
			}
			
			if (m_State == 1)
			{
				NetSender.Instance.SendContSignReceiveCmd(m_Index);
			}
		}
		else if(m_ActID == 1)
		{
			if (m_State == 1)
			{
				NetSender.Instance.SendVipGiftReceiveCmd(m_Index);
			}
		}
		else if (m_ActType == 0 )		// 每日挑战
		{
			// State 0 opens the battle only after the energy and card-bag checks pass; state 1
			// claims the reward instead.
			if (m_State == 0)
			{			
				Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
				PlayerPropertyMain pm = player.m_property.m_mainPro;
				if (pm.m_energy < m_NeedEnergy)
				{
					OnEnergyLessTipShow();
				}
				else if (pm.HasCardBagFull())
				{
					Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.CardSlotFull);
				}
				else
				{
					Globals.Instance.GUIListener.OnBattleUIShowFromActive(m_ActID, m_Index);
				}
			}
			else if (m_State == 1)
			{
				NetSender.Instance.SendNormalActGetRewardCmd(m_ActID, m_Index);
			}
		}
		else if (m_State == 1)
		{
			NetSender.Instance.SendNormalActGetRewardCmd(m_ActID, m_Index);
		}
	}

	/// <summary>
	/// Checks run in order: uses left, energy, card bag. Only then is the sweep UI shown, given the
	/// activity id, and the command sent with m_ActStage, 0, sweepLeftTime as the count, the
	/// activity id and the index.
	/// </summary>
	public void sweepClick() 
	{
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pm = player.m_property.m_mainPro;

		if (sweepLeftTime <= 0)
		{
			return;
		}

		// 能量不足
		if (pm.m_energy < m_NeedEnergy)
		{
			OnEnergyLessTipShow();
			return;
		}

		// 卡牌背包已满
		if (pm.HasCardBagFull())
		{
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.CardSlotFull);
			return;
		}

		Utility.DebugLog("actID:" + m_ActID + " actItemID:" + m_Index + " leftTime:" + sweepLeftTime);
		Globals.Instance.GUIListener.OnBattleSweepUIShow(true);
		Globals.Instance.GUIListener.battleSweepUI.activityID = m_ActID;
		NetSender.Instance.SendStageSweepCmd(m_ActStage, 0, sweepLeftTime, m_ActID, m_Index);
	}

	/// <summary>
	/// 活动ID是否需要取余. 如果后两位大于等于50，需要取余
	/// </summary>
	private bool actIDMod(int actID)
	{
		// True when the last two digits are 50 or more: 153 gives 53 and returns true, 149 gives
		// 49 and returns false. C# keeps the sign, so -60 % 100 is -60 and returns false.
		int can_div_by_100 = 50;
		
		if (actID % 100 >= can_div_by_100)
		{
			return true;
		}

		return false;
	}
}
