using UnityEngine;
using TapjoyUnity;

namespace TapjoyUnity
{
	/// Sample custom implementation of callbacks.
	public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
	{
		public override string GetFyberUserId()
		{
			// Returns an empty id, so no user id is supplied through this override.
			return string.Empty;
		}

	}

}
