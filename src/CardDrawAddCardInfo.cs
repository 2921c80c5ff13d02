/*
 * Holds card-draw enhancement data built from a CardDrawAddCardProto: SetCardInfo converts each
 * proto card item to a CardDrawAddCardItemInfo, then copies the start and end times.
 */
using System;
using System.Collections.Generic;
using myth;

/// <summary>
/// 获得卡牌增强
/// </summary>
public class CardDrawAddCardInfo
{
    /// <summary>
    /// 当前增强活动开始时间
    /// </summary>
    public long startTime;

    /// <summary>
    /// 当前增强活动结束时间
    /// </summary>
    public long endTime;

    public List<CardDrawAddCardItemInfo> items = new List<CardDrawAddCardItemInfo>();

    public CardDrawAddCardInfo()
    {

    }

    public void SetCardInfo(CardDrawAddCardProto info)
    {
        for (int i = info.cardItems.Count, ic = 0; ic < i; ic++)
        {
            CardDrawAddCardItemInfo item = new CardDrawAddCardItemInfo();
            item.SetItemInfo(info.cardItems[ic]);
            // Items are appended without clearing the list, so calling SetCardInfo twice keeps the
            // earlier entries too.
            this.items.Add(item);
        }
        
        this.startTime = info.startTime;
        this.endTime = info.endTime;
    }
}
