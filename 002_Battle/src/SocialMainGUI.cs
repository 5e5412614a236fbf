using UnityEngine;

/// <summary>
/// The social page's screen: opens the gift movie's reward dialog over the page.
/// </summary>
public class SocialMainGUI : MonoBehaviour
{
	private static SocialMainGUI _socialMainGUI;

	public static SocialMainGUI GetSocialMainGUI()
	{
		return _socialMainGUI;
	}

	void Awake()
	{
		_socialMainGUI = this;
	}

	public void SetMovieRewardDialogForGift(int rewardValue, MovieRewardDialog.RewardKind kind, int masterId)
	{
		GameObject go = Instantiate(Resources.Load(MovieRewardDialog.PFB_PATH)) as GameObject;
		Dialog.SetDialogPostion(go, transform);
		go.GetComponent<MovieRewardDialog>().Initalize(rewardValue, Dialog.Page_Kind.MAIN, null, kind, masterId);
	}
}
