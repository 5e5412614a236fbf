/*
 * Holds two enums: item helper kinds and jewel pack grades.
 */
using UnityEngine;


//floatアイテムの処理を行う
public enum ItemHelperType
{
	NULL = 0,
	RefillHelper,
	EquipHelper,
}

//パッケージ種類（ゴールド、プラチナ・・・）
public enum JewelPackGrade
{
	Platinum = 1,
	Gold = 2,
	Silver = 3,
}
