// Stand-in for the SpriteStudio player (SsSprite, SsAnimation, SsCurveParams): holds the animation and frames the game sets; nothing plays.
using UnityEngine;

public class SsCurveParams
{
}

public class SsAnimation : Object
{
}

public class SsSprite : MonoBehaviour
{
	public int _startAnimeFrame;
	public int _endAnimeFrame;
	public bool hFlip;

	public SsAnimation Animation { get; set; }
	public int PlayCount { get; set; }
	public int AnimFrame { get; set; }

	public void Play()
	{
	}

	public void Pause()
	{
	}

	public void ResetAnimationStatus()
	{
		AnimFrame = _startAnimeFrame;
	}
}
