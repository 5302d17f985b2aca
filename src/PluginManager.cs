/*
 * Gives other code one scene object through which to reach the Firebase, AdMob and Flurry
 * managers; each public method makes a single call on the matching manager's SharedInstance, and
 * this object keeps no state beyond its own cached lookup.
 */
using UnityEngine;

public class PluginManager : MonoBehaviour
{


		static PluginManager _instance;

		public static PluginManager SharedInstance 
		{

				get
				{

						// Looked up in the scene on first access and cached for later calls.
						if( _instance == null )
								_instance = FindObjectOfType( typeof( PluginManager ) ) as PluginManager;

						return _instance;

				}
		}


		public void GPS_Check()
		{
				FirebaseManager.SharedInstance.CheckForPlayServices_version ();
		}

		public void Init_Firebase()
		{
			// When isFirebaseReady is false the call does nothing, and nothing here retries it.
			if (FirebaseManager.SharedInstance.isFirebaseReady) {
				FirebaseManager.SharedInstance.InitialiseFirebase ();
			}
		}

		public void Init_Ads()
		{
				AdmobManager.SharedInstance.Init_Admob();
		}

		public void ShowBanner_Ad()
		{
				AdmobManager.SharedInstance.ShowBanner();
		}

		public void HideBanner_Ad()
		{
				AdmobManager.SharedInstance.HideBanner();
		}

		public void DestroyBanner_Ad()
		{
				AdmobManager.SharedInstance.DestroyBanner();
		}
		

		public void ShowInterstitial()
		{
				AdmobManager.SharedInstance.ShowInterstitial();
		}

		public void ShowRewarded()
		{
				AdmobManager.SharedInstance.ShowRewardedAd();
		}

		public void Init_Flurry()
		{
				FlurryManager.SharedInstance.Flurry_Init();
		}
		
		public void Init_Plugins()
		{
		}

		void OnApplicationPause( bool pauseStatus )
		{
		}

}
