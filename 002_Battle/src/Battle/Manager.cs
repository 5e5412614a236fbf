/*
 * Runs one battle. Initalize hides the map root, builds the team, applies leader skills and asks
 * the server for the area's stages, which arrive in CallbackStageInfo. Each Attack lets the team
 * hit one enemy, then every surviving enemy strikes back, and a stage ends when all its enemies
 * are down. Every way out goes through ReturnMap, which rebuilds the map. The static instance set
 * in Awake is what Continue and GiveUp act on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DinosaurLib;

namespace Battle
{
	/// <summary>
	/// The battle scene, set up from the chosen area, the helping friend and the difficulty; the map
	/// it was started from is hidden meanwhile. The area's stages come from the server one after
	/// another; a tap on an enemy is the team's attack on it, and every enemy left answers it. The
	/// last stage won opens GameClear, the team defeated GameOver.
	/// </summary>
	public class Manager : MonoBehaviour
	{
		const string ENEMY_PATH = "Prefab/Battle/Enemy";
		const string COUNTER_PATH = "Prefab/Battle/BattleAttackCounter";
		/// <summary>
		/// Horizontal gap between enemies in a stage: the third enemy sits at x = 440.
		/// </summary>
		const float ENEMY_SPACE = 220f;

		/// <summary>
		/// Set in Awake; the static Continue and GiveUp need it.
		/// </summary>
		public static Manager instance;
		public UILabel stage;
		public UILabel battleCount;
		public UILabel friendName;
		public GameObject enemyArea;
		public GameObject team;
		public GameObject dropItemArea;
		BattleInfo _battleInfo;
		PlayerFriendData _friendData;
		MassItem.Difficulty _difficulty;
		GameObject _root;
		BattleStageInfoTransaction _stageTransaction = new BattleStageInfoTransaction();
		BattleUtil.LeaderSkillStatus _leaderSkillStatus = new BattleUtil.LeaderSkillStatus();
		/// <summary>
		/// _players and _playerLabels are filled together in AddPlayer, so index i of one matches
		/// index i of the other.
		/// </summary>
		List<Player> _players = new List<Player>();
		List<UILabel> _playerLabels = new List<UILabel>();
		/// <summary>
		/// Defeated enemies stay in this list with hp 0 until the next stage replaces them.
		/// </summary>
		List<Character> _enemies = new List<Character>();

		public MassItem.Difficulty SelectedDifficulty
		{
			get { return _difficulty; }
		}

		void Awake()
		{
			instance = this;
		}

		/// <summary>
		/// An area counts as cleared when its id is at most clearAreaId: with clearAreaId 5, area 5
		/// is cleared and area 6 is not.
		/// </summary>
		public static bool checkAreaCleared(int areaId)
		{
			return areaId <= DApiReceiverData.playerData.clearAreaId;
		}

		public void Initalize(BattleInfo info, PlayerFriendData friendData, GameObject root, MassItem.Difficulty difficulty)
		{
			_battleInfo = info;
			_friendData = friendData;
			_difficulty = difficulty;
			_root = root;
			root.SetActive(false);
			stage.text = string.Format(Localization.Get("BattleMapArea"), info.no);
			friendName.text = friendData != null ? friendData.friendName : "";
			if (friendData != null)
			{
				// Stamps the time the friend's creature was taken into battle.
				friendData.battleBringDateTime = DinoDateTime.GetDinosaurPstTime();
			}
			DropItem.ClearDropItem();
			BattleItem.ClearBattleItem();
			GetInfo.Initalize();
			SetTeam();
			DApiAccess api = gameObject.AddComponent<DApiAccess>();
			// The server's answer is sent back as a message to CallbackStageInfo, so that method's
			// name must match this string.
			api.SetSendMsg(gameObject, "CallbackStageInfo");
			StartCoroutine(api.GetBattleStageInfo(info.masterBattleAreaInfo.id));
			StartCoroutine(NowLoading.DisableNowLoading(0f));
		}

		public BattleInfo GetBattleInfo()
		{
			return _battleInfo;
		}

		public GameObject GetDropItemArea()
		{
			return dropItemArea;
		}

		/// <summary>
		/// Any code other than RECEV_OK sends the player back to the map without keeping drops.
		/// </summary>
		void CallbackStageInfo(DApiAccessResult result)
		{
			if (result.code != DApiAccessResult.EnumResult.RECEV_OK)
			{
				GiveUp(false);
				return;
			}
			_battleInfo.battleStageInfos = (BattleStageInfo[])result.apiObjData;
			// Stage numbers are 1-based.
			SetStage(1);
		}

		/// <summary>
		/// The battle members and the friend's creature, with the leaders' skills on attack and hp.
		/// </summary>
		void SetTeam()
		{
			foreach (BattleMemberData member in DApiReceiverData.playerData.battleMemberData)
			{
				DinosaurData data = Dinosaur.GetDinosaurData(member.dragonId);
				// Members whose creature data cannot be found are skipped.
				if (data != null)
				{
					AddPlayer(data.dinosaurMasId, data.exp, data.dinosaur_name, member.leader, BattleSettingParam.MemberKind.Member, data.dinosaurBattleData);
				}
			}
			if (_friendData != null)
			{
				// The friend's creature is added last, and always as a leader.
				AddPlayer(_friendData.dragonMasId, _friendData.dragonExp, Dinosaur.GetMasterData(_friendData.dragonMasId).name, true, BattleSettingParam.MemberKind.Friend, _friendData.dinosaurBattleData);
			}
			foreach (Player player in _players)
			{
				// When several players pass the check, the last one in list order sets the team's
				// leader skill; the friend's values are set the same way.
				if (BattleUtil.CheckLeaderSkill(player.status))
				{
					_leaderSkillStatus.leaderSKillKindOfTeam = BattleUtil.GetLeaderSkillKind(player.status);
					_leaderSkillStatus.leaderSkillCValueOfTeam = BattleUtil.GetLeaderSkillCValue(player.status);
					_leaderSkillStatus.leaderSkillAttributeOfTeam = Dinosaur.GetAttributeId(player.status.charaNo);
				}
				if (_friendData != null && BattleUtil.CheckFrLeaderSkill(player.status, _friendData))
				{
					_leaderSkillStatus.leaderSKillKindOfFriend = BattleUtil.GetLeaderSkillKind(player.status);
					_leaderSkillStatus.leaderSkillCValueOfFriend = BattleUtil.GetLeaderSkillCValue(player.status);
					_leaderSkillStatus.leaderSkillAttributeOfFriend = Dinosaur.GetAttributeId(player.status.charaNo);
				}
			}
			foreach (Player player in _players)
			{
				// Attack is raised by a percentage and truncated: attack 150 with a rate of 15
				// gives 150 * 115 / 100 = 172.
				player.status.attack = (int)(player.status.attack * (100 + BattleUtil.GetAttackUpRateForSameAttribute(_leaderSkillStatus, player.status)) / 100);
			}
			BattleUtil.IncreaseMaxHPForAll(_leaderSkillStatus, _players);
			ShowTeam();
		}

		void AddPlayer(int masterId, int exp, string name, bool leader, BattleSettingParam.MemberKind kind, DinosaurBattleData battleData)
		{
			Player player = new Player();
			player.status = new CharaStatus();
			player.status.charaNo = masterId;
			player.status.name = name;
			player.status.exp = exp;
			player.status.leader = leader;
			player.status.memberKind = kind;
			player.status.attack = battleData.attack;
			player.status.maxHp = battleData.strength;
			player.status.hp = battleData.strength;
			_players.Add(player);

			UILabel label = new GameObject("member" + _players.Count).AddComponent<UILabel>();
			label.transform.parent = team.transform;
			_playerLabels.Add(label);
		}

		void ShowTeam()
		{
			for (int i = 0; i < _players.Count; i++)
			{
				CharaStatus status = _players[i].status;
				_playerLabels[i].text = string.Format("{0} {1}/{2}", status.name, status.hp, status.maxHp);
			}
		}

		/// <summary>
		/// no is 1-based: stage 1 reads battleStageInfos[0], and the counter shows e.g. 1/3.
		/// </summary>
		void SetStage(int no)
		{
			BattleItem.MoveAllItem();
			_stageTransaction.Init(no);
			battleCount.text = string.Format("{0}/{1}", no, _battleInfo.battleStageInfos.Length);
			foreach (Character enemy in _enemies)
			{
				Destroy(enemy.gameObject);
			}
			// Old enemy objects are destroyed and the list is cleared, so _enemies holds only this
			// stage's enemies.
			_enemies.Clear();
			foreach (EnemyCharaStatus enemy in _battleInfo.battleStageInfos[no - 1].enemies)
			{
				GameObject obj = Instantiate(Resources.Load(ENEMY_PATH)) as GameObject;
				obj.name = "enemy" + (_enemies.Count + 1);
				obj.transform.parent = enemyArea.transform;
				obj.transform.localPosition = new Vector3(_enemies.Count * ENEMY_SPACE, 0f, 0f);
				CharaStatus status = new CharaStatus();
				status.charaNo = enemy.masterId;
				status.name = Dinosaur.GetMasterData(enemy.masterId).name;
				status.attack = enemy.attack;
				status.maxHp = enemy.hp;
				status.hp = enemy.hp;
				status.enemyCharaStatus = enemy;
				Character chara = obj.GetComponent<Character>();
				chara.Initalize(status);
				_enemies.Add(chara);
			}
		}

		/// <summary>
		/// The team's attack on the enemy: each member's attack by the attributes' rate, the sum
		/// raised by the damage leader skill. Every enemy left answers it.
		/// </summary>
		public void Attack(Character enemy)
		{
			// A tap on a defeated enemy, or any tap once the whole team is down, does nothing.
			if (enemy.status.hp == 0 || _players.TrueForAll(p => p.dead))
			{
				return;
			}
			AllTargetEnemyClear();
			enemy.targetMark.SetActive(true);
			float damage = 0f;
			foreach (Player player in _players)
			{
				if (!player.dead)
				{
					// Dead members add nothing; each living member's attack is scaled by its
					// attribute against the enemy's before it is summed.
					damage += player.status.attack * Attribute.AttackRate(AttributeOf(player.status), AttributeOf(enemy.status));
				}
			}
			// The summed float goes through the damage-up skill and yields the int damage that Hit
			// takes.
			Hit(enemy.status, BattleUtil.CalcDamageUp(_leaderSkillStatus, damage), enemyArea);
			enemy.SetHp();
			// Defeat runs before the counter-attacks, so the enemy just killed does not strike
			// back.
			if (enemy.status.hp == 0)
			{
				Defeat(enemy);
			}
			// Survivors strike in list order; a member killed by one is skipped by the next.
			foreach (Character e in _enemies)
			{
				if (e.status.hp > 0)
				{
					EnemyAttack(e);
				}
			}
			ShowTeam();

			// Team defeat is checked before stage clear; any earlier GameOver is destroyed and
			// replaced.
			if (_players.TrueForAll(p => p.dead))
			{
				if (GameOver.instance != null)
				{
					Destroy(GameOver.instance.gameObject);
				}
				OpenResult(GameOver.PF);
				GameOver.Initalize();
			}
			else if (_enemies.TrueForAll(e => e.status.hp == 0))
			{
				// At stage 2 of 3, stage 3 follows; at stage 3 of 3, GameClear opens.
				if (_stageTransaction.nowStage < _battleInfo.battleStageInfos.Length)
				{
					SetStage(_stageTransaction.nowStage + 1);
				}
				else
				{
					OpenResult(GameClear.PF);
					GameClear.Initalize();
				}
			}
		}

		/// <summary>
		/// The enemy hits the first member standing; the friend's and the leader's skill lessen hits
		/// of their attribute.
		/// </summary>
		void EnemyAttack(Character enemy)
		{
			// Members are searched in the order they were added, so the friend, who comes last, is
			// hit last.
			Player target = _players.Find(p => !p.dead);
			if (target == null)
			{
				return;
			}
			EnumDinosaurAttribute attribute = AttributeOf(enemy.status);
			// The enemy's attribute id is passed along with the raw damage, which is its attack
			// times the attribute rate.
			int damage = BattleUtil.CalcDamageReduce(_leaderSkillStatus, (int)attribute, enemy.status.attack * Attribute.AttackRate(attribute, AttributeOf(target.status)));
			target.dead = Hit(target.status, damage, team);
		}

		/// <summary>
		/// Takes the damage off the hp, and shows its counter in the area of the one hit; true when
		/// no hp is left.
		/// </summary>
		bool Hit(CharaStatus status, int damage, GameObject area)
		{
			// Hp never goes below zero: hp 50 hit for 80 becomes 0, while the counter still shows
			// 80.
			status.hp = System.Math.Max(0, status.hp - damage);
			GameObject counter = Instantiate(Resources.Load(COUNTER_PATH)) as GameObject;
			counter.transform.parent = area.transform;
			counter.GetComponent<UILabel>().text = damage.ToString();
			return status.hp == 0;
		}

		void Defeat(Character enemy)
		{
			// The enemy is only hidden; it stays in _enemies with hp 0, which Attack counts as
			// defeated.
			enemy.gameObject.SetActive(false);
			if (DropItem.Drop(enemy.status.enemyCharaStatus, BattleUtil.GetCoinUpRate(_leaderSkillStatus), BattleUtil.GetBCUpRate(_leaderSkillStatus)))
			{
				GameObject acquier = Instantiate(Resources.Load(Acquier.PREFAB_PATH)) as GameObject;
				acquier.transform.parent = transform;
				// The pop-up type is rareLevel - 1, capped at MEGA_RARE's value: rareLevel 2 gives
				// type value 1 unless MEGA_RARE is lower.
				acquier.GetComponent<Acquier>().Initalize((Acquier.Type)System.Math.Min(Dinosaur.GetMasterData(enemy.status.charaNo).rareLevel - 1, (int)Acquier.Type.MEGA_RARE));
			}
			BattleItem.DropItem(enemy);
			GetInfo.Initalize();
		}

		static EnumDinosaurAttribute AttributeOf(CharaStatus status)
		{
			// The master attribute id is cast directly, since EnumDinosaurAttribute numbers its
			// values from 1.
			return (EnumDinosaurAttribute)Dinosaur.GetAttributeId(status.charaNo);
		}

		void OpenResult(string path)
		{
			GameObject obj = Instantiate(Resources.Load(path)) as GameObject;
			obj.transform.parent = transform;
		}

		public void AllTargetEnemyClear()
		{
			foreach (Character enemy in _enemies)
			{
				enemy.targetMark.SetActive(false);
			}
		}

		public void OnGameClear(bool clearArea)
		{
			StartCoroutine(ReturnMap(clearArea));
		}

		/// <summary>
		/// The team stands again with full hp.
		/// </summary>
		public static void Continue()
		{
			// Every member, including the dead, gets full hp back; the enemies keep their current
			// hp.
			foreach (Player player in instance._players)
			{
				player.dead = false;
				player.status.hp = player.status.maxHp;
			}
			instance.ShowTeam();
		}

		/// <summary>
		/// Back to the map; with getItem what was won so far is the player's and saved.
		/// </summary>
		public static void GiveUp(bool getItem)
		{
			if (getItem)
			{
				AddDropItem();
				// Drops are added to the local player data before BackgroundTask.GeneralServerData
				// runs.
				BackgroundTask.GeneralServerData();
			}
			instance.StartCoroutine(instance.ReturnMap(false));
		}

		static void AddDropItem()
		{
			PlayerData player = DApiReceiverData.playerData;
			player.statusInfo.coins += DropItem.coin;
			player.statusInfo.foods += DropItem.food;
			foreach (int egg in DropItem.eggs)
			{
				// The storage lists are created on first need, only when something dropped.
				if (player.havingStorageEggs == null)
				{
					player.havingStorageEggs = new List<int>();
				}
				player.havingStorageEggs.Add(egg);
			}
			foreach (int treasure in DropItem.treasures)
			{
				if (player.havingStorageTreasures == null)
				{
					player.havingStorageTreasures = new List<MapItemData>();
				}
				MapItemData data = new MapItemData();
				data.masterId = treasure;
				player.havingStorageTreasures.Add(data);
			}
			foreach (KeyValuePair<int, int> item in DropItem.items)
			{
				// Item keys are 1-based: key 3 adds to having[2].
				player.itemData.having[item.Key - 1].value += item.Value;
			}
			foreach (KeyValuePair<int, int> stone in DropItem.stones)
			{
				StoneUtil.AddStone(stone.Key, stone.Value);
			}
		}

		/// <summary>
		/// The map is made anew, so that it shows this battle's records; the old one goes first, as
		/// its end clears the map's instance.
		/// </summary>
		IEnumerator ReturnMap(bool clearArea)
		{
			yield return StartCoroutine(NowLoading.EnableNowLoading(false, 0f));
			Destroy(_root);
			// Waits a frame, since Unity's Destroy takes effect at the frame's end, so the old map
			// is gone before the new one is built.
			yield return null;
			GameObject go = Instantiate(Resources.Load("Prefab/Adventure/Adventure")) as GameObject;
			go.GetComponent<AdventureGUI>().Init(gameObject, true, clearArea, _difficulty);
		}
	}
}
