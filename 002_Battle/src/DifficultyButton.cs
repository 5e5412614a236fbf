/*
 * A difficulty button that shows an energy cost, a clear stamp and star, and a lock with a reason
 * label. Start sets default visuals, and one of the two Initialize overloads then fills in the
 * real values for an area. In the overload that takes conditions, a null conditions object locks
 * the button and turns off its collider. Otherwise CheckConditions builds a RejectionReason flag
 * set from the player's progress in DApiReceiverData.playerData, and ApplyConditionsToUI turns
 * that flag set into the lock visuals, collider state and a localized label.
 */
using UnityEngine;

public class DifficultyButton : ButtonBase {

    private int currentAreaId;
    private Battle.BattleAreaConditions currentAreaConditions;

    [SerializeField]
    private UILabel energyCountLabel;
    [SerializeField]
    private UISprite clearStampSprite;
    [SerializeField]
    private UISprite clearStarSprite;
    [SerializeField]
    private UISprite lockMaskSprite;
    [SerializeField]
    private UISprite lockIconSprite;
    [SerializeField]
    private UILabel conditionLabel;

    /// <summary>
    /// 初期化
    /// </summary>
    void Start () {
        // Runs the ButtonBase setup before this class overrides the visuals.
        base.Start ();

        // Start runs before the object's first frame, so if an Initialize overload is called
        // earlier, for example right after the object is created, these defaults overwrite its
        // values.
        this.energyCountLabel.text = "123";
        this.clearStampSprite.gameObject.SetActive (false);
        this.clearStarSprite.gameObject.SetActive (false);
        this.lockMaskSprite.gameObject.SetActive (false);
        this.lockIconSprite.gameObject.SetActive (false);
        this.conditionLabel.text = Localization.Get("BattleConditionDefault");
    }

    /// <summary>
    /// 難易度ボタンを初期化する
    /// </summary>
    /// <param name="areaId">エリアID</param>
    /// <param name="energyCount">この難易度フォースを倒すために必要なエナジー消費量</param>
    /// <param name="isCleared">この難易度をクリア済みか</param>
    public void Initialize(int areaId, int energyCount, bool isCleared) {
        // This overload leaves the lock mask, collider and condition label as they are and clears
        // any stored conditions.
        this.currentAreaId = areaId;
        this.energyCountLabel.text = energyCount.ToString ();
        this.lockIconSprite.gameObject.SetActive (false);
        this.currentAreaConditions = null;

        if (isCleared) {
            this.clearStarSprite.gameObject.SetActive (true);
            this.clearStampSprite.gameObject.SetActive (true);
        }
        else {
            this.clearStarSprite.gameObject.SetActive (false);
            this.clearStampSprite.gameObject.SetActive (false);
        }
    }

    /// <summary>
    /// 難易度ボタンを初期化する
    /// </summary>
    /// <param name="areaId">エリアID</param>
    /// <param name="energyCount">この難易度フォースを倒すために必要なエナジー消費量</param>
    /// <param name="isCleared">この難易度をクリア済みか</param>
    /// <param name="conditions">表示すべき条件。該当なしの場合は null</param>
    public void Initialize(int areaId, int energyCount, bool isCleared, Battle.BattleAreaConditions conditions) {
        this.currentAreaId = areaId;
        this.energyCountLabel.text = energyCount.ToString ();
        // The collider is turned back on first so that a reused button that was locked before can
        // become usable again; the lock branches below turn it off again when needed.
        this.GetComponent<BoxCollider> ().enabled = true;
        this.conditionLabel.text = Localization.Get("BattleConditionDefault");
        this.currentAreaConditions = conditions;

        if (isCleared) {
            this.clearStarSprite.gameObject.SetActive (true);
            this.clearStampSprite.gameObject.SetActive (true);
        }
        else {
            this.clearStarSprite.gameObject.SetActive (false);
            this.clearStampSprite.gameObject.SetActive (false);
        }

        // A null conditions object means the area is not offered, so the button is shown locked
        // with no reason text.
        if (conditions == null) {
            this.lockMaskSprite.gameObject.SetActive (true);
            this.lockIconSprite.gameObject.SetActive (true);
            this.GetComponent<BoxCollider> ().enabled = false;
        }
        else {
            this.ApplyConditionsToUI (this.CheckConditions ());
        }
    }

    /// <summary>
    /// Starts from AllClear and ORs in one flag for each failed check, so both failures can be
    /// reported together. It reads currentAreaConditions without a null check and is only called
    /// after conditions were found to be non-null.
    /// </summary>
    Battle.BattleAreaConditions.RejectionReason CheckConditions() {
        Battle.BattleAreaConditions.RejectionReason reason = Battle.BattleAreaConditions.RejectionReason.AllClear;

        if (!this.IsMinClearCountOK (this.currentAreaConditions.MinClearCount)) {
            reason |= Battle.BattleAreaConditions.RejectionReason.ClearCountInsufficient;
        }
        if (!this.IsPrevClearOK ()) {
            reason |= Battle.BattleAreaConditions.RejectionReason.PrevAreaNotCleared;
        }

        return reason;
    }

    void ApplyConditionsToUI(Battle.BattleAreaConditions.RejectionReason reason) {
        // When every check passes, only the lock visuals are hidden; the label keeps the default
        // text set in Initialize.
        if (reason == Battle.BattleAreaConditions.RejectionReason.AllClear) {
            this.lockMaskSprite.gameObject.SetActive (false);
            this.lockIconSprite.gameObject.SetActive (false);
            return;
        }

        // The clear-count check comes first and returns, so when both flags are set only the
        // minimum-clear-count message is shown.
        if ((reason & Battle.BattleAreaConditions.RejectionReason.ClearCountInsufficient) >= Battle.BattleAreaConditions.RejectionReason.ClearCountInsufficient) {
            this.lockMaskSprite.gameObject.SetActive (true);
            this.lockIconSprite.gameObject.SetActive (true);
            this.GetComponent<BoxCollider> ().enabled = false;
            // The localized format is filled with the required value, for example MinClearCount 10
            // is placed into the format string.
            this.conditionLabel.text = string.Format (Localization.Get ("BattleConditionMinClearCountFormat"), this.currentAreaConditions.MinClearCount);
            return;
        }
        if ((reason & Battle.BattleAreaConditions.RejectionReason.PrevAreaNotCleared) >= Battle.BattleAreaConditions.RejectionReason.PrevAreaNotCleared) {
            this.lockMaskSprite.gameObject.SetActive (true);
            this.lockIconSprite.gameObject.SetActive (true);
            this.GetComponent<BoxCollider> ().enabled = false;
            this.conditionLabel.text = string.Format (Localization.Get ("BattleConditionPrevClear"));
            return;
        }
    }

    private bool IsMinClearCountOK(int minClearCount) {
        // Compares the required value against the player's clearAreaId, not against a count of
        // clears; for example, a minimum of 5 with clearAreaId 4 fails and with clearAreaId 5
        // passes.
        if (minClearCount <= DinosaurLib.DApiReceiverData.playerData.clearAreaId) {
            return true;
        }
        return false;
    }

    private bool IsPrevClearOK() {
        // The hard-mode progress must have reached the area just before this one; for area 7 this
        // needs clearAreaIdHard to be at least 6, and area 1 needs at least 0.
        if (DinosaurLib.DApiReceiverData.playerData.clearAreaIdHard >= this.currentAreaId - 1) {
            return true;
        }
        return false;
    }
}
