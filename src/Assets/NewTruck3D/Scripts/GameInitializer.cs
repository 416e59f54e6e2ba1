/*
 * Creates both ad singletons, only when CytarenSdk.Instance is still null.
 */
using UnityEngine;

public class GameInitializer
{
	public static void Init()
	{
		if (CytarenSdk.Instance == null)
		{
			CytarenSdk.Instance = new CytarenSdk();
			chart_Ads.chart_AdsInstance = new chart_Ads();
		}
	}
}
