/*
 * Drives one row of a list that shows either an activity or a mail entry, filling its labels and
 * icon slot and turning a click into one of two callbacks. SetData fills an activity row and
 * SetMailData a mail row; each records the row's kind in m_ItemType and the id that OnClick later
 * passes on. Both setters end in EnabelBackground, which stores m_IsEnable, toggles the background
 * collider and swaps the normal and gray backgrounds. OnClick does nothing while m_IsEnable is
 * false, so a row only reacts once a setter has enabled it.
 */
using UnityEngine;

public class ItemActive : MonoBehaviour {

	public UILabel NameLabel;
	public UILabel DescLabel;
	public GameObject IconSlot;
	public GameObject MailSlot;
	public GameObject Background;
	public UISprite m_NormalBackground;
	public UISprite m_GrayBackground;

	public enum ItemType
	{
		IT_Active,
		IT_Mail
	};

	/// <summary>
	/// Picks which callback OnClick fires; each setter overwrites it, so the last setter called
	/// decides the row's kind.
	/// </summary>
	private ItemType m_ItemType = ItemType.IT_Active;
	private int m_ActID = -1;
	/// <summary>
	/// Zero means no mail: OnClick skips the mail callback while this is still 0.
	/// </summary>
	private long m_MailID = 0;


	public UIAtlas MailAtlas;
	public UIAtlas CommonAtlas;

	public delegate void OnItemActiveEnter(int actID);
	public OnItemActiveEnter m_OnItemActiveEnter;

	public delegate void OnItemMailClick(long mailID);
	public OnItemMailClick m_OnItemMailClick;

	private bool m_IsEnable = true;
	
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
	/// bEnable is passed on to EnabelBackground, so a false value leaves the row gray and makes
	/// OnClick ignore it.
	/// </summary>
	public void SetData(int activeID, string name, string desc, string icon, bool bEnable)
	{
		m_ActID = activeID;

		NameLabel.text = "[fff900]" + name;
		DescLabel.text = desc;
		GameObject goCard = Globals.Instance.IconManager.GetHeadIcon(icon, -1);
		if (goCard != null)
		{
			goCard.transform.parent = IconSlot.transform;
			goCard.transform.localPosition = new Vector3(0, 0, -1);

			UISprite cardSprite = goCard.GetComponent<UISprite>();
			if (cardSprite != null)
			{
				cardSprite.MakePixelPerfect();
			}
		}

		m_ItemType = ItemType.IT_Active;

		EnabelBackground(bEnable);
	}

	/// <summary>
	/// 设置邮件数据
	/// </summary>
	/// <param name="mail"></param>
	public void SetMailData(MailBriefInfo mail)
	{
		NameLabel.text = mail.m_title;
		DescLabel.text = string.Empty;

		UISprite sprite = null;

		// Status 0 adds three sprites, one in IconSlot and two stacked in MailSlot; statuses 1 and
		// 2 add the same single IconSlot sprite. Any other status adds nothing and leaves the
		// background state as it was.
		if (mail.m_status == 2)
		{
			sprite = NGUITools.AddSprite(IconSlot, MailAtlas, MailAtlas.spriteList[1].name);
			if (sprite)
			{
				sprite.MakePixelPerfect();
				sprite.transform.localPosition = new Vector3(0, 0, -1);
			}

			EnabelBackground(true);
		}
		else if (mail.m_status == 1)
		{
			sprite = NGUITools.AddSprite(IconSlot, MailAtlas, MailAtlas.spriteList[1].name);
			if (sprite)
			{
				sprite.MakePixelPerfect();
				sprite.transform.localPosition = new Vector3(0, 0, -1);
			}

			EnabelBackground(true);
		}
		else if (mail.m_status == 0)
		{
			sprite = NGUITools.AddSprite(IconSlot, MailAtlas, MailAtlas.spriteList[4].name);
			if (sprite)
			{
				sprite.MakePixelPerfect();
				sprite.transform.localPosition = new Vector3(0, 0, -1);
			}

			sprite = NGUITools.AddSprite(MailSlot, CommonAtlas, CommonAtlas.spriteList[10].name);
			if (sprite)
			{
				sprite.MakePixelPerfect();
				sprite.transform.localPosition = new Vector3(0, 0, 0);
			}

			sprite = NGUITools.AddSprite(MailSlot, MailAtlas, MailAtlas.spriteList[5].name);
			if (sprite)
			{
				sprite.MakePixelPerfect();
				sprite.transform.localPosition = new Vector3(0, 0, -1);
			}

			EnabelBackground(true);
		}

		this.m_MailID = mail.m_mailID;
		m_ItemType = ItemType.IT_Mail;
	}

	/// <summary>
	/// Turning the collider off as well as swapping to the gray sprite means a disabled row neither
	/// looks nor acts clickable; m_IsEnable also guards OnClick itself.
	/// </summary>
	public void EnabelBackground(bool isEnable)
	{
		m_IsEnable = isEnable;

		if (isEnable)
		{
			BoxCollider collider = Background.GetComponent<BoxCollider>();
			if (collider)
			{
				collider.enabled = true;
			}

			m_NormalBackground.gameObject.SetActiveRecursively(true);
			m_GrayBackground.gameObject.SetActiveRecursively(false);
		}
		else
		{
			BoxCollider collider = Background.GetComponent<BoxCollider>();
			if (collider)
			{
				collider.enabled = false;
			}

			m_NormalBackground.gameObject.SetActiveRecursively(false);
			m_GrayBackground.gameObject.SetActiveRecursively(true);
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

		if (m_ItemType == ItemType.IT_Active)
		{
			if (m_OnItemActiveEnter != null)
			{
				m_OnItemActiveEnter(m_ActID);
			}
		}
		else if (m_ItemType == ItemType.IT_Mail)
		{
			if (m_OnItemMailClick != null)
			{
				if (m_MailID != 0)
				{
					m_OnItemMailClick(m_MailID);
				}
			}
		}
	}
}
