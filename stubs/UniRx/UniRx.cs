// Stand-in for UniRx: the game only imports the namespace.
namespace UniRx
{
	static class UniRxStandIn
	{
	}
}
