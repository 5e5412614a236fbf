/*
 * Maps each PlacementTag to one TJPlacement, which GetPlacement creates on first use and caches,
 * so every call for a tag reaches the same object. The static constructor hooks Tapjoy's global
 * events once. Dismiss and video-complete events from any placement are forwarded to
 * _contentDismissEvent and _movieEndEvent. A request made with show is remembered in
 * _showOnRequest until its success event shows the content.
 */
using System;
using System.Collections.Generic;
using TapjoyUnity;

/// <summary>
/// The game's ad placements, one TJPlacement a tag, named after the tag.
/// </summary>
public static class TapjoyPlacementManager
{
	public enum PlacementTag
	{
		GiftMovie,
		StorageInfo,
		StorageInfoButton,
		AdventureMapStartup,
		Lvup,
		DragonHatchRare5,
		DragonHatchRare6,
	}

	public static event Action _contentDismissEvent;
	public static event Action<bool> _movieEndEvent;

	private static readonly Dictionary<PlacementTag, TJPlacement> _placements = new Dictionary<PlacementTag, TJPlacement>();
	private static readonly HashSet<TJPlacement> _showOnRequest = new HashSet<TJPlacement>();

	static TapjoyPlacementManager()
	{
		TJPlacement.OnRequestSuccess += OnRequestSuccess;
		TJPlacement.OnContentDismiss += placement =>
		{
			if (_contentDismissEvent != null)
			{
				_contentDismissEvent();
			}
		};
		TJPlacement.OnVideoComplete += placement =>
		{
			if (_movieEndEvent != null)
			{
				// This is the only place the event is raised, so listeners only ever receive true.
				_movieEndEvent(true);
			}
		};
	}

	private static TJPlacement GetPlacement(PlacementTag tag)
	{
		TJPlacement placement;
		if (!_placements.TryGetValue(tag, out placement))
		{
			placement = TJPlacement.CreatePlacement(tag.ToString());
			_placements[tag] = placement;
		}
		return placement;
	}

	/// <summary>
	/// With show, content found by the request is shown at once (every caller passes no callback).
	/// </summary>
	public static void RequestContent(PlacementTag tag, bool show = false, Action<bool> callback = null)
	{
		TJPlacement placement = GetPlacement(tag);
		if (show)
		{
			_showOnRequest.Add(placement);
		}
		placement.RequestContent();
	}

	private static void OnRequestSuccess(TJPlacement placement)
	{
		// Remove both checks and clears the pending show, so content is shown at most once per
		// request. A later success for a request made without show does nothing.
		if (_showOnRequest.Remove(placement) && placement.IsContentAvailable())
		{
			placement.ShowContent();
		}
	}

	public static bool IsContentAvailable(PlacementTag tag)
	{
		return GetPlacement(tag).IsContentAvailable();
	}

	public static void ShowContent(PlacementTag tag)
	{
		TJPlacement placement = GetPlacement(tag);
		if (placement.IsContentAvailable())
		{
			placement.ShowContent();
		}
	}
}
