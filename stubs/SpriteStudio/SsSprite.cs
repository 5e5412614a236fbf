// Stand-in for the SpriteStudio player (SsSprite, SsAnimation, SsCurveParams): records the animation state only.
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
	internal bool playing;
	internal int playCount;
	internal int frame;

	public SsAnimation Animation { get; set; }

	public int PlayCount
	{
		get { return playCount; }
		set { playCount = value; }
	}

	public int AnimFrame
	{
		get { return frame; }
		set { frame = value; }
	}

	public void Play()
	{
		playing = true;
	}

	public void Pause()
	{
		playing = false;
	}

	public void ResetAnimationStatus()
	{
		frame = _startAnimeFrame;
	}
}
