/*
 * Edits the player's battle team in place: a tapped slot becomes the current index, and
 * CharaChange or CharaRemove rewrite that member's dragonId and masterId in the shared player
 * data. After every change, SelectSlot redraws each slot icon, recomputes the average rarity and
 * refreshes the ManageSummary, telling it the current slot and whether removal is allowed. Manage
 * calls SetTeamEdit on each tab change so the summary's mode follows the tab.
 */
using System;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// The team edit: the five team slots above the creature list (ManageSummary on the same object).
/// The tapped slot is the one a chosen creature goes into; the leader's slot cannot be emptied.
/// </summary>
public class ManageGUI : MonoBehaviour
{
	public GameObject team;
	public UILabel sortName;
	public UILabel average;
	int _index;

	public void SetTeamEdit(bool edit)
	{
		team.SetActive(edit);
		GetComponent<ManageSummary>().SetMode(edit ? ManageSummary.Mode.CharaSelect : ManageSummary.Mode.Summary);
		SelectSlot(_index);
	}

	void SelectSlot(int index)
	{
		_index = index;
		BattleMemberData member = DApiReceiverData.playerData.battleMemberData[index];
		ManageSummary summary = GetComponent<ManageSummary>();
		summary.SetClickIndex(index);
		// A dragonId in year 2000 is the empty mark CharaRemove writes, so an empty slot or the
		// leader cannot be removed.
		summary.SetRemoveFlag(!member.leader && member.dragonId.Year != 2000);
		// Child i of team is drawn from battleMemberData[i], so the children must stay in member
		// order.
		for (int i = 0; i < team.transform.childCount; i++)
		{
			Transform slot = team.transform.GetChild(i);
			foreach (Transform icon in slot)
			{
				// Destroy takes effect at the end of the frame, so the loop can keep walking the
				// slot's children.
				Destroy(icon.gameObject);
			}
			DinosaurData data = Dinosaur.GetDinosaurData(DApiReceiverData.playerData.battleMemberData[i].dragonId);
			// An empty slot finds no data and stays blank.
			if (data != null)
			{
				GameObject icon = Instantiate(Resources.Load("Prefab/Icon/CharaIcon")) as GameObject;
				icon.transform.parent = slot;
				icon.transform.localPosition = Vector3.zero;
				icon.GetComponent<CharaIcon>().Initalize(data, Vector3.one);
			}
		}
		// One decimal is shown; for example, 3.26 shows as 3.3.
		average.text = Dinosaur.CalAverageBattleMemberRarity().ToString("0.0");
		summary.UpdateSummary();
	}

	/// <summary>
	/// Shows the team's average rarity or the name of the list's sort.
	/// </summary>
	public void SwitchSortAverage(bool showAverage, string sort)
	{
		average.gameObject.SetActive(showAverage);
		sortName.gameObject.SetActive(!showAverage);
		sortName.text = sort;
	}

	public void CharaChange(DinosaurData data)
	{
		BattleMemberData member = DApiReceiverData.playerData.battleMemberData[_index];
		member.dragonId = data.no;
		member.masterId = data.dinosaurMasId;
		SelectSlot(_index);
	}

	public void CharaRemove()
	{
		BattleMemberData member = DApiReceiverData.playerData.battleMemberData[_index];
		member.dragonId = new DateTime(2000, 1, 1);
		member.masterId = 0;
		SelectSlot(_index);
	}

	public void SetOKDinalog(string message)
	{
		GameObject obj = Instantiate(Resources.Load("Prefab/AlertDialog/AlertBt1Dialog")) as GameObject;
		Dialog.SetDialogPostion(obj, transform.parent);
		obj.GetComponent<AlertBt1Dialog>().Initalize(Dialog.ICON_TYPE.Exclamation, Localization.Get("Sorry"), message, Dialog.Page_Kind.MAIN, null);
	}

	void ButtonMessageReceiver(string buttonName)
	{
		if (buttonName.StartsWith("slot"))
		{
			// For a name such as slot3, the text after the four letters of slot parses to index 3.
			SelectSlot(int.Parse(buttonName.Substring(4)));
		}
	}
}
