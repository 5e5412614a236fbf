/*
 * Drives the four-tab category bar of the egg storage screen. Initalize builds the widget groups,
 * stores the callback and starting tab, checks that tab's toggle and styles every tab. After that,
 * toggle changes go through ChangeTab, which runs a coroutine. The coroutine waits a frame, reads
 * the active toggle, plays a sound if the tab changed, stores it in the static selectTab, invokes
 * the callback and restyles. GetTabName localizes the name of the selected tab.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// 卵ストレージカテゴリタブ
/// </summary>
public class EggStorageCategoryTab : TabBase
{
    /// <summary>
    /// タブ
    /// </summary>
    public enum TAB
    {
        EGGS = 0,
        TREASURE = 1,
        TICKET = 2,
        EVENT_REWARD = 3
    };

    /// <summary>
    /// タブ名
    /// </summary>
    public static string[] TABName = { "StorageEggs", "StorageTreasure", "StorageTicket", "StorageEventRewardTab" };

    /// <summary>
    /// 選択しているタブ
    /// </summary>
    public static TAB selectTab;

    public UIWidget[] eggsWidget;

    public UIWidget[] treasureWidget;

    public UIWidget[] ticketWidget;

    public UIWidget[] eventRewardWidget;


    private bool check;
    /// <summary>
    /// 初期化
    /// </summary>
    public void Initalize(TAB tab, Action action)
    {
        // widgetsGroup is built only once, and SetTab indexes it by toggle number, so its four
        // arrays must stay in the enum's order.
        InitWidgetsGroup();

        this.tabAction = action;
        // selectTab is static, so the chosen tab is shared by every instance.
        selectTab = tab;
        tabToggle [(int)selectTab].value = true;
        SetTab();
    }

    /// <summary>
    /// タブ切り替え
    /// </summary>
    public void ChangeTab()
    {
        StartCoroutine(Check());
    }

    /// <summary>
    /// 多重に呼ばれるのを防ぐ
    /// </summary>
    protected IEnumerator Check()
    {
        // The flag drops further ChangeTab calls until this run resets it, so several toggle
        // events in one frame become one switch.
        if (check)
        {
            yield break;
        }
        check = true;

        // Waiting one frame lets toggles changed this frame settle before the active one is read.
        yield return 0;

        // If no toggle is on, FindIndex returns -1; the sound plays and SetTab disables every tab,
        // since no tab number matches.
        int index = Array.FindIndex(tabToggle, x => x.value);

        if((int)selectTab != index)
        {
            //切り替えるタブが違う場合、SE鳴らす
            SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT);
        }

        selectTab = (TAB)index;
        if (tabAction != null) {
            tabAction();
        }

        check = false;

        SetTab();
    }
    /// <summary>
    /// 各ウィジェットのグループを作る
    /// </summary>
    private void InitWidgetsGroup()
    {
        if (widgetsGroup == null)
        {
            widgetsGroup = new UIWidget [][] { eggsWidget, treasureWidget, ticketWidget, eventRewardWidget };
        }
    }

    /// <summary>
    /// タブの見た目セット
    /// </summary>
    private void SetTab()
    {
        //全タブの情報をセット
        for(int tabNo = 0; (tabNo < tabToggle.Length); ++tabNo)
        {
            if (tabNo == (int)selectTab) {
                //enable
                EnableTabWidget(widgetsGroup[tabNo], 2);
            } else {
                //disable
                DisableTabWidget(widgetsGroup[tabNo]);
            }
        }
    }

    /// <summary>
    /// TABName is indexed by the enum value, so TREASURE (1) gives the localized "StorageTreasure".
    /// </summary>
    public string GetTabName() {
        return Localization.Get (TABName [(int)selectTab]);
    }
}
