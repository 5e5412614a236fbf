/// <summary>
/// The guild's prize egg.
/// </summary>
public class GuildPrizeDragonDialog : LeaguePrizeDragonDialog
{
}
