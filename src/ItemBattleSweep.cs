/*
 * Fills one result panel of a sweep: a title with the run number, the energy, gold, silver and
 * experience labels, and up to 15 reward icons placed in m_Slots by position. SetData takes
 * everything from a RewardProto and builds the icons at once.
 */
using UnityEngine;
using System.Collections.Generic;
using myth;

public class ItemBattleSweep : MonoBehaviour {

	public UILabel titleLabel;
	public UILabel goldLabel;
	public UILabel silverLabel;
	public UILabel expLabel;
	public UILabel energyLabel;
	public GameObject[] m_Slots;


    public UIFont m_Font;
	public UIAtlas BattleAtlas;

    public GameObject rewardSlotPanel;

	private int energy;
	private int exp;
	private int gold;
	private int silver;
	private List<RewardItemProto> rewardItemList;
	private int sweepIndex;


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

	public void SetData(RewardProto proto, int sweepIndex)
	{
		// The field keeps the zero-based index; only the parameter is incremented below, so
		// sweepIndex 0 is titled as run 1.
		this.sweepIndex = sweepIndex;
		energy = proto.energy;
		exp = proto.experience;
		gold = proto.gold;
		silver = proto.silver;
		rewardItemList = proto.items;

		energyLabel.text = "" + energy;
		goldLabel.text = "" + gold;
		silverLabel.text = "" + silver;
		expLabel.text = "" + exp;

		// 第几次扫荡的标题
		string[] strIndex = { "" + (++sweepIndex) };
		titleLabel.text = "[ffffff]" + Globals.Instance.LangManager.GetStringWithArgs(298, strIndex);

		int rewardItemNum = proto.items.Count;
		// At most 15 rewards are placed, and m_Slots needs an entry for each one shown.
		for (int i = 0; i < rewardItemNum && i < 15; ++i)
		{
			RewardItemProto rip = proto.items[i];
			// Types 2 and 3 get a gold or silver icon plus an outlined count label at (20, -28);
			// every other type is looked up first as a card, then as an item.
			if (rip.type == 2)
			{
				GameObject go = Globals.Instance.IconManager.GetHeadIcon("Item_gold");
				if (go != null)
				{
					go.transform.parent = m_Slots[i].transform;
					go.transform.localPosition = new Vector3(0, 0, 0);
				}

				UILabel label = NGUITools.AddWidget<UILabel>(m_Slots[i].gameObject);
				if (label != null)
				{
					label.font = m_Font;
					label.effectStyle = UILabel.Effect.Outline;
					label.text = rip.num.ToString();
					label.MakePixelPerfect();
					label.transform.parent = m_Slots[i].transform;
					label.transform.localPosition = new Vector3(20, -28, -1);
				}
			}
			else if (rip.type == 3)
			{
				GameObject go = Globals.Instance.IconManager.GetHeadIcon("Item_silver");
				if (go != null)
				{
					go.transform.parent = m_Slots[i].transform;
					go.transform.localPosition = new Vector3(0, 0, 0);
				}

				UILabel label = NGUITools.AddWidget<UILabel>(m_Slots[i].gameObject);
				if (label != null)
				{
					label.font = m_Font;
					label.effectStyle = UILabel.Effect.Outline;
					label.text = rip.num.ToString();
					label.MakePixelPerfect();
					label.transform.parent = m_Slots[i].transform;
					label.transform.localPosition = new Vector3(20, -28, -1);
				}
			}
			else
			{
				CardData cardData = Globals.Instance.CardManager.GetCardData(rip.id);
				if (cardData != null)
				{
					GameObject go = Globals.Instance.IconManager.GetHeadIcon(cardData.m_CardIcon, cardData.m_StarLevel);
					if (go != null)
					{
						go.transform.parent = m_Slots[i].transform;
						go.transform.localPosition = new Vector3(0, 0, 0);
					}
				}
				else
				{
					ItemData itemData = Globals.Instance.ItemManager.GetItemData(rip.id);
					if (itemData != null)
					{
						GameObject go = null;
						// Item type 1 uses an item icon and types 2 and 4 an equip icon; any other
						// item type, or an id that is neither card nor item, leaves the slot
						// empty.
						if (itemData.m_typeData.m_itemType == 1)
						{
							go = Globals.Instance.IconManager.GetItemIcon(itemData.m_ItemIcon);
						}
						else if (itemData.m_typeData.m_itemType == 4
							|| itemData.m_typeData.m_itemType == 2)
						{
							go = Globals.Instance.CreateCardHelper.CreateEquipIcon(itemData.m_ItemIcon, null, 0, 4);
						}

						if (go != null)
						{
							go.transform.parent = m_Slots[i].transform;
							go.transform.localPosition = new Vector3(0, 0, 0);
						}
					}
				}
			}
		}
	}
}
