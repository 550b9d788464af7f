/*
 * Persistent network helper for promo pop-ups, rate prompts and store links. CheckForNewMessage
 * counts calls in PlayerPrefs and, once allowed, starts two coroutines. One downloads the
 * platform's promo file into downloadingFile; the other polls it and hands the text to
 * ProcessNewMessage, which shows a yes/no alert and stores the URL. Answers from the Android alert
 * come back through alertButtonClickedEvent, which either opens that URL or records an ask-rate
 * answer. The URL getters map the static platform type to constants and return an empty string for
 * any other platform.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Norvitia;


public class NorvitiaNetwork : MonoBehaviour
{
	public const string MESSAGEBOX_ASKRATE_BUTTON_YES = "Yes, rate it!";
	public const string MESSAGEBOX_ASKRATE_BUTTON_NO = "Don't ask again";
	public const string MESSAGEBOX_ASKRATE_BUTTON_LATER = "Remind me later";
	
	public const string PROMO_URL_IPHONE = "http://promo.example/feed/ios/iphone_zombiesandtrains_message.txt";
	public const string PROMO_URL_IPAD = "http://promo.example/feed/ios/ipad_zombiesandtrains_message.txt";
	public const string PROMO_URL_AMAZON = "http://promo.example/feed/android/amazon_zombiesandtrains_message.txt";
	public const string PROMO_URL_ANDROID = "http://promo.example/feed/android/android_zombiesandtrains_message.txt";
	public const int PROMO_COUNT = 4;

	public const string ASKRATE_URL_IPHONE = "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=YOUR_IPHONE_APP_ID&onlyLatestVersion=true&pageNumber=0&sortOrdering=1&type=Purple+Software";
	public const string ASKRATE_URL_IPAD = "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=YOUR_IPAD_APP_ID&onlyLatestVersion=true&pageNumber=0&sortOrdering=1&type=Purple+Software";
	public const string ASKRATE_URL_ANDROID = "com.examplestudio.android.zombiesandtrains";
	public const int ASKRATE_COUNT = 10;

	public const string OUR_RATE_URL_AMAZON = "http://www.amazon.com/gp/mas/dl/android?p=com.examplestudio.android.zombiesandtrains";
	public const string OUR_RATE_URL_ANDROID = "market://details?id=com.examplestudio.android.zombiesandtrains";
	
	public const string MOREGAMES_URL_IPHONE = "itms-apps://itunes.com/apps/norvitiagames/";
	public const string MOREGAMES_URL_IPAD = "itms-apps://itunes.com/apps/norvitiagames/";
	public const string MOREGAMES_URL_AMAZON = "http://www.amazon.com/gp/mas/dl/android?p=com.examplestudio.android.zombiesandtrains&showAll=1";
	public const string MOREGAMES_URL_ANDROID = "market://search?q=pub:\"Norvitia Games\"";
	public const string FACEBOOK_URL = "http://www.facebook.com/pages/Examplestudio-Games/000000000000000";

	public const string PROMOUSAGE_KEY = "PromoUsage";
	public const string LASTSHOWN_PROMOUSAGE_KEY = "LastShownPromoUsage";
	public const string ALREADYSHOWN_KEY = "AlreadyShownPromos";

	private string openUrl = string.Empty;
	private WWW downloadingFile;

	private static NorvitiaNetwork s_Instance = null;

	public void Awake()
	{
		// Survives scene loads, so the alert subscription made here stays live for the whole
		// session.
		DontDestroyOnLoad(gameObject);
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
	}

	void alertButtonClickedEvent(string text)
	{
		// "Yes" is the positive label used by ShowMessageBoxYesNo, and the three ask-rate labels
		// go to MessageBoxAskRateAnswered. Any other text, including "No", is ignored.
		if (text == "Yes")
			OpenPromoURL();
		else if (text == MESSAGEBOX_ASKRATE_BUTTON_YES || text == MESSAGEBOX_ASKRATE_BUTTON_NO || text == MESSAGEBOX_ASKRATE_BUTTON_LATER)
			MessageBoxAskRateAnswered(text);
	}


	public static NorvitiaNetwork Instance
	{
		get
		{
			// Looked up once on first access and cached. In the editor a missing object is logged
			// as an error; otherwise null is returned.
			if( s_Instance == null )
			{                                                                     
				s_Instance = FindObjectOfType( typeof(NorvitiaNetwork) ) as NorvitiaNetwork;
				if( s_Instance == null && Application.isEditor)
					Debug.LogError( "Could not locate a NorvitiaNetwork object. You have to have exactly one NorvitiaNetwork in the scene." );				
			}
			return s_Instance;
		}
	}

	public void CheckForNewMessage()
	{
		// The counter is never reset here, so from the fourth call on, every call reaches the time
		// check.
		int promoUsage = PlayerPrefs.GetInt( PROMOUSAGE_KEY);
		promoUsage++;
		PlayerPrefs.SetInt(PROMOUSAGE_KEY, promoUsage);

		if(promoUsage >= PROMO_COUNT)
		{
			//check for time after last promo has been shown
			long tTime = long.Parse(PlayerPrefs.GetString(LASTSHOWN_PROMOUSAGE_KEY,"-1"));
			// The stored value holds DateTime ticks written by ProcessNewMessage; "-1" means no
			// promo has been shown yet.
			if (tTime != -1)
			{
				DateTime time = new DateTime(tTime);
				TimeSpan span = DateTime.Now - time;
				if(span.TotalHours < 1){ //1 hour under the count will never be shown
					return;
				}
			}
			// DownloadFile assigns downloadingFile before its first yield, so the poller started
			// next already sees it.
			StartCoroutine(DownloadFile(GetUrlPromoMessageBox()));
			StartCoroutine (WaitForDownload ());
		}
	}

	public void ProcessNewMessage(string fileContents)
	{
		if(fileContents != string.Empty)
		{
			// CR and CRLF endings become LF, so the split below yields one entry per line.
			fileContents = fileContents.Replace("\n\n","\n");
			fileContents = fileContents.Replace("\r\n","\n");
			fileContents = fileContents.Replace ("\r", "\n");

			//id,title,message,YES-url-to-open
			string[] allMessages = fileContents.Split(new string[]{"\n"}, StringSplitOptions.None);

			// An upper bound of 3 means at least four lines: id, title, message and the URL opened
			// on "Yes".
			if(allMessages.GetUpperBound(0) >= 3)
			{
				string allShownMessages = PlayerPrefs.GetString(ALREADYSHOWN_KEY);
				string messageID = allMessages[0].ToLower();

				// Shown ids are kept as "|id1|id2". Adding a trailing "|" lets the last id match
				// too, e.g. "|a|b|" contains "|b|". Ids are compared lower-cased.
				if(!(allShownMessages + "|").Contains("|" + messageID + "|"))
				{
					openUrl = allMessages[3];
					ShowMessageBoxYesNo(allMessages[1], allMessages[2]);
					allShownMessages += "|"+messageID;
					PlayerPrefs.SetString(ALREADYSHOWN_KEY, allShownMessages);
					// Records the show time that CheckForNewMessage compares against one hour.
					PlayerPrefs.SetString(LASTSHOWN_PROMOUSAGE_KEY, DateTime.Now.Ticks.ToString());
				}
			}
		}
	}

	// Remember to use StartCoroutine when calling this function!
	private IEnumerator DownloadFile(string file) 
	{
		downloadingFile = new WWW(file);
		yield return downloadingFile;
	}
	private IEnumerator WaitForDownload()
	{
		bool finished = false;
		while (!finished)
		{
			if (downloadingFile != null)
			{
				// Checks once per second. A failed request, or a body containing "internal server
				// error", is dropped without showing anything.
				yield return new WaitForSeconds(1);
				if (downloadingFile.isDone)
				{
					if (downloadingFile.error == null && !downloadingFile.text.ToLower().Contains("internal server error"))
					{
						ProcessNewMessage(downloadingFile.text);
					}
					finished = true;
					// Cleared so the next check starts from a new download.
					downloadingFile = null;
				}
			}
		}
	}
	public void ShowMessageBoxYesNo(string theTitle, string theMessage)
	{
		// Message lines cannot hold real line breaks, since the file is split on them, so each
		// literal backslash-n in the text becomes one here.
		EtceteraAndroid.showAlert(theTitle, theMessage.Replace("\\n","\n"), "Yes", "No");
	}
	public void OpenPromoURL()
	{
		Application.OpenURL(openUrl);
	}

	public void AskRate()
	{
		// Once a "yes" or "no" answer has disabled prompting, no further counting or prompting
		// happens.
		if(Globals.sp.options.showAskRate)
		{
			Globals.sp.options.askRateCount++;
			Globals.sp.options.Save();
			// With ASKRATE_COUNT at 10, the prompt appears on the tenth call and on every call
			// after it until answered. The last argument is true only on Amazon.
			if(Globals.sp.options.askRateCount >= ASKRATE_COUNT)
			{
				EtceteraAndroid.askForReviewNow("Enjoying the game?", "Please rate it!", NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Amazon);
			}
		}
	}


	public void MessageBoxAskRateAnswered(string text)
	{
		switch (text)
		{
		// "Later" keeps prompting enabled. In every case the count resets to 0, so after "later"
		// it takes another ten calls.
		case MESSAGEBOX_ASKRATE_BUTTON_YES:
			Globals.sp.options.showAskRate = false;
			break;
		case MESSAGEBOX_ASKRATE_BUTTON_LATER:

			break;
		case MESSAGEBOX_ASKRATE_BUTTON_NO:
			Globals.sp.options.showAskRate = false;
			break;
		}
		
		Globals.sp.options.askRateCount = 0;
		Globals.sp.options.Save();
		Dictionary<string, string> articleParams = new Dictionary<string, string>();
		articleParams.Add("Result", text);
		if(NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.GooglePlay)
			FlurryAndroid.logEvent("Ask Rate Review", articleParams);
	}
	public void OpenFacebook()
	{
		Application.OpenURL(FACEBOOK_URL);
	}
	public void OpenMoreGames()
	{
		Application.OpenURL(GetUrlMoreGames());
	}
	public void OpenRateReview()
	{
		Application.OpenURL(GetUrlRateReview());
	}

	public string GetUrlAskRate()
	{
		string askRateUrl = string.Empty;
		
		switch(NorvitiaPlatform.platformType)
		{
		case NorvitiaPlatform.PlatformType.iPhone:
			askRateUrl = ASKRATE_URL_IPHONE;
			break;
		case NorvitiaPlatform.PlatformType.iPad:
			askRateUrl = ASKRATE_URL_IPAD;
			break;
		case NorvitiaPlatform.PlatformType.GooglePlay:
		case NorvitiaPlatform.PlatformType.Amazon:
			askRateUrl = ASKRATE_URL_ANDROID;
			break;
		}
		
		return askRateUrl;
	}

	/// <summary>
	/// Unlike GetUrlAskRate, this gives Google Play and Amazon separate store pages.
	/// </summary>
	public string GetUrlRateReview()
	{
		string rateUrl = string.Empty;
		
		switch(NorvitiaPlatform.platformType)
		{
		case NorvitiaPlatform.PlatformType.iPhone:
			rateUrl = ASKRATE_URL_IPHONE;
			break;
		case NorvitiaPlatform.PlatformType.iPad:
			rateUrl = ASKRATE_URL_IPAD;
			break;
		case NorvitiaPlatform.PlatformType.Amazon:
			rateUrl = OUR_RATE_URL_AMAZON;
			break;
		case NorvitiaPlatform.PlatformType.GooglePlay:
			rateUrl = OUR_RATE_URL_ANDROID;
			break;
		}
		
		return rateUrl;
	}
	
	public string GetUrlMoreGames()
	{
		string moreGames = string.Empty;
		
		switch(NorvitiaPlatform.platformType)
		{
		case NorvitiaPlatform.PlatformType.iPhone:
			moreGames = MOREGAMES_URL_IPHONE;
			break;
		case NorvitiaPlatform.PlatformType.iPad:
			moreGames = MOREGAMES_URL_IPAD;
			break;
		case NorvitiaPlatform.PlatformType.GooglePlay:
			moreGames = MOREGAMES_URL_ANDROID;
			break;
		case NorvitiaPlatform.PlatformType.Amazon:
			moreGames = MOREGAMES_URL_AMAZON;
			break;
		}
		
		return moreGames;
	}
	
	public string GetUrlPromoMessageBox()
	{
		string promoUrl = string.Empty; 
		
		switch(NorvitiaPlatform.platformType)
		{
		case NorvitiaPlatform.PlatformType.iPhone:
			promoUrl = PROMO_URL_IPHONE;
			break;
		case NorvitiaPlatform.PlatformType.iPad:
			promoUrl = PROMO_URL_IPAD;
			break;
		case NorvitiaPlatform.PlatformType.GooglePlay:
			promoUrl = PROMO_URL_ANDROID;
			break;
		case NorvitiaPlatform.PlatformType.Amazon:
			promoUrl = PROMO_URL_AMAZON;
			break;
		}
		
		return promoUrl;
	}
}
