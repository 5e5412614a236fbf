/*
 * Computes the effects of leader skills in battle. The first group of methods reads a character's
 * leader skill from DApiReceiverData.dinosaurMasters and decides whether the team leader or a
 * friend may use it. LeaderSkillStatus holds the kind, attribute and c-value of the team's skill
 * and of the friend's skill. Each effect method reads both halves and adds the c-values of
 * whichever side has its kind, so a team skill and a friend skill of the same kind stack.
 * Overloads adapt lists of arena players and rivals, and the debug methods log player stats.
 */
using System.Collections.Generic;
using DinosaurLib;
using UnityEngine;
using Battle;

public class BattleUtil
{

    #region leader skill functions
    
    /// <summary>
    /// Master entries are indexed by charaNo - 1, so charaNo counts from 1. Only the first
    /// leader-skill detail is read, and a character with no leader skill yields kind 0.
    /// </summary>
    public static BattleLeaderSkillKind GetLeaderSkillKind(CharaStatus status)
    {
        BattleLeaderSkill detail = (DApiReceiverData.dinosaurMasters[status.charaNo - 1]).battleLeaderSkill;
        return (BattleLeaderSkillKind)(detail != null ? detail.mLeaderSkillDetail[0].kind : 0);
    }

    /// <summary>
    /// Reads the c-value of the first leader-skill detail, from the same charaNo - 1 master entry
    /// that GetLeaderSkillKind uses.
    /// </summary>
    public static int GetLeaderSkillCValue(CharaStatus status)
    {
        return (DApiReceiverData.dinosaurMasters[status.charaNo - 1]).battleLeaderSkill.mLeaderSkillDetail[0].cValue;
    }

