/*
 * Shows the level label and experience progress bar for either the player's own map or another
 * player's. For the own player, Update recomputes experience every frame and writes it through
 * _playerExp into CalcExp, which skips unchanged values, updates the bar and percent, and handles
 * level-ups by stamping levelUpTime and raising the static Lvup flag. For another player,
 * NowLvWithCurrentPlayer draws the bar once from CurrentPlayer data. The static Lvup, Hatch and
 * mainGUiOthreLvInfo flags are read and set through the static methods.
 */
using UnityEngine;
using DinosaurLib;

public class MainPlayer : MonoBehaviour
{
    // 内部設定
    public UILabel _LvText;
    public UILabel _expercent;
    public DragonProgressBar _progressBar;

    private static bool mainGUiOthreLvInfo = false;

    // フィールド
    public int _playerExp
    {
        // Reads return the last value CalcExp accepted; writes go through CalcExp, so assigning
        // can redraw the bar and trigger a level-up.
        get { return _nowExp; }
        set { CalcExp(value); }
    }

    /// <summary>
    /// -1 means there is no next level and the bar is drawn at 0; 0 leaves the bar unchanged.
    /// </summary>
    private int _nextExp;
    private int _nowExp;

    private int _playerLv = 1;

    private int _friendNextExp;
    private int _friendNowExp;

    private int _friendPlayerLv = 1;

    public static bool Lvup { get; private set; }

    public static bool Hatch { get; private set; }

    private void Start()
    {
        _progressBar.SetProgress(0.0f);

        if (CurrentPlayer.IsPlayer())
        {
            NowLv();
        }
        else
        {
            NowLvWithCurrentPlayer();
        }
    }

    private void Update()
    {
        if (!CurrentPlayer.IsPlayer())
        {
            return;
        }

        _playerExp = CalcPlayerLv.CalcNowExp(_playerLv);

        // Once the level reaches the table length, totalExp is pinned to the last reached entry;
        // with 40 entries and level 40 that is index 39.
        if (DinosaurLib.DApiReceiverData.masterPlayerLvUpTotalExpeLists.Length <= _playerLv)
        {
            DinosaurLib.DApiReceiverData.playerData.totalExp = DinosaurLib.DApiReceiverData.masterPlayerLvUpTotalExpeLists[_playerLv - 1].nesExp;
        }
    }

    protected void OnClick()
    {
        DebugPlayMode.DebugModeChange();
    }

    public void NowLv()
    {
        _playerLv = CalcPlayerLv.CalcLv();

        // When slot 1 is still unset and the level is 2 or more, entries from index 2 up are
        // shifted down one slot; at level 40 the last slot then gets the current time.
        if (DinosaurLib.DApiReceiverData.playerData.levelUpTime[1].ToBinary() == 0 && _playerLv >= 2)
        {
            for (int i = 1; i < DinosaurLib.DApiReceiverData.playerData.levelUpTime.Length - 1; i++)
            {
                DinosaurLib.DApiReceiverData.playerData.levelUpTime[i] = DinosaurLib.DApiReceiverData.playerData.levelUpTime[i + 1];
            }

            if (_playerLv == 40)
            {
                DinosaurLib.DApiReceiverData.playerData.levelUpTime[39] = DinoDateTime.GetDinosaurPstTime(false); ;
            }
        }

        _LvText.text = string.Format("{0}", _playerLv);
        _nextExp = CalcPlayerLv.CalcNextExp(_playerLv);
        // -1 makes sure the next CalcExp call is not skipped by its equality check.
        _nowExp = -1;
    }

    private void CalcExp(int exp)
    {
        if (exp == _nowExp)
        {
            return;
        }

        _nowExp = exp;

        if (_nextExp == -1)
        {
            _progressBar.SetProgress(0.0f);
            return;
        }

        if (_nextExp == 0)
        {
            return;
        }

        // For example 30 of 120 gives 0.25, shown as "25%".
        float progress = (float)_nowExp / (float)_nextExp;

        if (progress >= 1.0f)
        {
            // Stamps every level gained, for example going from 5 to 7 writes indices 5 and 6,
            // then recomputes progress against the new level's needs.
            for (int i = _playerLv + 1; i <= CalcPlayerLv.CalcLv(); i++)
            {
                DinosaurLib.DApiReceiverData.playerData.levelUpTime[i - 1] = DinoDateTime.GetDinosaurPstTime(false);
            }

            NowLv();
            Lvup = true;
            if (_nextExp == -1)
            {
                _progressBar.SetProgress(0.0f);
                return;
            }

            progress = (float)CalcPlayerLv.CalcNowExp(_playerLv) / (float)_nextExp;
        }

        _progressBar.SetProgress(progress);
        int percent = (int)(progress * 100.0f);
        _expercent.text = string.Format("{0}%", percent);
    }

    public static void MakeLvUpDialog()
    {
        Lvup = false;
        MainGUI.GetMainGUI().SetLvUpDialog(CalcPlayerLv.CalcLv());
    }

    public static void LvupEnd()
    {
        Lvup = false;
    }

    /// <summary>
    /// Both arguments are converted as total experience, so addExp must be the new total, not an
    /// increment.
    /// </summary>
    public static bool DecisionLvUp(int beforeExp, int addExp)
    {
        return CalcPlayerLv.CalcLv(beforeExp) < CalcPlayerLv.CalcLv(addExp);
    }

    public static void SetLvUp(bool b)
    {
        Lvup = b;
    }

    public static void SetMainGUiOthreLvInfo(bool b)
    {
        mainGUiOthreLvInfo = b;
    }

    public static bool GetMainGUiOthreLvInfo()
    {
        return mainGUiOthreLvInfo;
    }

    public static void SetHatch(bool b)
    {
        Hatch = b;
    }

    public void NowLvWithCurrentPlayer()
    {
        _friendPlayerLv = CalcPlayerLv.CalcLv(CurrentPlayer.playerData.totalExp);

        // Zero-padded to two digits, so 7 shows as "07", unlike the own-player label.
        _LvText.text = string.Empty + string.Format("{0:d2}", _friendPlayerLv);

        _friendNextExp = CalcPlayerLv.CalcNextExp(_friendPlayerLv);
        _friendNowExp = -1;

        int exp = CalcPlayerLv.CalcNowExp(_friendPlayerLv, CurrentPlayer.playerData.totalExp);

        // Covers both -1 and 0, drawing an empty bar instead of dividing.
        if (_friendNextExp <= 0)
        {
            _progressBar.SetProgress(0.0f);
            return;
        }

        float progress = (float)exp / (float)_friendNextExp;

        _progressBar.SetProgress(progress);

        int percent = (int)(progress * 100.0f);
        _expercent.text = string.Format("{0}%", percent);
    }
}
