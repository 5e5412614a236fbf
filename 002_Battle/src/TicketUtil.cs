public static class TicketUtil
{
	public static int[] AlanMansionBuildingFinishItems = new int[0];
}
