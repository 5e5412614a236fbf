// Stand-in for the Facebook SDK (Facebook, Facebook.Unity): the game only imports the namespace.
namespace Facebook.Unity
{
	static class FacebookStandIn
	{
	}
}
