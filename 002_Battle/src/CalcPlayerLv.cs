using DinosaurLib;

/// <summary>
/// Player level from total EXP. masterPlayerLvUpTotalExpeLists[lv - 1].nesExp is the total EXP at which level lv begins.
/// </summary>
public static class CalcPlayerLv
{
	public static int CalcLv()
	{
		return CalcLv(DApiReceiverData.playerData.totalExp);
	}

	public static int CalcLv(int totalExp)
	{
		MasterPlayerLvUpTotalExp[] list = DApiReceiverData.masterPlayerLvUpTotalExpeLists;
		int lv = 1;
		while (lv < list.Length && list[lv].nesExp <= totalExp)
		{
			lv++;
		}
		return lv;
	}

	public static int CalcNowExp(int lv)
	{
		return CalcNowExp(lv, DApiReceiverData.playerData.totalExp);
	}

	public static int CalcNowExp(int lv, int totalExp)
	{
		return totalExp - DApiReceiverData.masterPlayerLvUpTotalExpeLists[lv - 1].nesExp;
	}

	/// <summary>
	/// EXP from the start of level lv to the next level; -1 at the top level.
	/// </summary>
	public static int CalcNextExp(int lv)
	{
		MasterPlayerLvUpTotalExp[] list = DApiReceiverData.masterPlayerLvUpTotalExpeLists;
		if (list.Length <= lv)
		{
			return -1;
		}
		return list[lv].nesExp - list[lv - 1].nesExp;
	}
}
