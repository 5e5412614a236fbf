/// <summary>
/// The tabs of the social page (the page itself is not in this source).
/// </summary>
public class SocialCategoryTab : TabBase
{
	public enum TAB
	{
		FriendInvite,
	}
}
