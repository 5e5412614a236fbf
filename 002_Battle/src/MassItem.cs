/*
 * Holds one map square's number, local position, and normal and hard area master and progress
 * data, as read by MassUnit.
 */
using UnityEngine;
using DinosaurLib;

public class MassItem {
	public enum Difficulty
	{
		Normal, Hard     	//難易度ノーマル： 0、ハード： 1
	};
	public int no {get; set;}
	public Vector3 localpos {get; set;}
	public BattleAreaInfo masterBattleAreaInfo {get; set;}
	public BattleAreaInfoData battleAreaInfoData {get; set;}
	public BattleAreaInfo masterBattleAreaInfoHard{ get; set; }
	public BattleAreaInfoData battleAreaInfoDataHard{ get; set; }

}
