/*
 * Cycles the sprites in sBGs. Each one is shown for 2 s, then the next slides in from x 26.67 to 0
 * over 1 s, and the indices advance and wrap.
 */
using UnityEngine;

public class Slideshow : MonoBehaviour 
{
	public SpriteRenderer[] sBGs;

	protected int iCurrentBG;
	protected enum ModeType { Display, Transition };
	protected ModeType CurrentMode;

	protected float fDisplayTime;
	protected const float fDisplayDuration = 2.0f;
	protected float fTransitionTime;
	protected const float fTransitionDuration = 1.0f;
	protected int iNextBG = 1;

	void Awake()
	{
		// Every sprite but the first starts parked off screen at x 26.67.
		for( int i = 1; i < sBGs.Length; ++i )
		{
			sBGs[i].transform.position = new Vector3( 26.67f, 0.0f, 0.0f );
		}
	}


	void Update()
	{
		switch( CurrentMode )
		{
			case ModeType.Display:
			fDisplayTime += Time.deltaTime;
			if( fDisplayTime > fDisplayDuration )
			{
				fDisplayTime = 0.0f;
				fTransitionTime = 0.0f;
				CurrentMode = ModeType.Transition;
			}
			break;

			case ModeType.Transition:
			fTransitionTime += Time.deltaTime;
			// Mathf.Lerp clamps its fraction at 1, so overshooting the duration leaves the sprite
			// at 0.
			sBGs[ iNextBG ].transform.position = new Vector3( Mathf.Lerp( 26.67f, 0.0f, fTransitionTime / fTransitionDuration ), 0.0f, 0.0f );
			if( fTransitionTime > fTransitionDuration )
			{
				sBGs[ iCurrentBG ].transform.position = new Vector3( 26.67f, 0.0f, 0.0f );
				iCurrentBG = iNextBG;
				sBGs[ iCurrentBG ].sortingOrder = 0;
				iNextBG++;
				if( iNextBG > sBGs.Length - 1 ) iNextBG = 0;
				// The incoming sprite gets sorting order 1 so it draws over the current one during
				// its slide.
				sBGs[ iNextBG ].sortingOrder = 1;
				
				fDisplayTime = 0.0f;
				fTransitionTime = 0.0f;
				CurrentMode = ModeType.Display;
			}
			break;

			default:
			break;
		}
	}
}
