/*
 * Shows the defeat screen. It offers a continue for 5 jewels, a give-up confirmation, a
 * not-enough-jewels prompt that leads to an in-battle shop, and a summary of what was collected.
 * Initalize works through the instance stored by Awake: it clears enemy targets, opens the
 * continue panel and fills the labels and icon grid from DropItem. Button names passed to
 * ButtonMessageReceiver choose which of the four panels is active. The Android back key presses
 * the "no" button of whichever panel is showing.
 */
using UnityEngine;
using DinosaurLib;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Battle
{
	/// <summary>
	/// 倒した時の結果表示
	/// </summary>
	public class GameOver : MonoBehaviour
	{
		public const string PF = "Prefab/Battle/Gameover";
		public static GameOver instance;
		public GameObject continueDialog;
		public GameObject gameOverDialog;
		public GameObject payJewelDialog;
		public GameObject getInfoObj;
		public UILabel coinLabel; 
		public UILabel foodLabel;
		public UILabel eggLabel;		
		public UILabel continueText;
		
		/// <summary>
		/// The "#,0" pattern adds group separators, so 12345 is shown as ×12,345.
		/// </summary>
		const string VL_FORMAT = "×{0:#,0}";
		
		private UIAnchor _bottomRightAnchor;
		private const string BOTTOM_RIGHT_ANCHOR_PATH = "bottomRight";

		// アイテムを配置する親のパス
		private const string GRID_PATH = "bottomRight/getInfo/Grid";
		private UIGrid _listGrid;
		
		[SerializeField]
		private UILabel payJewelText;

		void Awake()
		{
			GameObject BottomRight = gameObject.transform.Find(BOTTOM_RIGHT_ANCHOR_PATH).gameObject;
			
			_bottomRightAnchor = BottomRight.GetComponent<UIAnchor>();

			BottomRight = gameObject.transform.Find(GRID_PATH).gameObject;
			_listGrid = BottomRight.GetComponent<UIGrid>();
			
			instance = this;
		}

		void Start()
		{
			_bottomRightAnchor.enabled = true;
		}
		
		void Update()
		{
			// The continue text is rebuilt every frame while its panel is open, so the jewel
			// balance stays current. The price 5 is written separately here, in JudgmentJewel and
			// in the deduction, so all of them must change together.
			if(continueDialog.activeSelf == true)
			{
				string jewels = string.Format("{0:#,0}", DApiReceiverData.playerData.statusInfo.jewels);
				instance.continueText.text = string.Format(Localization.Get("continueText"), 5.ToString(), jewels);
			}

			AndroidBackButton();
		}
		
		public static void Initalize()
		{
			Manager.instance.AllTargetEnemyClear();
			instance.gameObject.SetActive(true);
			instance.OpenContinue();
			SetGetInfo();
		}

		/// <summary>
		/// Shows the give-up confirmation together with the collected-items summary.
		/// </summary>
		private void AppearGiveUp()
		{
			continueDialog.SetActive(false);
			getInfoObj.SetActive(true);
			gameOverDialog.SetActive(true);
			payJewelDialog.SetActive(false);
		}

		private void OpenPayJewel()
		{
			continueDialog.SetActive(false);
			getInfoObj.SetActive(false);
			gameOverDialog.SetActive(false);
			payJewelDialog.SetActive(true);
		}

		private void OpenContinue()
		{
			continueDialog.SetActive(true);
			getInfoObj.SetActive(true);
			gameOverDialog.SetActive(false);
			payJewelDialog.SetActive(false);
		}

		/// <summary>
		/// ショップダイアログのオープン
		/// </summary>
		private void OpenShopValue()
		{
			continueDialog.SetActive(false);
			getInfoObj.SetActive(false);
			gameOverDialog.SetActive(false);
			payJewelDialog.SetActive(false);

			GameObject battleInValue = (GameObject) GameObject.Instantiate(Resources.Load("Prefab/Battle/BattleInValue"));
			battleInValue.transform.parent = gameObject.transform;
			battleInValue.transform.localPosition = new Vector3(0f, 0f, 0f);
			battleInValue.transform.localRotation = Quaternion.identity;
			battleInValue.transform.localScale = Vector3.one;
			//	- shopValueInit
			battleInValue.GetComponent<BattleInValue>().Init(CallBackShopValue);
		}

		/// <summary>
		/// ショップダイアログを閉じた時の処理
		/// </summary>
		private void CallBackShopValue()
		{
			string jewels = string.Format("{0:#,0}", DApiReceiverData.playerData.statusInfo.jewels);
			instance.continueText.text = string.Format(Localization.Get("continueText"), 5.ToString(), jewels);
			continueDialog.SetActive(true);
			getInfoObj.SetActive(false);
			gameOverDialog.SetActive(false);
			payJewelDialog.SetActive(false);

		}
		
		/// <summary>
		/// Clears the grid with NGUITools.DestroyChildren and then adds items, treasures and stones
		/// in that order, naming them button0, button1, ….
		/// </summary>
		private static void SetGetInfo()
		{
			string jewels = string.Format("{0:#,0}", DApiReceiverData.playerData.statusInfo.jewels);
			instance.continueText.text = string.Format(Localization.Get("continueText"), 5.ToString(), jewels);

			instance.payJewelText.text = Localization.Get("PayJewelText");
			
			instance.coinLabel.text = string.Format(VL_FORMAT, DropItem.coin);
			instance.foodLabel.text = string.Format(VL_FORMAT, DropItem.food);
			// Eggs are shown only as a count; no egg icons are created here.
			instance.eggLabel.text = string.Format(VL_FORMAT, DropItem.eggs.Count);

			int count = 0;
			NGUITools.DestroyChildren(instance._listGrid.transform);

			foreach(KeyValuePair<int, int> item in DropItem.items)
			{
				GameObject prefab = (GameObject) GameObject.Instantiate(Resources.Load("Prefab/Battle/RewardItmeIcon"));
				prefab.name = string.Format("button{0}", count);
				prefab.transform.parent = instance._listGrid.gameObject.transform;
				prefab.transform.localPosition = new Vector3(0f, 0f, 0f);
				prefab.transform.localRotation = Quaternion.identity;
				prefab.transform.localScale = Vector3.one;
				
				RewardItmeIcon scpt = prefab.GetComponent<RewardItmeIcon>();

				// Items are passed false for isNew, and their referCount is left untouched.
				scpt.Initalize(item.Key, item.Value, false);
				
				count++;
			}


			foreach(int treasure in DropItem.treasures)
			{
				//	- prefab
				GameObject prefab = (GameObject) GameObject.Instantiate(Resources.Load("Prefab/Battle/BattleTreasureButton"));
				prefab.name = string.Format("button{0}", count);
				prefab.transform.parent = instance._listGrid.gameObject.transform;
				prefab.transform.localPosition = new Vector3(0f, 0f, 0f);
				prefab.transform.localRotation = Quaternion.identity;
				prefab.transform.localScale = Vector3.one;

				BattleTreasureButton scpt = prefab.GetComponent<BattleTreasureButton>();

				scpt.Initalize(treasure);

				count++;
			}

			foreach(KeyValuePair<int, int> stone in DropItem.stones)
			{
				GameObject prefab = (GameObject) GameObject.Instantiate(Resources.Load("Prefab/Battle/RewardStoneIcon"));
				prefab.name = string.Format("button{0}", count);
				prefab.transform.parent = instance._listGrid.gameObject.transform;
				prefab.transform.localPosition = new Vector3(0f, 0f, 0f);
				prefab.transform.localRotation = Quaternion.identity;
				prefab.transform.localScale = Vector3.one;
				
				RewardStoneIcon scpt = prefab.GetComponent<RewardStoneIcon>();
				
				scpt.Initalize(stone.Key, stone.Value);
				
				count++;
			}

			instance._listGrid.Reposition();
		}

		public void ButtonMessageReceiver(string buttonName)
		{
			switch (buttonName)
			{
			case "continueYes":
				// The balance is checked before the deduction, so jewels cannot go below zero
				// through this path. Afterwards the spend of 5 is recorded with
				// EffectMeasureManager and sent.
				if(JudgmentJewel())
				{
					DApiReceiverData.playerData.statusInfo.jewels -= 5;
					EffectMeasureManager.AddUsedValueData(EnumEffectMeasureCategory1.BATTLE_RECOVERY_CONTINUE, EnumEffectMeasureCategory2.BUY, EnumMasterDataParam.DINO_KIND_MEAT, 0, 5);
					AccountManager.SendEffectMeasureData();

					ContinueAction();
				}
				else
				{
					OpenPayJewel();
				}
				break;
				
			// Switches to the give-up confirmation; the battle has not ended yet.
			case "continueNo":
				AppearGiveUp();
				continueDialog.SetActive(false);
				break;

			case "PayJewelNo":
				OpenContinue();
				break;

			case "PayJewelYes":
				OpenShopValue();
				break;
				
			case "giveupYes":
				Manager.GiveUp(true);
				break;
				
			// Returns to the continue offer. The summary stays visible because AppearGiveUp
			// switched it on.
			case "giveupNo":
				gameOverDialog.SetActive(false);
				continueDialog.SetActive(true);
				break;
			default:
				break;
			}
		}
		
		private void ContinueAction()
		{
			Manager.Continue();
			gameObject.SetActive(false);
		}

		private bool JudgmentJewel()
		{
			bool flag = false;			
			// A balance of exactly 5 is enough.
			if(DApiReceiverData.playerData.statusInfo.jewels >= 5)
			{
				flag = true;
			}

			return flag;
		}

		/// <summary>
		/// Waits one frame, then asks BillingManager for a purchase, passing this object's name.
		/// </summary>
		private IEnumerator BuyCoroutine()
		{
			yield return null;
			BillingManager.BuyRequest("sample", gameObject.name, 0);
		}

		/// <summary>
		/// Androidの戻るボタン
		/// </summary>
		protected void AndroidBackButton()
		{
			//	- ANDROID設定
			if(DinosaurLib.Util.AndroidBackButtonCheck(false))
			{
				//	- (displayDialog確認)
				if(DinosaurLib.Util.IsDialog(this.gameObject) == false)
				{
					if(continueDialog.activeSelf)
					{
						SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT, false);
						ButtonMessageReceiver("continueNo");
					}
					else if(gameOverDialog.activeSelf)
					{
						SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT, false);
						ButtonMessageReceiver("giveupNo");
					}
					else if(payJewelDialog.activeSelf)
					{
						SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT, false);
						ButtonMessageReceiver("PayJewelNo");
					}
				}
			}
		}
	}
}
