using System.Collections.Generic;
using DinosaurLib;
using UnityEngine;

/// <summary>
/// Counts goal progress into DApiReceiverData.playerGoals (one entry a goal type, one item a target
/// id) and tells MainGUI when to count the claimable goal rewards again.
/// </summary>
public static class GoalsDirector
{
	public enum GOAL_TYPE
	{
		NUM_BATTLE_BOSS,
		AREA_CLEAR,
		RECEIVE_A_GIFT_FROM_FRIEND,
	}

	/// <summary>
	/// MainGUI also recounts every TERM_CHECK_TIME seconds.
	/// </summary>
	private const float TERM_CHECK_TIME = 60f;

	private static bool _mainGuiGoalCheckFlag = false;
	private static float _termCheckTime = 0f;

	/// <summary>
	/// Adds amount to the count of the goal (or sets it with overwrite) while that goal is not
	/// finished; mainGuiCheck has MainGUI recount at once.
	/// </summary>
	public static void CheckGoal(GOAL_TYPE type, int id, int amount, bool overwrite, bool mainGuiCheck = false)
	{
		List<PlayerGoalJsonFormat> goals = new List<PlayerGoalJsonFormat>(DApiReceiverData.playerGoals ?? new PlayerGoalJsonFormat[0]);
		PlayerGoalJsonFormat goal = goals.Find(g => g.Type == (int)type);
		if (goal == null)
		{
			goal = new PlayerGoalJsonFormat { Type = (int)type, items = new Dictionary<string, PlayerGoalInfo>() };
			goals.Add(goal);
			DApiReceiverData.playerGoals = goals.ToArray();
		}
		PlayerGoalInfo info;
		if (!goal.items.TryGetValue(id.ToString(), out info))
		{
			info = new PlayerGoalInfo { id = id, viewTime = DinoDateTime.GetDinosaurPstTime() };
			goal.items[id.ToString()] = info;
		}
		if (info.finish == 0)
		{
			info.count = overwrite ? amount : info.count + amount;
		}
		if (mainGuiCheck)
		{
			_mainGuiGoalCheckFlag = true;
		}
	}

	/// <summary>
	/// The goal mark is brought up by MainGUI's next recount.
	/// </summary>
	public static void ExclamationAppear()
	{
		_mainGuiGoalCheckFlag = true;
	}

	public static bool GetMainGuiGoalCheckFlag()
	{
		return _mainGuiGoalCheckFlag;
	}

	public static void SetMainGuiGoalCheckFlag(bool flag)
	{
		_mainGuiGoalCheckFlag = flag;
	}

	public static bool CheckTermCheckTimeGoal()
	{
		return Time.realtimeSinceStartup - _termCheckTime >= TERM_CHECK_TIME;
	}

	public static void ResetTermCheckTime()
	{
		_termCheckTime = Time.realtimeSinceStartup;
	}
}
