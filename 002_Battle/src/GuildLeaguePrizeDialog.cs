/// <summary>
/// The guild's league prize: the guild's place and the jewels it brings.
/// </summary>
public class GuildLeaguePrizeDialog : LeaguePrizeDialog
{
}
