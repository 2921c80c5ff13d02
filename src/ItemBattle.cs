/*
 * Shows one stage entry in the battle list and handles taps on it and on its sweep button. SetData
 * fills the labels and icon from a StageData and stores the needed energy, stage id, big-stage
 * flag, remaining uses, and whether the stage is locked or finished. OnClick and sweepClick check
 * energy again at tap time and reuse those fields. OnClick opens card selection for m_StageID,
 * which the caller sets, and stops auto battle on each path that opens no battle; sweepClick sends
 * a sweep command. Both offer an energy purchase when energy is short.
 */
using UnityEngine;
using System.Collections;

public class ItemBattle : MonoBehaviour {

	public UILabel CostLabel;
	public UILabel NameLabel;
	public UILabel TimesLabel;
	public GameObject IconSlot;
	public GameObject StateSlot;

	/// <summary>
	/// m_StageID is set from outside and used for card selection and sweeps; m_BattleStageID comes
	/// from StageData in SetData and goes to auto battle and analytics.
	/// </summary>
	public int m_StageID;
	public int m_BattleStageID;

	public UIAtlas BattleAtlas;
	public GameObject rushBtn;
	
	private bool m_bLessEnergy = false;
	private int m_NeedEnergy = 0;
	/// <summary>
	/// Set when a big stage's previous stage id is not below currentNormalStageID; OnClick then
	/// opens nothing.
	/// </summary>
	private bool m_bDisable = false;
	private bool m_bBigStage = false;
	private int m_LeftTimes = 0;

	public delegate void OnNewGuideClick();
	public OnNewGuideClick m_OnNewGuideClick;

	private string StrStageName = string.Empty;
	private string StrStageBoss = string.Empty;

	/// <summary>
	/// Set only when SetData gets bFinish true; sweepClick returns early while it is false.
	/// </summary>
	private bool finish;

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

	/// <summary>
	/// 最近挑战界面，不需要bFinish, times参数
	/// </summary>
	public void SetData(StageData sd, bool bFinish, int times, bool bBigStage)
	{
		LangManager lm = Globals.Instance.LangManager;

		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pm = player.m_property.m_mainPro;

		string[] s0 = new string[1];
		s0[0] = sd.needEnergy.ToString();

		string str = string.Empty;
		// The cost shows red here; each tap checks the energy again against m_NeedEnergy.
		m_NeedEnergy = sd.needEnergy;
		if (pm.m_energy < sd.needEnergy)
		{
			str = "[ff0000]";
			m_bLessEnergy = true;
		}

		CostLabel.text = str + Globals.Instance.LangManager.GetStringWithArgs(3, s0);
		NameLabel.text = sd.StageName;
		StrStageName = sd.StageName;
		m_BattleStageID = sd.StageID;
		m_bBigStage = bBigStage;
		m_LeftTimes = times;
		// Only big stages write TimesLabel: a locked one shows the previous stage's name in red
		// via string 57, otherwise SetTimes runs when times is 0 or more. For normal stages the
		// label is left as is.
		if (bBigStage)
		{
			if (sd.preStageID >= pm.m_StageInfo.currentNormalStageID)
			{
				m_bDisable = true;
				bool isBig = false;
				StageData sdPre = Globals.Instance.StageManager.GetStageData(sd.preStageID, out isBig);
				string[] s2 = new string[1];
				s2[0] = sdPre.StageName;
				TimesLabel.text = "[ff0000]" + lm.GetStringWithArgs(57, s2);
			}
			else if (times >= 0)
			{
				SetTimes(times);
			}
		}

		GameObject goCard = Globals.Instance.IconManager.GetHeadIcon(sd.StageIcon, -1);
		if (goCard != null)
		{
			goCard.transform.parent = IconSlot.transform;
			goCard.transform.localPosition = new Vector3(0, 0, -5);
			
			UISprite cardSprite = goCard.GetComponent<UISprite>();
			if (cardSprite != null)
			{
				cardSprite.MakePixelPerfect();
			}

			StrStageBoss = sd.StageIcon;
		}

		// A finished stage gets a state sprite at depth 1; an unfinished one hides rushBtn.
		if (bFinish)
		{
			UISprite sprite = NGUITools.AddSprite(StateSlot, BattleAtlas, BattleAtlas.spriteList[14].name);
			if (sprite)
			{
				sprite.transform.localPosition = new Vector3(0, 0, -2);
				sprite.MakePixelPerfect();
				sprite.depth = 1;
			}
			finish = bFinish;
		}
		else
		{
			rushBtn.SetActive(false);
		}
	}
	
	/// <summary>
	/// The denominator is fixed at 2: times 1 gives the prefix text then "1/2", and times 0 turns
	/// the count red.
	/// </summary>
	public void SetTimes(int times)
	{
		string times_text = Globals.Instance.LangManager.GetString(16);
		if (times == 0)
		{
			times_text += "[ff0000]";
		}
		
		TimesLabel.text = times_text + times + "/" + 2;
	}

