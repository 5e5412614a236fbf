/*
 * Drives a two-tab bar, eggs and tickets, for event rewards. Initalize groups the widgets, stores
 * the callback and starting tab, checks that toggle and styles the tabs. ChangeTab defers to a
 * coroutine. The coroutine waits a frame, reads which toggle is on, sounds on a change, updates
 * the static selectTab, calls back and restyles. Styling is done here rather than in the base
 * class. Sprites and labels in the selected group get one sprite name and outline colour, and
 * those in every other group get another.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// 卵ストレージカテゴリタブ
/// </summary>
public class EggStorageEventRewardTab : TabBase
{
    /// <summary>
    /// タブ
    /// </summary>
    public enum TAB
    {
        EGGS = 0,
        TICKET = 1
    };

    /// <summary>
    /// 選択しているタブ
    /// </summary>
    public static TAB selectTab;

    public UIWidget[] eggsWidget;

    public UIWidget[] ticketWidget;

    private bool check;

    /// <summary>
    /// 有効時のコンポーネント色
    /// </summary>
    private readonly Color ENABLE_OUTLINE_COLOR = new Color(0.7294118f, 0.38431373f, 0.047058824f);

    /// <summary>
    /// 無効時のコンポーネント色
    /// </summary>
    private readonly Color DISABLE_OUTLINE_COLOR = new Color(0.41568628f, 0.41568628f, 0.41568628f);

    /// <summary>
    /// 初期化
    /// </summary>
    public void Initalize(TAB tab, Action action)
    {
        InitWidgetsGroup();

        this.tabAction = action;
        selectTab = tab;
        // The toggle index is the enum value, so TICKET checks tabToggle[1].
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
        // The flag discards repeat calls until this run clears it, so toggle events fired in the
        // same frame produce one switch.
        if (check)
        {
            yield break;
        }
        check = true;

        // Waiting one frame lets toggles changed this frame settle before the active one is read.
        yield return 0;

        // With no toggle on, index is -1; the sound plays, selectTab becomes -1 and SetTab styles
        // both tabs as disabled.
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
            // SetTab indexes this by toggle number, so the order must match the enum and cover
            // every toggle in tabToggle.
            widgetsGroup = new UIWidget [][] { eggsWidget, ticketWidget};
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
                EnableWidget(widgetsGroup [tabNo]);
            } else {
                //disable
                DisableWidget(widgetsGroup [tabNo]);
            }
        }
    }

    /// <summary>
    ///ボタンを有効はspriteとlabelのoutlineを変更
    ///</summary>
    private void EnableWidget(UIWidget[] widget)
    {
        foreach (UIWidget w in widget) {
            // The exact runtime type is compared, so subclasses of UISprite or UILabel and any
            // other widget type are left unchanged.
            if (w.GetType () == typeof(UISprite)) {
                ((UISprite)w).spriteName = "Btn_Cmm_Slice_Orange5";
            } else if (w.GetType () == typeof(UILabel)) {
                ((UILabel)w).effectColor = ENABLE_OUTLINE_COLOR;
            }
        }
    }

    /// <summary>
    /// ボタンを無効ははspriteとlabelのoutlineを変更
    /// </summary>
    private void DisableWidget(UIWidget[] widget)
    {
        foreach (UIWidget w in widget) {
            if (w.GetType () == typeof(UISprite)) {
                ((UISprite)w).spriteName = "Btn_Cmm_Slice_Gray2";
            } else if (w.GetType () == typeof(UILabel)) {
                ((UILabel)w).effectColor = DISABLE_OUTLINE_COLOR;
            }
        }
    }
}
