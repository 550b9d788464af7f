/*
 * Holds platform-dependent setup for a store build. The static platformType chooses, at
 * construction, which init runs. The Android-family path instantiates a platform prefab whose
 * NorvitiaPlatformMonobehavior then serves all purchase and message-box calls. The class also
 * keeps design-resolution values (960 by 640) and UI positions, and reports achievements. It runs
 * a Flurry analytics session that starts and ends with the application lifecycle, on Google Play
 * only. Init2 and Init3 are separate from the constructor and use Globals.sp.cameraMain.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


namespace Norvitia
{
	public class NorvitiaPlatform
	{
		/// <summary>
		/// Values up to Ouya carry explicit numbers; None and the last member follow on as 9 and
		/// 10.
		/// </summary>
		public enum PlatformType {iPhone = 0, iPad = 1, GooglePlay = 2, Amazon = 3, Samsung = 4, Nook = 5, PC = 6, MacAppStore = 7, Ouya = 8, None, IOS_MEGADEATH_JALVAZO};

		#region platform variables

		public float OriginalScreenWidth = 960f;
		public float OriginalScreenHeight = 640f;

		/// <summary>
		/// Half of the design width and height, filled in by the constructor after the platform
		/// init.
		/// </summary>
		public float OriginalScreenWidth2;
		public float OriginalScreenHeight2;
	
		/// <summary>
		/// Static and shared by all instances; other classes read it to choose platform-specific
		/// URLs and analytics calls.
		/// </summary>
		public static PlatformType platformType = PlatformType.GooglePlay;
		public static float ScreenEdgeX{ get; private set; }
		public static float ScorePositionShowY;
		public static float ScorePositionHiddenY;
		public Vector3 pauseButtonPositionShown;
		public Vector3 pauseButtonPositionHidden;
		public float modeSelectScreenXHidden;

		#endregion

		/// <summary>
		/// Guards StartFlurryLogging and EndFlurryLogging, so repeated start or end calls open or
		/// close only one session.
		/// </summary>
		private bool flurrySessionOn;

		/// <summary>
		/// Component of the instantiated platform prefab. It stays null for iPhone, iPad, PC and
		/// Mac, and whenever a prefab is not assigned.
		/// </summary>
		private NorvitiaPlatformMonobehavior platformBehavior;

		
		public NorvitiaPlatform()
		{
			//get the platform type
			if(platformType == PlatformType.None)
				platformType = PlatformType.GooglePlay;

			// Runs before the half sizes are computed, so any dimensions set by an init are
			// included.
			switch(platformType)
			{
			case PlatformType.iPhone:
				InitIphone();
				break;
			case PlatformType.iPad:
				InitIpad();
				break;
			case PlatformType.GooglePlay:
			case PlatformType.Amazon:
			case PlatformType.Samsung:
			case PlatformType.Nook:
			case PlatformType.Ouya:
				InitAndroid();
				break;
			case PlatformType.PC:
			case PlatformType.MacAppStore:
				InitPC();
				break;
			case PlatformType.None:
				kTools.sp.Assert("Wrong NorvitiaPlatform type.");
				break;
			}

			OnApplicationStart();

			// With the default 960 by 640, this gives 480 and 320.
			OriginalScreenWidth2 = OriginalScreenWidth / 2;
			OriginalScreenHeight2 = OriginalScreenHeight / 2;
			ScorePositionShowY = -15f;
			ScorePositionHiddenY = -100f;

			// Set after the switch, so these values replace the positions chosen by InitAndroid or
			// InitPC.
			pauseButtonPositionShown = new Vector3(0, 0, 0);
			pauseButtonPositionHidden = new Vector3(0, 170, 0);

			// Called after the init so the prefab's behavior, if any, already exists; the null
			// check covers platforms without one.
			EnablePaymentEvents();

			// Cleared only after InitAndroid has run, so the Amazon GameCircle init in it still
			// sees the first launch.
			if(Globals.sp.options.firstLaunch)
			{
				Globals.sp.options.firstLaunch = false;

			}
		}

		public void Init2()
		{
			// Half the visible width in design units: the screen aspect ratio times the 640-unit
			// design height, halved.
			ScreenEdgeX = Globals.sp.cameraMain.pixelWidth / Globals.sp.cameraMain.pixelHeight * OriginalScreenHeight / 2;
		}

		public void Init3()
		{
			// An orthographic size is half the vertical view, so 320 makes the 640-unit design
			// height fill the screen.
			Globals.sp.cameraMain.orthographicSize =  OriginalScreenHeight2;
		}
		
		
		
		
		void InitIphone()
		{
		}

		void InitIpad()
		{
		}

		void InitAndroid()
		{
			// Global dimensions and dementions of individual objects...

			OriginalScreenWidth = 960f;
			OriginalScreenHeight = 640f;
			
			pauseButtonPositionShown = new Vector3(70, -68, 0);
			pauseButtonPositionHidden = new Vector3(70, 68, 0);

			modeSelectScreenXHidden = 1100f;

			//Instantiate proper platform behaviour
			switch(platformType)
			{
			case PlatformType.Amazon:
				// Each branch instantiates the prefab from the logo scene only when one is
				// assigned, then takes that platform's behavior component from it.
				GameObject amazonPrefab = null;
				if(Globals.sp.sceneLogo.amazonPrefab != null)
					amazonPrefab = GameObject.Instantiate(Globals.sp.sceneLogo.amazonPrefab) as GameObject;
				if(amazonPrefab != null)
					platformBehavior = amazonPrefab.GetComponent<PlatformAmazonBehavior>();

				// These handlers are subscribed each time an Amazon NorvitiaPlatform is
				// constructed.
				GameCircleManager.serviceReadyEvent += AmazonGameCircleServiceReadyHandler;
				GameCircleManager.onSynchronizeFailureEvent += AmazonGameCircleSyncFailHandler;
				GameCircleManager.onNewGameDataEvent += AmazonGameCircleNewGameDataHandler;

				if(Globals.sp.options.firstLaunch)
				{
					Debug.Log("Initializing GameCircle");
					GameCircle.init(true, true, true, false);
				}

				ChartBoostAndroid.init("YOUR_CHARTBOOST_APP_ID_AMAZON", "YOUR_CHARTBOOST_APP_SIGNATURE_AMAZON");
				ChartBoostAndroid.cacheMoreApps();
				break;
			case PlatformType.GooglePlay:
				GameObject googlePlayPrefab = null;
				if(Globals.sp.sceneLogo.googlePlayPrefab != null)
					googlePlayPrefab = GameObject.Instantiate(Globals.sp.sceneLogo.googlePlayPrefab) as GameObject;
				if(googlePlayPrefab != null)
					platformBehavior = googlePlayPrefab.GetComponent<PlatformGooglePlayBehavior>();

				ChartBoostAndroid.init("YOUR_CHARTBOOST_APP_ID_GOOGLEPLAY", "YOUR_CHARTBOOST_APP_SIGNATURE_GOOGLEPLAY");
				ChartBoostAndroid.cacheMoreApps();
				break;
			case PlatformType.Samsung:
				GameObject samsungPrefab = null;
				if(Globals.sp.sceneLogo.samsungPrefab != null)
					samsungPrefab = GameObject.Instantiate(Globals.sp.sceneLogo.samsungPrefab) as GameObject;
				if(samsungPrefab != null)
					platformBehavior = samsungPrefab.GetComponent<PlatformSamsungBehavior>();

				break;
			case PlatformType.Nook:
				GameObject nookPrefab = null;
				if(Globals.sp.sceneLogo.nookPrefab != null)
					nookPrefab = GameObject.Instantiate(Globals.sp.sceneLogo.nookPrefab) as GameObject;
				if(nookPrefab != null)
					platformBehavior = nookPrefab.GetComponent<PlatformNookBehavior>();

				break;
			case PlatformType.Ouya:
				GameObject ouyaPrefab = null;
				if(Globals.sp.sceneLogo.ouyaPrefab != null)
					ouyaPrefab = GameObject.Instantiate(Globals.sp.sceneLogo.ouyaPrefab) as GameObject;
				if(ouyaPrefab != null)
					platformBehavior = ouyaPrefab.GetComponent<PlatformOuyaBehavior>();

				break;
			}
		}

		void InitPC()
		{
			// Global dimensions and dementions of individual objects...
			OriginalScreenWidth = 960f;
			OriginalScreenHeight = 640f;

			pauseButtonPositionShown = new Vector3(70, -68, 0);
			pauseButtonPositionHidden = new Vector3(70, 68, 0);
			
			modeSelectScreenXHidden = 1100f;
			
		}

		void InitGameCenterIOS()
		{
		}
		
		public void OnApplicationStart()
		{
			StartFlurryLogging();
		}
		
		public void OnApplicationEnd()
		{
			EndFlurryLogging();
		}
		
		public void OnApplicationUnpaused()
		{
			StartFlurryLogging();
		}
		
		public void OnApplicationPaused()
		{
			EndFlurryLogging();
		}
		
		/// <summary>
		/// The flag is set on every platform, but a session is opened only on Google Play.
		/// </summary>
		private void StartFlurryLogging()
		{
			if(flurrySessionOn)
				return;
			
			flurrySessionOn = true;
			
			if(platformType == PlatformType.GooglePlay){
				FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", false, false);
			}
		}
		
		private void EndFlurryLogging()
		{
			if(!flurrySessionOn)
				return;
			
			flurrySessionOn = false;
			
			if(platformType == PlatformType.GooglePlay){
				FlurryAndroid.onEndSession();
			}
		}

		/// <summary>
		/// This and the following calls forward to the behavior chosen in InitAndroid.
		/// </summary>
		public void StartIAPurchase()
		{
			platformBehavior.StartIAPurchase();
		}
		
		public void EnablePaymentEvents()
		{
			if(platformBehavior != null)
				platformBehavior.EnableIAPEvents();
		}

		public void DisablePaymentEvents()
		{
			platformBehavior.DisableIAPEvents();
		}

		public void RestorePurchases()
		{
			platformBehavior.RestorePurchases();
		}

		public void ShowOSMessageBox(string title, string message)
		{
			platformBehavior.ShowOSMessageBox(title, message);
		}

		public void ReportAchievement(string id, int percentComplete)
		{
			if(platformType == PlatformType.Amazon)
			{
				// GameCircle gets the id with dots turned into underscores, so "a.b" becomes
				// "a_b"; the analytics event keeps the original id.
				GameCircle.updateAchievementProgress(id.Replace(".", "_"), percentComplete);
			}
			
			Dictionary<string, string> articleParams = new Dictionary<string, string>();
			articleParams.Add("Achievement", id);

			if(platformType == PlatformType.GooglePlay){
				FlurryAndroid.logEvent("Got Achievement", articleParams);
			}
		}

		//Amazon GameCircle

		public void AmazonGameCircleServiceReadyHandler() {
			Debug.Log("AmazonGameCircleServiceReadyHandler");
		}
		
		public void AmazonGameCircleSyncFailHandler(string text) {
			Debug.Log("AmazonGameCircleSyncFailHandler: "+text);
		}
		
		public void AmazonGameCircleNewGameDataHandler() {
			Debug.Log("AmazonGameCircleNewGameDataHandler");
		}
	}
}
