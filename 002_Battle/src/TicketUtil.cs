using System.Collections.Generic;
using DinosaurLib;

public static class TicketUtil
{
	public static int[] AlanMansionBuildingFinishItems = new int[0];

	/// <summary>
	/// Puts a ticket of that master id into the player's ticket storage.
	/// </summary>
	public static void addTicket(int ticketId)
	{
		if (DApiReceiverData.playerData.havingStorageTickets == null)
		{
			DApiReceiverData.playerData.havingStorageTickets = new List<MapItemData>();
		}
		MapItemData itemData = new MapItemData();
		itemData.masterId = ticketId;
		DApiReceiverData.playerData.havingStorageTickets.Add(itemData);
	}
}
