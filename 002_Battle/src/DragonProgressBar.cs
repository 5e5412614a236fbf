using UnityEngine;

/// <summary>
/// Fills a bar by sliding the panel's clip region horizontally between offsets taken from the
/// inspector.
/// </summary>
public class DragonProgressBar : MonoBehaviour
{
	public enum PROGRESSBAR_COLOR
	{
		GREEN = 0,  
		BLUE,    
	}
	
	public static readonly string[] PROGRESBAR_FORGROUND_SPRITE_NAME = { "Icon_Cmm_Slice_PF7", "Icon_Cmm_Slice_PF8" };

	[SerializeField]
	private UIPanel _panel;
	[SerializeField]
	private UISprite _Background;
	[SerializeField]
	private UISprite _foreground;

	public float _minPixel;
	public float _maxPixel;

	private float minPixel;
	private float maxPixel;
	private Vector4 _startClipRegion;
	private bool awakeF = false;
	
	void Awake()
	{
		// Copies the clip region and the pixel range once, so SetProgress ignores calls made
		// before Awake.
		_startClipRegion = _panel.finalClipRegion;
		minPixel = _minPixel;
		maxPixel = _maxPixel;
		awakeF = true;
	}
	
	void Start()
	{
		
	}

	public void SetProgress( float setValue )
	{
		if( awakeF == false )
		{
			return;
		}
		if( setValue > 1.0f )
		{
			setValue = 1.0f;
		}
		else if( setValue < 0.0f )
		{
			setValue = 0.0f;
		}

		float pixelLength = maxPixel - minPixel;
		// At 0 the clip is shifted left by the full pixel range, and at 1 it returns to its
		// starting x. Example: range 0–100 and value 0.3 give startX - 70.
		float pixelMin = _startClipRegion.x - pixelLength;
		pixelLength *= setValue;
		
		_panel.baseClipRegion = new Vector4( pixelMin + pixelLength, _startClipRegion.y, _startClipRegion.z, _startClipRegion.w );
	}
}
