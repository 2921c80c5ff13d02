/*
 * Shows sweep rewards as a scrollable list: sweepStart starts an empty reward list, addSweepReward
 * appends each reward, and sweepEnd runs a coroutine that clears the old rows and adds one
 * ItemBattleSweep row per reward, half a second apart. Closing clears the rows before telling the
 * global GUI listener to hide the window. Awake stretches the window horizontally by the global
 * width scale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleSweepUI : CommonUI {

    public int activityID = -1;

    public GameObject ItemBattleSweep;

    public UIAtlas CommonAtlas;

    public	GameObject	PanelScroll;

    public	GameObject	DraggablePanel;

    public	UIScrollBar	m_ScrollBar;

    public GameObject ParentWnd;

    List<myth.RewardProto> rewardList;

    int sweepTimes = 0;

    void Awake()
    {
        ParentWnd.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1, 1);
        PanelScroll.transform.localScale = new Vector3(Globals.Instance.WidthScale, 1, 1);

        UIPanel panel = DraggablePanel.GetComponent<UIPanel>();
        Vector4 tmpVec4 = panel.clipRange;
        // The clip width is scaled by the same factor so the visible area matches the stretched
        // content.
        tmpVec4.z *= Globals.Instance.WidthScale;
        panel.clipRange = tmpVec4;
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

    void ResetPanel() {
        UIPanel panel = DraggablePanel.GetComponent<UIPanel>();
        if (panel != null) {
            // Moves the clip region back to the origin while keeping its width and height, so the
            // list starts at the top.
            panel.clipRange = new Vector4(0, 0, panel.clipRange.z, panel.clipRange.w);
        }

        UIDraggablePanel draggablePanel = DraggablePanel.GetComponent<UIDraggablePanel>();
        if (draggablePanel != null) {
            draggablePanel.Momentum = Vector3.zero;
        }
        m_ScrollBar.scrollValue = 0;
    }

    IEnumerator DoClearPanelScrollList() {
        int count = PanelScroll.transform.GetChildCount();
        // Unity's Destroy is deferred to the end of the frame, so childCount stays the same while
        // this loop runs.
        for (int i = 0; i < PanelScroll.transform.childCount; ++i) {
            Transform t = PanelScroll.transform.GetChild(i);
            if (t) {
                Destroy(t.gameObject);
            }
        }

        ResetPanel();
        // Waits so the deferred destroys can finish before the caller goes on.
        yield return new WaitForSeconds(0.1f);
    }

    public void InitItemList() {
        StartCoroutine(DoItemList());
    }

    IEnumerator DoItemList() {
        yield return StartCoroutine(DoClearPanelScrollList());
        yield return new WaitForSeconds(0.1f);

        ResetPanel();

        Utility.DebugLog("will add sweep item");

        for (int i = 0; i < rewardList.Count; ++i) {
            GameObject obj = Instantiate(ItemBattleSweep) as GameObject;
            obj.name = "ItemBattleSweep" + i;

            Utility.DebugLog(" add sweep item:" + i);

            obj.transform.parent = PanelScroll.transform;
            // Rows are 400 units apart, starting at -200; for example, the row with i = 2 sits at
            // -1000.
            obj.transform.localPosition = new Vector3(0, -200 - i * 400, 0);
            obj.transform.localScale = new Vector3(1f, 1f, 1f);

            ItemBattleSweep item = obj.GetComponent<ItemBattleSweep>();

            item.SetData(rewardList[i], i);

            yield return new WaitForSeconds(0.5f);

            // After each row is added, the scroll bar moves to its end value.
            m_ScrollBar.scrollValue = 1;
        }
    }

    public void OnCloseClick() {
        StartCoroutine(DoClose());
    }

    //sweep rewards
    public void sweepStart(int times) {
        rewardList = new List<myth.RewardProto>();
        sweepTimes = times;
        Utility.DebugLog("sweepStart");
    }

    public void addSweepReward(myth.RewardProto proto) {
        // Creates the list if rewards arrive before sweepStart has been called.
        if(rewardList == null) {
            rewardList = new List<myth.RewardProto>();
        }
        rewardList.Add(proto);
        Utility.DebugLog("adSweepReward");
    }

    public void sweepEnd(int times) {
        InitItemList();
        Utility.DebugLog("sweepEnd");
    }

    public override void OnClose() {
        StartCoroutine(DoClose());
    }

    IEnumerator DoClose() {
        yield return StartCoroutine(DoClearPanelScrollList());

        Globals.Instance.GUIListener.OnBattleSweepUIShow(false);
    }

    public void OnDestroy() {
        // Frees assets that nothing references once the window is gone.
        Resources.UnloadUnusedAssets();
    }
}
