/*
 * Gives derived pickups a Hero reference, found in the scene on first read unless one was
 * assigned.
 */
using UnityEngine;

public abstract class Collectables : MonoBehaviour 
{
	private HeroScript mHero;
	public  HeroScript Hero
	{
		get
		{
			if (mHero == null)
			{
				mHero = FindObjectOfType<HeroScript> ();
			}

			return mHero;
		}
		set
		{
			mHero = value;
		}
	}
}