    /// <summary>
    /// Returns false when the character has no leader skill. Otherwise it compares only the first
    /// detail's kind with the requested kind.
    /// </summary>
    public static bool CheckTypeOfLeaderSkill(CharaStatus status, BattleLeaderSkillKind kind)
    {
        if (DApiReceiverData.dinosaurMasters[status.charaNo - 1].battleLeaderSkill == null)
        {
            return false;
        }

        if (DApiReceiverData.dinosaurMasters[status.charaNo - 1].battleLeaderSkill.mLeaderSkillDetail[0].kind == (int)kind)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only the leader of the player's own members qualifies. The level passed to leaderSkillAllow
    /// is derived from the character's experience.
    /// </summary>
    public static bool CheckLeaderSkill(CharaStatus status)
    {
        bool flag = false;
        if (status.leader && status.memberKind == BattleSettingParam.MemberKind.Member)
        {
            flag = Dinosaur.leaderSkillAllow(status.charaNo, Dinosaur.CalcDinosaurLv(status.exp));
        }
        return flag;
    }

    /// <summary>
    /// The friend slot's skill counts only while the friend data has status FRIEND. Leadership is
    /// not checked here, but the same experience-to-level check applies.
    /// </summary>
    public static bool CheckFrLeaderSkill(CharaStatus status, PlayerFriendData friendData)
    {
        bool flag = false;
        if (status.memberKind == BattleSettingParam.MemberKind.Friend && friendData.status == PlayerFriendData.Status.FRIEND)
        {
            flag = Dinosaur.leaderSkillAllow(status.charaNo, Dinosaur.CalcDinosaurLv(status.exp));
        }
        return flag;
    }
    #endregion

    #region leader skill
    // リーダースキル：同属性のキャラの攻撃力上昇
    public static float GetAttackUpRateForSameAttribute(LeaderSkillStatus leaderSkillStatus, CharaStatus status)
    {
        // A c-value counts only if its skill has the attack-up kind and its attribute equals the
        // character's attribute. The sum is returned raw, not as a multiplier.
        float rate = 0;
        int cValue = 0;
        int cValueFriend = 0;
        if (leaderSkillStatus.leaderSKillKindOfTeam == BattleLeaderSkillKind.LEADER_SKILL_KIND_1_ACT_UP)
        {
            cValue = leaderSkillStatus.leaderSkillCValueOfTeam;
        }
        if (leaderSkillStatus.leaderSKillKindOfFriend == BattleLeaderSkillKind.LEADER_SKILL_KIND_1_ACT_UP)
        {
            cValueFriend = leaderSkillStatus.leaderSkillCValueOfFriend;
        }
        if (0 < (cValue + cValueFriend))
        {
            int attributId = Dinosaur.GetAttributeId(status.charaNo);
            // Example: the team skill is 20 with attribute 2 and the friend skill is 10 with
            // attribute 3. A character of attribute 2 gets 20, and one of attribute 3 gets 10.
            if (attributId == leaderSkillStatus.leaderSkillAttributeOfTeam)
            {
                rate += cValue;
            }
            if (attributId == leaderSkillStatus.leaderSkillAttributeOfFriend)
            {
                rate += cValueFriend;
            }
        }
        return rate;
    }

    // リーダースキル：同属性からの攻撃を軽減
    public static int CalcDamageReduce(LeaderSkillStatus leaderSkillStatus, int attackAttribureId, float damage)
    {
        int cValue = 0;
        int cValueFriend = 0;
        // Here the attribute test is joined to the kind test: a c-value counts only when the
        // attack's attribute equals that side's skill attribute.
        if (leaderSkillStatus.leaderSKillKindOfTeam == BattleLeaderSkillKind.LEADER_SKILL_KIND_2_DEF_UP && attackAttribureId == leaderSkillStatus.leaderSkillAttributeOfTeam)
        {
            cValue = leaderSkillStatus.leaderSkillCValueOfTeam;
        }
        if (leaderSkillStatus.leaderSKillKindOfFriend == BattleLeaderSkillKind.LEADER_SKILL_KIND_2_DEF_UP && attackAttribureId == leaderSkillStatus.leaderSkillAttributeOfFriend)
        {
            cValueFriend = leaderSkillStatus.leaderSkillCValueOfFriend;
        }

        if (0 < (cValue + cValueFriend))
        {
            float reduceRate = cValue + cValueFriend;
            // The summed c-values are a percentage cut. Example: damage 200 with 20 + 10 gives 200
            // - 200 * 30 / 100 = 140. The int cast below truncates any fraction even when no cut
            // applies.
            damage -= damage * reduceRate / 100;
        }
        return (int)damage;
    }

    // リーダースキル：BC（バトル終了後のドロップ率）上昇
    public static float GetBCUpRate(LeaderSkillStatus leaderSkillStatus)
    {
        int cValue = 0;
        int cValueFriend = 0;
        // Sums the c-values of the BC-up skills with no attribute test; applying the rate is left
        // to the caller.
        if (leaderSkillStatus.leaderSKillKindOfTeam == BattleLeaderSkillKind.LEADER_SKILL_KIND_3_BC_UP)
        {
            cValue = leaderSkillStatus.leaderSkillCValueOfTeam;
        }
        if (leaderSkillStatus.leaderSKillKindOfFriend == BattleLeaderSkillKind.LEADER_SKILL_KIND_3_BC_UP)
        {
            cValueFriend = leaderSkillStatus.leaderSkillCValueOfFriend;
        }
        return cValue + cValueFriend;
    }

    // リーダースキル：HC（体力回復）上昇
    public static float GetHCUpRate(LeaderSkillStatus leaderSkillStatus)
    {
        int cValue = 0;
        int cValueFriend = 0;
        // Same sum as GetBCUpRate, taken over the HC-up kind.
        if (leaderSkillStatus.leaderSKillKindOfTeam == BattleLeaderSkillKind.LEADER_SKILL_KIND_4_HC_UP)
        {
            cValue = leaderSkillStatus.leaderSkillCValueOfTeam;
        }
        if (leaderSkillStatus.leaderSKillKindOfFriend == BattleLeaderSkillKind.LEADER_SKILL_KIND_4_HC_UP)
        {
            cValueFriend = leaderSkillStatus.leaderSkillCValueOfFriend;
        }
        return cValue + cValueFriend;
    }

    // リーダースキル：パーティー全員のHP上昇
    public static void IncreaseMaxHPForAll(LeaderSkillStatus leaderSkillStatus, List<Player> players)
    {
        int cValue = 0;
        int cValueFriend = 0;
        if (leaderSkillStatus.leaderSKillKindOfTeam == BattleLeaderSkillKind.LEADER_SKILL_KIND_5_HP_UP)
        {
            cValue = leaderSkillStatus.leaderSkillCValueOfTeam;
        }
        if (leaderSkillStatus.leaderSKillKindOfFriend == BattleLeaderSkillKind.LEADER_SKILL_KIND_5_HP_UP)
        {
            cValueFriend = leaderSkillStatus.leaderSkillCValueOfFriend;
        }
        // Nothing changes unless at least one side has the HP-up kind with a positive sum.
        if (0 < (cValue + cValueFriend))
        {
            float increaseRate = cValue + cValueFriend;
            {
                foreach (Player player in players)
                {
                    if (!player.dead)
                    {
                        // Only living players change. Example: maxHp 1000 with 15 gives 1000 + 150
                        // = 1150, cast to int, and hp is refilled to that maximum. Calling this
                        // again raises maxHp again from the new value.
                        player.status.maxHp = (int)(player.status.maxHp + player.status.maxHp * increaseRate / 100);
                        player.status.hp = player.status.maxHp;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Collects the arena players into a List&lt;Player&gt; so the same calculation applies to
    /// them.
    /// </summary>
    public static void IncreaseMaxHPForAll(LeaderSkillStatus leaderSkillStatus, List<ArenaBattle.Player> players)
    {
        IncreaseMaxHPForAll(leaderSkillStatus, ConvertArenaBattlePlayersToBattlePlayers(players));
    }
    /// <summary>
    /// Collects the rivals into a List&lt;Player&gt; in the same way.
    /// </summary>
    public static void IncreaseMaxHPForAll(LeaderSkillStatus leaderSkillStatus, List<ArenaBattle.Rival> rivals)
    {
        IncreaseMaxHPForAll(leaderSkillStatus, ConvertArenaBattleRivalsToBattlePlayers(rivals));
    }

    // リーダースキル：攻撃時のダメージ量が増加
    public static int CalcDamageUp(LeaderSkillStatus leaderSkillStatus, float damage)
    {
        int cValue = 0;
        int cValueFriend = 0;
        if (leaderSkillStatus.leaderSKillKindOfTeam == BattleLeaderSkillKind.LEADER_SKILL_KIND_6_DAMAGE_UP)
        {
            cValue = leaderSkillStatus.leaderSkillCValueOfTeam;
        }
        if (leaderSkillStatus.leaderSKillKindOfFriend == BattleLeaderSkillKind.LEADER_SKILL_KIND_6_DAMAGE_UP)
        {
            cValueFriend = leaderSkillStatus.leaderSkillCValueOfFriend;
        }
        if (0 < (cValue + cValueFriend))
        {
            float increaseRate = cValue + cValueFriend;
            // Example: damage 150 with a summed c-value of 20 gives 150 * 1.2 = 180 after
            // truncation.
            damage *= 1 + increaseRate / 100;
        }
        return (int)damage;
    }

    public static int GetCoinUpRate(LeaderSkillStatus leaderSkillStatus)
    {
        int cValue = 0;
        int cValueFriend = 0;
        // Coin-up values are summed the same way but returned as an int.
        if (leaderSkillStatus.leaderSKillKindOfTeam == BattleLeaderSkillKind.LEADER_SKILL_KIND_7_COIN_UP)
        {
            cValue = leaderSkillStatus.leaderSkillCValueOfTeam;

        }
        if (leaderSkillStatus.leaderSKillKindOfFriend == BattleLeaderSkillKind.LEADER_SKILL_KIND_7_COIN_UP)
        {
            cValueFriend = leaderSkillStatus.leaderSkillCValueOfFriend;
        }
        return cValue + cValueFriend;
    }

    #endregion

    /// <summary>
    /// Builds a new List&lt;Player&gt; holding the same elements in the same order; the list passed
    /// in is not modified.
    /// </summary>
    public static List<Player> ConvertArenaBattlePlayersToBattlePlayers(List<ArenaBattle.Player> players)
    {
        List<Player> battlePlayers = new List<Player>();
        for (int i = 0; i < players.Count; i++)
        {
            battlePlayers.Add(players[i]);
        }
        return battlePlayers;
    }

    public static List<Player> ConvertArenaBattleRivalsToBattlePlayers(List<ArenaBattle.Rival> rivals)
    {
        List<Player> battlePlayers = new List<Player>();
        for (int i = 0; i < rivals.Count; i++)
        {
            battlePlayers.Add(rivals[i]);
        }

        return battlePlayers;
    }

    /// <summary>
    /// Holds one leader skill per side, team and friend. The c-values start at 0, so a side left
    /// unset adds 0 to every effect.
    /// </summary>
    public class LeaderSkillStatus
    {
        public BattleLeaderSkillKind leaderSKillKindOfTeam;
        public BattleLeaderSkillKind leaderSKillKindOfFriend;
        public int leaderSkillAttributeOfTeam = -1;
        public int leaderSkillAttributeOfFriend = -1;
        public int leaderSkillCValueOfTeam = 0;
        public int leaderSkillCValueOfFriend = 0;
    }

    #region Debugging
    /// <summary>
    /// Logs name, attack and attribute id for each player, skipping null slots.
    /// </summary>
    public static void LeaderSkillDebugLogKind1(string title, List<Player> players)
    {

        DebugPlayMode.Log("[BattleUtil1]" + title);
        for (int i = 0; i < players.Count; i++)
        {
            if (players[i] == null)
            {
                continue;
            }
            DebugPlayMode.Log("[BattleUtil1]" + "name:" + players[i].status.name + ", attack:" + players[i].status.attack + ", 属性:" + Dinosaur.GetAttributeId(players[i].status.charaNo));
        }
    }

    public static void LeaderSkillDebugLogKind3(float dropRate)
    {
    }
    public static void LeaderSkillDebugLogKind4(float dropRate)
    {
    }

    /// <summary>
    /// Logs name and maxHp for each non-null player, for checking the HP-up effect.
    /// </summary>
    public static void LeaderSkillDebugLogKind5(string title, List<Player> players)
    {

        DebugPlayMode.Log("[BattleUtil5]" + title);
        for (int i = 0; i < players.Count; i++)
        {
            if (players[i] == null)
            {
                continue;
            }
            DebugPlayMode.Log("[BattleUtil5]" + "name:" + players[i].status.name + ", maxHp:" + players[i].status.maxHp);
        }
    }

    public static void LeaderSkillDebugLogKind7(float dropRate)
    {
    }
    #endregion
}
