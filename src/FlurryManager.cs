/*
 * Forwards analytics calls to the MonoSingleton<Analytics.Flurry> instance through its IAnalytics
 * interface, fetching that instance again on each call instead of storing it. Flurry_Init, which
 * PluginManager.Init_Flurry reaches through SharedInstance, turns on full logging and starts the
 * session with both platform keys; the event methods pass a name, and optionally string
 * parameters, straight through.
 */
using UnityEngine;
using System.Diagnostics;
using System.Collections.Generic;
using System;
using Analytics;

public class FlurryManager : MonoBehaviour
{

		#region Inspector

		[Header("Flurry Settings")]
		[SerializeField] string _iosApiKey = string.Empty;
		[SerializeField] string _androidApiKey = string.Empty;

		#endregion

		static FlurryManager _instance;

		public static FlurryManager SharedInstance 
		{

				get
				{

						// Found by a scene search on first use and cached; it stays null while no
						// FlurryManager exists in the scene, so the search is repeated on each
						// access until one appears.
						if( _instance == null )
								_instance = FindObjectOfType( typeof( FlurryManager ) ) as FlurryManager;

						return _instance;

				}
		}

		public void Flurry_Init()
		{
				IAnalytics analytics = MonoSingleton<Analytics.Flurry>.Instance;
				analytics.SetLogLevel( LogLevel.All );
				analytics.StartSession( _iosApiKey, _androidApiKey );
		}

		public void FlurryLogEvent( string EventName )
		{
				IAnalytics analytics = MonoSingleton<Analytics.Flurry>.Instance;
				analytics.LogEvent( EventName );
		}

		public void FlurryLogEvent( string EventName, Dictionary<string, string> FlurryParameter )
		{

				IAnalytics analytics = MonoSingleton<Analytics.Flurry>.Instance;
				analytics.LogEvent( EventName, FlurryParameter );
		}


		/// <summary>
		/// Calls to this method are removed by the compiler unless UNITY_EDITOR is defined, so the
		/// check costs nothing in player builds.
		/// </summary>
		[Conditional("UNITY_EDITOR")]
		void Assert(bool condition, string message, UnityEngine.Object context)
		{
				if(! condition)
						UnityEngine.Debug.LogError( message, context );
		}

		[Conditional("UNITY_EDITOR")]
		#pragma warning disable 0414
		void AssertNotNull(object target, string message, UnityEngine.Object context)
		#pragma warning restore 0414
		{

		}
}
