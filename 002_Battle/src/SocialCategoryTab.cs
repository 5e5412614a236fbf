/// <summary>
/// The tabs of the social page.
/// </summary>
public class SocialCategoryTab : TabBase
{
	public enum TAB
	{
		FriendInvite,
	}
}