	/// <summary>
	/// Same gold check as in ItemActiveChild, with an extra Umeng.GA.Buy report on success.
	/// </summary>
	private IEnumerator CheckBuyEnergyCost(int cost)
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
			Umeng.GA.Buy("Energy", 1, cost);
			Globals.Instance.DataAnalysisManager.CollectBuyEnergyCost(cost);
		}
	}

	/// <summary>
	/// 鼠标单击
	/// </summary>
	public void OnClick()
	{
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pm = player.m_property.m_mainPro;

		// Recomputed here because energy may have changed since SetData.
		m_bLessEnergy = pm.m_energy < m_NeedEnergy;
		if (m_bLessEnergy)
		{
			if (pm.m_EnergyInfo.count < 20)
			{
				VipInfo vipInfo = pm.m_VipInfo;
				OtherDataManager odm = Globals.Instance.OtherDataManager;
				AddValueData data = Globals.Instance.OtherDataManager.GetEnergyCostData(vipInfo.level);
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
					data = Globals.Instance.OtherDataManager.GetEnergyCostDataByTimes(pm.m_EnergyInfo.count + 1);

					Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.BuyEnergyCost);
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

			// 自动挑战停止
			Globals.Instance.AutoBattleManager.enableAutoBattle(false);
		}
		else
		{
			// 大关卡，剩余次数为0则不允许挑战
			if (m_bBigStage && m_LeftTimes <= 0)
			{
				// 自动挑战停止
				Globals.Instance.AutoBattleManager.enableAutoBattle(false);
				return;
			}

			// A locked stage opens nothing here, yet the new-guide callback below still runs.
			if (!m_bDisable)
			{
				if (pm.HasCardBagFull())
				{
					Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.CardSlotFull);

					// 自动挑战停止
					Globals.Instance.AutoBattleManager.enableAutoBattle(false);
				}
				else
				{
					// 打开上阵卡牌界面
					Globals.Instance.GUIListener.battleUI.OnSelectFriendShow(m_StageID);

					// 自动挑战保存站位ID到配置和AutoBattleManager中
					Globals.Instance.ShareManager.SaveBossStageInfo(StrStageName, StrStageBoss);
					Globals.Instance.DataAnalysisManager.CollectBattleID(m_BattleStageID);
					Globals.Instance.AutoBattleManager.battleStageID = m_BattleStageID;

					Utility.DebugLog(">>>>auto battle save stageid:" + m_BattleStageID, this);
				}
			}

			// Runs whenever energy sufficed and the big-stage use check passed, even for a locked
			// stage or a full card bag, and then stops auto battle.
			if (m_OnNewGuideClick != null)
			{
				m_OnNewGuideClick();

				// 自动挑战停止
				Globals.Instance.AutoBattleManager.enableAutoBattle(false);
			}			
		}
	}

	/// <summary>
	/// Checks run in this order: global sweep permission with a tip, finished stage, energy with
	/// purchase tips, big-stage uses, then card bag for unlocked stages only.
	/// </summary>
	public void sweepClick()
	{
		Actor player = Globals.Instance.PlayerManager.GetMainPlayer();
		PlayerPropertyMain pm = player.m_property.m_mainPro;

		if (!Globals.Instance.canEnableBattleSweep())
		{
			Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.TipsBattleSweep);
			return;
		}

		if (!finish)
		{
			return;
		}

		// 能量不足
		m_bLessEnergy = pm.m_energy < m_NeedEnergy;
		if (m_bLessEnergy)
		{
			if (pm.m_EnergyInfo.count < 20)
			{
				VipInfo vipInfo = pm.m_VipInfo;
				OtherDataManager odm = Globals.Instance.OtherDataManager;
				AddValueData data = Globals.Instance.OtherDataManager.GetEnergyCostData(vipInfo.level);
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
					data = Globals.Instance.OtherDataManager.GetEnergyCostDataByTimes(pm.m_EnergyInfo.count + 1);

					Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.BuyEnergyCost);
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
			return;
		}

		// 大关卡，剩余次数为0则不允许挑战
		if (m_bBigStage && m_LeftTimes <= 0)
		{	
			return;
		}

		// 卡牌背包已满
		if (!m_bDisable)
		{
			if (pm.HasCardBagFull())
			{
				Globals.Instance.GUIListener.OnTipsUIShow(TipsUI.TipType.CardSlotFull);
				return;
			}
		}

		// A normal stage always asks for 10 sweeps whatever m_LeftTimes holds; a big stage with 2
		// left asks for 2.
		int contTimes = m_LeftTimes;
		if (!m_bBigStage)
		{
			contTimes = 10;
		}
		int isBigStage = m_bBigStage ? 1 : 0;
		Utility.DebugLog("sweep click stageID:" + m_StageID + " isBigStage:" + m_bBigStage + " leftTimes:" + contTimes);
		Globals.Instance.GUIListener.OnBattleSweepUIShow(true);
		NetSender.Instance.SendStageSweepCmd(m_StageID, isBigStage, contTimes, 0, 0);
	}

}
