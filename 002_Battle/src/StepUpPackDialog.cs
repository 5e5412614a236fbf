using System;
using DinosaurLib;

/// <summary>
/// The step-up pack offer: the pack of the player's next step. Buying it moves the player on to
/// the next step, which is offered once triggered again.
/// </summary>
public class StepUpPackDialog : LimitedPackDialog
{
	public void Initalize(LimitedTimeManager.StarterPackItemInfo itemInfo, int remainingTime, Action<bool> callback)
	{
		Show(itemInfo, remainingTime);
	}

	protected override void PurchaseSucceeded()
	{
		DApiReceiverData.playerData.stepUpTrigger.lastBoughtType++;
		DApiReceiverData.playerData.stepUpTrigger.isTriggered = false;
		base.PurchaseSucceeded();
	}
}
