/*
 * Runs a three-reel, single-payline slot machine built entirely from code on Unity UI. Awake sizes
 * the world to the screen and sets up audio, ads and Play Games sign-in, then Start restores saved
 * state and builds the free-credit and game views. A spin flows from StartSpin, which takes the
 * bet, picks stop positions and scores them through the GetWin overloads, into SpinReels and a
 * chain of reel callbacks (onReelBroke, onReelStopped, AdjustReel, onReelAdjusted) that ends in
 * StopSpin and UpdateResult. Credits, bet, spin count, reel positions and reward timestamps
 * persist through SecurityPlayerPrefs, and isSpinning blocks the bet and spin buttons until a
 * result is settled. Update refreshes the hourly, daily and ad reward timers once per second, and
 * pausing the app schedules local notifications while resuming may fetch a remote banner.
 */
using System;
using UnityEngine; 
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using GooglePlayGames;

public class Game : MonoBehaviour
{	
	private const string PROJECT_NAME = "TRIPLE DOUBLE SLOTS";
	private const string PROJECT_ID = "tripledouble"; 
	/// <summary>
	/// Part of the pref keys "OpenCount" + version and "Banner" + version, so changing it restarts
	/// the launch count and the banner timestamp for players who update.
	/// </summary>
	private const string PROJECT_VERSION = "1.1.1";
	
	private const string COMMON_FONT = "Fonts/Rambla-Bold";
	private const string NUMBER_FONT = "Fonts/Digital-7MonoA";


	private const string APPLE_ID = "APPLE_APP_ID";
	private const string APP_ID = "com.fenvonix.tripledouble";
	/// <summary>
	/// Base query for the remote banner; wwwBannerInfo appends the platform and a language code
	/// from Language().
	/// </summary>
	private const string CROSS_URL = "https://cross.zensavik.com/cross/?title=" + PROJECT_ID;
	private const string REVIEW_URL_IOS = "http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id="+APPLE_ID+"&pageNumber=0&sortOrdering=2&type=Purple+Software&mt=8"; 
	private const string REVIEW_URL_ANDROID = "market://details?id="+APP_ID;
	private const string DEVELOPER_URL_IOS = "itms-apps://itunes.com/apps/fenvonix";
	private const string DEVELOPER_URL_ANDROID = "market://search?q=pub:FenvoNix";
	
	/// <summary>
	/// Screen size in pixels, read once in Awake; the W_ values below are the world units the whole
	/// UI is laid out in.
	/// </summary>
	private float S_WIDTH;
	private float S_HEIGHT;
	private float W_WIDTH;
	private float W_HEIGHT;
	/// <summary>
	/// Banner height converted from density-independent units to world units in Awake.
	/// </summary>
	private float BANNER_HEIGHT;
	
	/// <summary>
	/// Starting credit balance for a player with no saved "Credit" value.
	/// </summary>
	private const int CREDITS = 300;
	/// <summary>
	/// Besides the hourly reward amount, this value is the spin-count threshold in the review
	/// prompts and in the lucky-streak check, so changing it shifts those too.
	/// </summary>
	private const int HOURLY_REWARD = 50;
	private const int DAILY_REWARD = 250;
	/// <summary>
	/// Also the payout per bet unit for three 6s in both GetWin paths, so changing the ad reward
	/// changes that prize.
	/// </summary>
	private const int AD_REWARD = 20;
	private const int REEL_COUNT = 3;
	private const int PAYLINES = 1;
	/// <summary>
	/// Highest bet; onBetOne cycles 1..MAXBET and onMaxBet clamps to it.
	/// </summary>
	private const int MAXBET = 3;
	/// <summary>
	/// Wild multiplier: symbol 1 multiplies a payline by MULTIPLE (3) and symbol 2 by MULTIPLE - 1
	/// (2).
	/// </summary>
	private const int MULTIPLE = 3;
	
	private bool isTouch = false;
	private float touchPosX = 0, touchPosY = 0;
	private float touchPosX0 = 0, touchPosY0 = 0;
	private float touchWorldX0, touchWorldX;
	private bool isMovingX = false;
	
	public AudioClip buttonSound, stopSound, winSound, loseSound, adjustSound, creditSound;
	public AudioClip[] reelSound;
	
	AudioSource audioSource, reelSource;
	
	private GameObject gameView, freeView, bannerView, show;
	
	/// <summary>
	/// isSound is persisted as the string form of a bool and parsed back in Start; isReview, once
	/// true, suppresses every later review prompt.
	/// </summary>
	private bool isSound, isNoAD, isReview;
	/// <summary>
	/// isSpinning is the lock every spin and bet action checks; isFreeView stops StartSpin and
	/// onMaxBet from reopening the free-credit view while it is already up.
	/// </summary>
	private bool isSpinning, isFreeView, isInfoView;
	/// <summary>
	/// isRunLineEffect keeps RunLineEffect looping; isRunningEffect makes Update scale and later
	/// destroy the result banner held in show.
	/// </summary>
	private bool isRunLineEffect, isRunningEffect;
	
	/// <summary>
	/// Seconds elapsed since the current result banner appeared; Update destroys it once this
	/// passes 2.
	/// </summary>
	private float timerEffect = 0;	
	
	/// <summary>
	/// Mirrors the stored "SpinCount" at spin time; used by the lucky-streak rule and the review
	/// prompt threshold.
	/// </summary>
	private int spin_count = 0;
	/// <summary>
	/// Number of remaining spins with raised odds; StartSpin sets it to 7..11 and counts it down by
	/// one per spin.
	/// </summary>
	private int lucky_timer = 0;

	/////////////////////
	private Number creditNumber, creditNumber_free;
	private Text winNumber, betNumber;	
	private GameObject freeCredit;
	/// <summary>
	/// One image per payline, used by HighlightLine to brighten or dim lines.
	/// </summary>
	private List<Image> paylineImages;
	
	////////////////////////
	private Reel[] reels;
	/// <summary>
	/// The cover image over each reel, lit by StopSpin on big wins.
	/// </summary>
	private Effect[] reels_effect;
	
	//////////////////
	private System.DateTime hourly, daily, ad;
	/// <summary>
	/// UTC ticks of the last timer refresh; Update compares it in whole seconds to limit refreshes
	/// to once per second.
	/// </summary>
	private long ticks;
	private Text hourlyText, dailyText, adText, hourlyGetText, dailyGetText, adWatchText;
	private Button hourlyButton, dailyButton, rewardAdButton;
	/// <summary>
	/// Each flag is true while its reward can be claimed; Update keeps counting down only while at
	/// least one is false.
	/// </summary>
	bool isHourly, isDaily, isAdAvailable, isAdTimed;
	
	////////////   Main   /////////////////
	private int _credit, bet, win;
	
	/// <summary>
	/// reel holds one symbol strip per reel; paylines[k][r] is the visible row (0 top, 1 middle, 2
	/// bottom) that payline k reads on reel r.
	/// </summary>
	private int[][] reel, paylines;
	/// <summary>
	/// reel_index is the strip index shown in the middle row of each reel, reel_adjust the per-reel
	/// correction AdjustReel plays, and win_type the result category of each payline.
	/// </summary>
	private int[] reel_index, reel_adjust, win_type;
	/// <summary>
	/// reel_item[r][row] are the three symbols visible on reel r; payline_win[k][r] is 1 when reel
	/// r's cell counts toward the win on payline k.
	/// </summary>
	private int[][] reel_item, payline_win;
	/// <summary>
	/// 1 while a reel is spinning and 0 once it has stopped; onReelStopped waits for all zeros.
	/// </summary>
	private int[] reel_status;

	///////////////////

	private string bannerLink;
	/// <summary>
	/// True while a banner is on screen, so a second fetch finishing later does not stack another
	/// one.
	/// </summary>
	bool isBanner = false;

	[SerializeField]
	private string iosGameId;

	[SerializeField]
	private string androidGameId;

	[SerializeField]
	private bool enableTestMode;

	/// <summary>
	/// Indexed by win_type - 1 in UpdateResult, so only result types 1 through 8 map to an
	/// achievement.
	/// </summary>
	string[] achievementID = {"ACHIEVEMENT_ID_1","ACHIEVEMENT_ID_2","ACHIEVEMENT_ID_3","ACHIEVEMENT_ID_4","ACHIEVEMENT_ID_5","ACHIEVEMENT_ID_6","ACHIEVEMENT_ID_7","ACHIEVEMENT_ID_8"};



	/// <summary>
	/// Ad component on the same object; Awake initializes it and the close handlers ask it for
	/// interstitials.
	/// </summary>
	GoogleMobileAdsScript admob;

	void Awake(){
		// Zero gravity, so physics never moves the UI objects.
		Physics.gravity = new Vector3(0, 0, 0);
		
		S_WIDTH = Screen.width;
		S_HEIGHT = Screen.height;
		// Fits the 640 x 1136 design into the screen: a wider screen keeps 1136 world units of
		// height, a narrower one keeps 640 of width.
		if (S_WIDTH / S_HEIGHT > 640f/1136){
            // Example: a 1536 x 2048 screen has ratio 0.75 > 0.563, so the world becomes 852 x
            // 1136.
            W_WIDTH = 1136 * (S_WIDTH / S_HEIGHT);
            W_HEIGHT = 1136;
        }else{
            // Example: 1080 x 1920 has ratio 0.5625, just under 0.563, so the world becomes 640 x
            // about 1138.
            W_WIDTH = 640;
            W_HEIGHT = 640 * (S_HEIGHT / S_WIDTH);
        }
        // Half the world height as orthographic size makes one world unit span one design pixel
        // vertically.
        Camera.main.orthographicSize = W_HEIGHT/2;


        admob = GetComponent<GoogleMobileAdsScript>();
        
        // Screen height in density-independent units; dpi / 160 is the pixels per unit.
        float tmpLogicalHeight = Screen.height * 160 / Screen.dpi;
        
        if (tmpLogicalHeight > 720) {
            // Tall screens get a 90-unit banner, others 50; multiplying by dpi / 160 gives pixels
            // and by W_HEIGHT / Screen.height gives world units.
            BANNER_HEIGHT = 90 * Screen.dpi/160 * W_HEIGHT/Screen.height;
            
        }else{
            // Example: 1920 px at 480 dpi is 640 units tall, so 50 units become 150 px, about 89
            // world units.
            BANNER_HEIGHT = 50 * Screen.dpi/160 * W_HEIGHT/Screen.height;
        }
        
        // The banner must fit in the spare height above the 1136 design plus 140; if it doesn't,
        // height drops to 50 units and the ad component is initialized with false instead of true.
        if(BANNER_HEIGHT > (W_HEIGHT - 1136)/2 + 140){
            BANNER_HEIGHT = 50 * Screen.dpi/160 * W_HEIGHT/Screen.height;
            admob.InitAds(false);
        }else{
            admob.InitAds(true);
        }
        Debug.Log("BANNER_HEIGHT:" + BANNER_HEIGHT);

		
		Application.targetFrameRate = 60;
		
		// Both branches set the same physics step, so the screen height changes nothing here.
		if (S_HEIGHT > 1000)
			Time.fixedDeltaTime = 0.005f;
		else
			Time.fixedDeltaTime = 0.005f;

		// Two sources: audioSource plays one-shot effects and credit sounds, reelSource loops the
		// spin sound at half volume so it can be stopped when the reels settle.
		audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.playOnAwake = false;
		reelSource = gameObject.AddComponent<AudioSource>();
		reelSource.playOnAwake = false;
		reelSource.volume = 0.5f;
		reelSource.loop = true;
		reelSource.clip = reelSound[0];

        // Sign-in is started here but nothing waits for it; HandleAuthenticated only logs the
        // result.
        PlayGamesPlatform.Activate();
		Social.localUser.Authenticate(HandleAuthenticated);
	}

	void Start ()
	{
		// Settings and timers are stored as strings and parsed back, so a stored value that
		// doesn't parse throws here.
		isSound = bool.Parse(SecurityPlayerPrefs.GetString("isSound", true.ToString()));
		isReview  = bool.Parse(SecurityPlayerPrefs.GetString("isReview", false.ToString()));
		isNoAD = false;
		
		// On first run the hourly reward unlocks after 10 minutes, the daily after an hour, and
		// the video ad at once.
		hourly = DateTime.Parse(SecurityPlayerPrefs.GetString("hourly", DateTime.UtcNow.AddMinutes(10).ToString()));
		daily = DateTime.Parse(SecurityPlayerPrefs.GetString("daily", DateTime.UtcNow.AddHours(1).ToString()));
		ad = DateTime.Parse(SecurityPlayerPrefs.GetString("ad", DateTime.UtcNow.ToString()));
		// Writes the values back right away so the first-run defaults stay fixed across restarts
		// instead of moving forward on every launch.
		SecurityPlayerPrefs.SetString("hourly", hourly.ToString());
		SecurityPlayerPrefs.SetString("daily", daily.ToString());
		SecurityPlayerPrefs.SetString("ad", ad.ToString());
		
		spin_count = SecurityPlayerPrefs.GetInt("SpinCount", 0);
		
		// Restores credit and bet; a new player starts with CREDITS and the maximum bet.
		_credit = SecurityPlayerPrefs.GetInt("Credit", CREDITS);
		bet = SecurityPlayerPrefs.GetInt("Bet", MAXBET);
		win = 0;
		
		lucky_timer = 0;
		isSpinning = false;
		isRunningEffect = false;
		timerEffect = 0;

		win_type = new int[PAYLINES];
			
		reel = new int[REEL_COUNT][];
		// Each strip has 30 cells with a symbol at every even index and a blank 0 at every odd
		// one; symbol 1 sits only at index 0 on every strip.
		reel[0] = new int[]{1,0,6,0,7,0,5,0,2,0,7,0,3,0,8,0,6,0,7,0,5,0,4,0,6,0,8,0,4,0};
		reel[1] = new int[]{1,0,7,0,5,0,6,0,8,0,6,0,7,0,2,0,4,0,6,0,3,0,5,0,8,0,7,0,4,0};
		reel[2] = new int[]{1,0,6,0,5,0,7,0,8,0,5,0,6,0,4,0,7,0,8,0,5,0,7,0,6,0,4,0,3,0};			
		
		// The single payline reads row 1, the middle row, on all three reels.
		paylines = new int[][]{
            new int[] { 1, 1, 1 }
        };
		
		
		
		
		// Restores the last stop positions saved by UpdateResult; the string must hold three
		// '|'-separated integers.
		string[] p = SecurityPlayerPrefs.GetString("Reel", "0|0|0").Split('|');
		reel_index = new int[REEL_COUNT];
		reel_index[0] = int.Parse(p[0]);
		reel_index[1] = int.Parse(p[1]);
		reel_index[2] = int.Parse(p[2]);
		
		reel_status = new int[REEL_COUNT];
		reel_item = new int[REEL_COUNT][];
		payline_win = new int[PAYLINES][];		
		reel_adjust = new int[REEL_COUNT];

		// The three view roots are looked up by name and must exist in the scene before Start
		// runs.
		gameView =  GameObject.Find("GameView");
		freeView =  GameObject.Find("FreeView");
		bannerView = GameObject.Find("BannerView");

		// Builds both views after hourly, daily and ad are loaded, since initFreeView derives its
		// initial button states from them.
		initFreeView();
		initGameView();

		
		// The remote banner is requested only from the second launch of this version onward.
		int openCount = SecurityPlayerPrefs.GetInt("OpenCount" + PROJECT_VERSION, 0);
		if(openCount > 0){
			StartCoroutine(wwwBannerInfo());
		}
		SecurityPlayerPrefs.SetInt("OpenCount" + PROJECT_VERSION, openCount + 1);

		// Unity Ads is initialized with androidGameId on every platform; an empty id only logs an
		// error and leaves ads off.
		string gameId = androidGameId;

		if (string.IsNullOrEmpty (gameId)) {
			Debug.LogError ("Failed to initialize Unity Ads. Game ID is null or empty.");
	    } else if (!Advertisement.isSupported) {
			Debug.LogWarning("Unable to initialize Unity Ads. Platform not supported.");
		} else if (Advertisement.isInitialized) {
			Debug.Log ("Unity Ads is already initialized." + enableTestMode.ToString());
		} else {
			Debug.Log(string.Format("Initialize Unity Ads using Game ID {0} with Test Mode {1}.", gameId, enableTestMode? "enabled" : "disabled"));
			Advertisement.Initialize(gameId, enableTestMode);
		}
	}

    /// <summary>
    /// Sign-in callback; it only logs, so failed sign-in just leaves the leaderboard and
    /// achievement calls unauthenticated.
    /// </summary>
    void HandleAuthenticated(bool success) {
        Debug.Log("HandleAuthenticated: " + success);
    }

	void HandleAchievement(bool success) {
        Debug.Log("AchievementReport: " + (success?"Success":"Fail"));
	}
	
	/// <summary>
	/// Builds the free-credit overlay once and leaves it hidden; onFreeCredits shows it by
	/// activating freeView and refreshing the credit number.
	/// </summary>
	private void initFreeView(){
		GameObject obj;
		
		GameObject background = new GameObject();
		// Half-transparent black that covers the whole world and blocks taps on the game view
		// beneath.
		background.AddComponent<Image>().color = new Color(0, 0, 0, 0.5f);
		background.GetComponent<RectTransform>().sizeDelta = new Vector2(W_WIDTH, W_HEIGHT);
		background.transform.SetParent(freeView.transform, false);
		background.transform.localPosition = new Vector3(0, 0, 0f);
		
		// Sits behind the popup, so it shows only when the close handler moves the popup aside
		// while an ad plays.
		obj = CreateLabel(COMMON_FONT, "Loading...", 45, Color.white, new Vector2(400, 100));		
		obj.transform.SetParent(background.transform, false);
		obj.transform.localPosition = new Vector3(0, 5, 0);
		
		GameObject popup = new GameObject();
		popup.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/popup_freecredits");
		popup.GetComponent<Image>().SetNativeSize();
		popup.transform.SetParent(background.transform, false);
		popup.transform.localPosition = Vector3.zero;
		
		GameObject buttonClose = new GameObject();
		buttonClose.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/bt_close");
		buttonClose.GetComponent<Image>().SetNativeSize();
		buttonClose.AddComponent<Button>().image = buttonClose.GetComponent<Image>();
		// Closing tries an interstitial first, then a Unity Ads video, then closes immediately;
		// all three paths hide the view, restore the popup and clear isFreeView.
		buttonClose.GetComponent<Button>().onClick.AddListener(() => { 
			PlaySound(buttonSound);
			
			// Moves the popup one world width to the left so only the dim background and
			// "Loading..." stay visible until the ad finishes.
			popup.transform.localPosition = new Vector3(-W_WIDTH, 0, 0);

			if(admob.isActiveAndEnabled && admob.IsInterstitialReady){
				admob.ShowInterstitial(() => {
	
					freeView.SetActive(false);
					popup.transform.localPosition = new Vector3(0, 0, 0);	

					creditNumber_free.SetNumber(_credit);
					
					isRunningEffect = false;
					isFreeView = false;
					
					// Review prompt: 10% chance, only if the player has not reviewed and has more
					// than 50 spins.
					ShowReviewAlert((!isReview && UnityEngine.Random.Range(0, 100) < 10 && spin_count > HOURLY_REWARD * 1));
				});	
			}else if (Advertisement.IsReady("video")) {
				Debug.Log("Advertisement.IsReady");
				ShowOptions options = new ShowOptions {
					resultCallback = result => {
						
						freeView.SetActive(false);
						popup.transform.localPosition = new Vector3(0, 0, 0);
						
						creditNumber_free.SetNumber(_credit);
						
						isRunningEffect = false;
						isFreeView = false;

						ShowReviewAlert((!isReview && UnityEngine.Random.Range(0, 100) < 10 && spin_count > HOURLY_REWARD * 1));
					}
				};
				Advertisement.Show("video", options);
			}else{
				freeView.SetActive(false);
				popup.transform.localPosition = new Vector3(0, 0, 0);
				
				creditNumber_free.SetNumber(_credit);
				
				isRunningEffect = false;
				isFreeView = false;

				ShowReviewAlert((!isReview && UnityEngine.Random.Range(0, 100) < 10 && spin_count > HOURLY_REWARD * 1));
			}
		});
		buttonClose.transform.SetParent(popup.transform, false);
		// Places the close button on the popup's top-right corner, 60 units below the top edge;
		// the rect size is read after SetNativeSize has set it.
		buttonClose.transform.localPosition = new Vector3(popup.GetComponent<RectTransform>().rect.size.x / 2, popup.GetComponent<RectTransform>().rect.size.y / 2 - 60);
		
		
		GameObject creditBg = new GameObject();
		creditBg.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/number_bg_l");
		creditBg.GetComponent<Image>().SetNativeSize();
		creditBg.transform.SetParent(popup.transform, false);
		creditBg.transform.localPosition = new Vector3(0, 250, 0);
		
		obj = CreateLabel(NUMBER_FONT, string.Empty, 45, Color.red, new Vector2(210, 100));
		// A separate animated counter, so the popup shows the balance independently of the game
		// bar's creditNumber.
		obj.AddComponent<Number>().SetNumber(_credit);
		obj.GetComponent<Number>().SetAudio(audioSource, creditSound);
		obj.AddComponent<Outline>().effectColor = new Color(150.0f/255, 0, 0);
		obj.transform.SetParent(creditBg.transform, false);
		obj.transform.localPosition = new Vector3(0, 5, 0);
		creditNumber_free = obj.GetComponent<Number>();

		obj = CreateLabel(COMMON_FONT, "CURRENT CREDITS", 25, new Color(100.0f/255, 90.0f/255, 90.0f/255), new Vector2(200, 100));
		obj.transform.SetParent(creditBg.transform, false);
		obj.transform.localPosition = new Vector3(0, 42, 0);
		
		obj = CreateLabel(COMMON_FONT, "Collect free " + HOURLY_REWARD + " CREDITS every hour!", 30, new Color (100.0f/255, 90.0f/255, 90.0f/255), new Vector2(500f, 100f));
		obj.transform.SetParent(popup.transform, false);
		obj.transform.localPosition = new Vector3(0, 140, 0);
		
		GameObject hourlyObject = new GameObject("HourlyObject");
		hourlyObject.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/bt_blue");
		hourlyObject.GetComponent<Image>().SetNativeSize();
		hourlyObject.AddComponent<Button>().image = hourlyObject.GetComponent<Image>();
		hourlyObject.GetComponent<Button>().onClick.AddListener(GetHourly);
		hourlyObject.transform.localPosition = new Vector3(0, 60, 0);
		hourlyObject.transform.SetParent(popup.transform, false);
		hourlyButton = hourlyObject.GetComponent<Button>();
		// One timestamp shared by the three initial countdown labels and claim checks, so they
		// agree with each other.
		ticks = DateTime.UtcNow.Ticks;
		
		// TimeSpan prints "hh:mm:ss" plus any fraction; the first 8 characters keep just the
		// hours, minutes and seconds, e.g. "00:09:59.8765432" becomes "00:09:59".
		obj = CreateLabel(NUMBER_FONT, string.Format("{0}", new TimeSpan(hourly.Ticks - ticks)).Substring(0, 8), 40, new Color (100.0f/255, 90.0f/255, 90.0f/255), new Vector2(400f, 100f));
		obj.AddComponent<Outline>().effectColor = new Color (100.0f/255, 90.0f/255, 90.0f/255, 0.3f);
		obj.transform.SetParent(hourlyObject.transform, false);
		obj.transform.localPosition = new Vector3(0, 5, 0);
		hourlyText = obj.GetComponent<Text>();
						
		obj = CreateLabel(COMMON_FONT, "Get " + HOURLY_REWARD + " Credits", 35, Color.white, new Vector2(400f, 100f));
		obj.AddComponent<Outline>().effectColor = Color.black;
		obj.transform.SetParent(hourlyObject.transform, false);
		obj.transform.localPosition = new Vector3(0, 0, 0);
		hourlyGetText = obj.GetComponent<Text>();
		
		// Already past the unlock time: show "Get" text and keep the button active; otherwise show
		// the countdown and disable the button.
		if(hourly.Ticks < ticks){
			isHourly = true;
			hourlyText.enabled = false;
			hourlyGetText.enabled = true;
		}else{
			isHourly = false;
			hourlyText.enabled = true;
			hourlyGetText.enabled = false;
			hourlyObject.GetComponent<Button>().interactable = false;
		}
		
		obj = CreateLabel(COMMON_FONT, "Collect free " + DAILY_REWARD + " CREDITS every day!", 30, new Color (100.0f/255, 90.0f/255, 90.0f/255), new Vector2(500f, 100f));
		obj.transform.SetParent(popup.transform, false);
		obj.transform.localPosition = new Vector3(0, -40, 0);
		
		GameObject dailyObject = new GameObject("DailyObject");
		dailyObject.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/bt_blue");
		dailyObject.GetComponent<Image>().SetNativeSize();
		dailyObject.AddComponent<Button>().image = dailyObject.GetComponent<Image>();
		dailyObject.GetComponent<Button>().onClick.AddListener(GetDaily);
		dailyObject.transform.localPosition = new Vector3(0, -120, 0);
		dailyObject.transform.SetParent(popup.transform, false);
		dailyButton = dailyObject.GetComponent<Button>();
		
		obj = CreateLabel(NUMBER_FONT, string.Format("{0}", new TimeSpan(daily.Ticks - ticks)).Substring(0, 8), 40, new Color (100.0f/255, 90.0f/255, 90.0f/255), new Vector2(400f, 100f));
		obj.AddComponent<Outline>().effectColor = new Color (100.0f/255, 90.0f/255, 90.0f/255, 0.3f);
		obj.transform.SetParent(dailyObject.transform, false);
		obj.transform.localPosition = new Vector3(0, 5, 0);
		dailyText = obj.GetComponent<Text>();
		
		
		obj = CreateLabel(COMMON_FONT, "Get " + DAILY_REWARD + " Credits", 35, Color.white, new Vector2(400f, 100f));
		obj.AddComponent<Outline>().effectColor = Color.black;
		obj.transform.SetParent(dailyObject.transform, false);
		obj.transform.localPosition = new Vector3(0, 0, 0);
		dailyGetText = obj.GetComponent<Text>();
		
		if(daily.Ticks < ticks){
			isDaily = true;
			dailyText.enabled = false;
			dailyGetText.enabled = true;
		}else{
			isDaily = false;
			dailyText.enabled = true;
			dailyGetText.enabled = false;
			dailyObject.GetComponent<Button>().interactable = false;
		}
		
		obj = CreateLabel(COMMON_FONT, "Watch a Video ad\nand get free " + AD_REWARD + " CREDITS!", 30, new Color (100.0f/255, 90.0f/255, 90.0f/255), new Vector2(400f, 100f));
		obj.transform.SetParent(popup.transform, false);
		obj.transform.localPosition = new Vector3(0, -230, 0);
		
		GameObject rewardAdsObject = new GameObject("RewardAds");
		rewardAdsObject.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/bt_green");
		rewardAdsObject.GetComponent<Image>().SetNativeSize();
		rewardAdsObject.AddComponent<Button>().image = rewardAdsObject.GetComponent<Image>();
		rewardAdsObject.GetComponent<Button>().onClick.AddListener(onRewardAds);
		rewardAdsObject.transform.localPosition = new Vector3(0, -320, 0);
		rewardAdsObject.transform.SetParent(popup.transform, false);
		rewardAdButton = rewardAdsObject.GetComponent<Button>();
		
		// Characters 3 to 7 of "hh:mm:ss" are "mm:ss"; e.g. "00:04:37" shows "Next Ad in 04:37".
		obj = CreateLabel(COMMON_FONT, "Next Ad in " + string.Format("{0}", new TimeSpan(ad.Ticks - ticks)).Substring(3, 5), 35, new Color (100.0f/255, 90.0f/255, 90.0f/255), new Vector2(260, 100f), TextAnchor.MiddleLeft);
		obj.transform.SetParent(rewardAdsObject.transform, false);
		obj.transform.localPosition = new Vector3(0, 5, 0);
		adText = obj.GetComponent<Text>();
		Debug.Log ("ad: " + new TimeSpan(ad.Ticks - ticks).ToString());
		
		obj = CreateLabel(COMMON_FONT, "WATCH AD & GET " + AD_REWARD, 35, Color.white, new Vector2(400f, 100f));
		obj.AddComponent<Outline>().effectColor = Color.black;
		obj.transform.SetParent(rewardAdsObject.transform, false);
		obj.transform.localPosition = new Vector3(0, 0, 0);
		adWatchText = obj.GetComponent<Text>();
		
		// Same claim rule as the hourly and daily buttons, but the ad button is set interactable
		// explicitly in both branches.
		if(ad.Ticks < ticks){
			isAdTimed = true;
			adText.enabled = false;
			adWatchText.enabled = true;
			rewardAdsObject.GetComponent<Button>().interactable = true;
		}else{
			isAdTimed = false;
			adText.enabled = true;
			adWatchText.enabled = false;
			rewardAdsObject.GetComponent<Button>().interactable = false;
		}
		
		// Built active so layout and children are created, then hidden until onFreeCredits.
		isFreeView = false;
		freeView.SetActive(false);
		
	}
	
	/// <summary>
	/// Builds a fresh info popup each time it is opened; everything is parented under bg, so
	/// destroying bg removes the whole popup.
	/// </summary>
	private void ShowInfo(){
		GameObject bg = new GameObject();
		// Tints through the canvas renderer rather than Image.color, giving the same half-dark
		// overlay.
		bg.AddComponent<Image>().canvasRenderer.SetColor(new Color (0, 0, 0, 0.5f));
		bg.GetComponent<RectTransform>().sizeDelta = new Vector2(W_WIDTH, W_HEIGHT);
		bg.transform.SetParent(gameView.transform, false);
		bg.transform.localPosition = new Vector3(0, 0, 0);
		
		GameObject obj;

		obj = CreateLabel(COMMON_FONT, "Loading...", 45, Color.white, new Vector2(400, 100));		
		obj.transform.SetParent(bg.transform, false);
		obj.transform.localPosition = new Vector3(0, 5, 0);
		
		GameObject popup = new GameObject();
		popup.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/popup_empty");
		popup.GetComponent<Image>().type = Image.Type.Sliced;
		// A sliced sprite stretched to 540 x 700 around its centre.
		popup.GetComponent<RectTransform>().offsetMax = new Vector2(270, 350);
		popup.GetComponent<RectTransform>().offsetMin = new Vector2(-270, -350);
		popup.transform.SetParent(bg.transform, false);
		popup.transform.localPosition = Vector3.zero;
		

		GameObject close = new GameObject();
		close.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/bt_close");
		close.GetComponent<Image>().SetNativeSize();
		close.AddComponent<Button>().image = close.GetComponent<Image>();
		// The popup is destroyed at once so only the dark overlay and "Loading..." remain while an
		// ad plays; bg goes when the ad ends.
		close.GetComponent<Button>().onClick.AddListener(() => { 
			PlaySound(buttonSound);
			
			Destroy(popup);

			if(admob.isActiveAndEnabled && admob.IsInterstitialReady){
				admob.ShowInterstitial(() => {
					Destroy(bg);
				});	
			}else if (Advertisement.IsReady("video")) {
				Debug.Log("Advertisement.IsReady");
				ShowOptions options = new ShowOptions {
					resultCallback = result => {
						Destroy(bg);
					}
				};
				Advertisement.Show("video", options);
			}else{
				// Only the no-ad path can trigger the review prompt.
				Destroy(bg);
				ShowReviewAlert((!isReview && UnityEngine.Random.Range(0, 100) < 10 && spin_count > HOURLY_REWARD * 1));
			}
		});
		close.transform.SetParent(popup.transform, false);
		// Places the close button exactly on the popup's top-right corner.
		close.transform.localPosition = new Vector3(popup.GetComponent<RectTransform>().rect.size.x / 2, popup.GetComponent<RectTransform>().rect.size.y / 2);
		
		
		obj = CreateLabel(COMMON_FONT, "Check your Achievements!", 30, new Color (100.0f / 255, 90.0f / 255, 90.0f / 255), new Vector2(500f, 100f));
		obj.transform.SetParent(popup.transform, false);
		obj.transform.localPosition = new Vector3(0, 275, 0);
		
		GameObject achieveObject = new GameObject();
		achieveObject.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/bt_blue");
		achieveObject.GetComponent<Image>().SetNativeSize();
		achieveObject.AddComponent<Button>().image = achieveObject.GetComponent<Image>();
		achieveObject.GetComponent<Button>().onClick.AddListener(onAchievement);
		achieveObject.transform.localPosition = new Vector3(0, 210, 0);
		achieveObject.transform.SetParent(popup.transform, false);
		
		obj = CreateLabel(COMMON_FONT, "Achievements", 35, Color.white, new Vector2(400f, 100f));
		obj.AddComponent<Outline>().effectColor = Color.black;
		obj.transform.SetParent(achieveObject.transform, false);
		obj.transform.localPosition = new Vector3(0, 0, 0);

		obj = CreateLabel(COMMON_FONT, "Check your Total Wins and Rank!", 30, new Color (100.0f / 255, 90.0f / 255, 90.0f / 255), new Vector2(500f, 100f));
		obj.transform.SetParent(popup.transform, false);
		obj.transform.localPosition = new Vector3(0, 115, 0);
		
		GameObject scoreObject = new GameObject();
		scoreObject.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/bt_blue");
		scoreObject.GetComponent<Image>().SetNativeSize();
		scoreObject.AddComponent<Button>().image = scoreObject.GetComponent<Image>();
		scoreObject.GetComponent<Button>().onClick.AddListener(onLeaderBoard);
		scoreObject.transform.localPosition = new Vector3(0, 50, 0);
		scoreObject.transform.SetParent(popup.transform, false);
		
		obj = CreateLabel(COMMON_FONT, "Leaderboard", 35, Color.white, new Vector2(400f, 100f));
		obj.AddComponent<Outline>().effectColor = Color.black;
		obj.transform.SetParent(scoreObject.transform, false);
		obj.transform.localPosition = new Vector3(0, 0, 0);

		obj = CreateLabel(COMMON_FONT, "Are your enjoying 'TRIPLE DOUBLE SLOTS'? Please rate and review 'TRIPLE DOUBLE SLOTS'!", 30, new Color (100.0f / 255, 90.0f / 255, 90.0f / 255), new Vector2(500f, 100f));
		obj.transform.SetParent(popup.transform, false);
		obj.transform.localPosition = new Vector3(0, -80, 0);
		
		GameObject reviewObject = new GameObject();
		reviewObject.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/bt_green");
		reviewObject.GetComponent<Image>().SetNativeSize();
		reviewObject.AddComponent<Button>().image = reviewObject.GetComponent<Image>();
		reviewObject.GetComponent<Button>().onClick.AddListener(onReview);
		reviewObject.transform.localPosition = new Vector3(0, -230, 0);
		reviewObject.transform.SetParent(popup.transform, false);
        
        obj = CreateLabel(COMMON_FONT, "Write Review", 35, Color.white, new Vector2(400f, 100f));
		obj.AddComponent<Outline>().effectColor = Color.black;
		obj.transform.SetParent(reviewObject.transform, false);
		obj.transform.localPosition = new Vector3(0, 0, 0);
	}
	
	/// <summary>
	/// Builds the main screen once: background, settings button, masked reels, covers, payline
	/// images, the bet / winnings / credit readouts and the five action buttons.
	/// </summary>
	private void initGameView(){
		
		GameObject background = new GameObject();
		// A fully transparent full-screen image that acts only as the layout root.
		background.AddComponent<Image>().canvasRenderer.SetColor(new Color (0, 0, 0, 0.0f));
		background.GetComponent<RectTransform>().sizeDelta = new Vector2(W_WIDTH, W_HEIGHT);		
		background.transform.SetParent(gameView.transform, false);
		background.transform.localPosition = new Vector3(0, 0, 0);
		
		GameObject objBg = new GameObject();
		objBg.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/bg");
		objBg.GetComponent<Image>().SetNativeSize();
		objBg.transform.SetParent(background.transform, false);
		objBg.transform.localPosition = new Vector3(0, 0, 0);
		
		GameObject objInfo = new GameObject();
		Button buttonInfo = objInfo.AddComponent<Button>();
		Image imageInfo = objInfo.AddComponent<Image>();
		imageInfo.sprite = Resources.Load <Sprite> ("Images/bt_setting");
		imageInfo.SetNativeSize();
		buttonInfo.image = imageInfo;
		// Top-right corner inset by 35 units; e.g. on an 852-wide world x is 391.
		objInfo.transform.localPosition = new Vector3(W_WIDTH / 2 - 35, W_HEIGHT / 2 - 35);
		objInfo.transform.SetParent(objBg.transform, false);
		
		buttonInfo.onClick.AddListener(() => {ShowInfo();});
		
		
		
		reels = new Reel[REEL_COUNT];
		for(int cols = 0; cols < REEL_COUNT; cols ++){
			
			GameObject reelPanel = new GameObject("Panel");
			// The mask clips the reel strip to the panel image so only the three visible rows
			// show.
			reelPanel.AddComponent<Mask>().showMaskGraphic = true;
			reelPanel.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/reel");
			reelPanel.GetComponent<Image>().SetNativeSize();
			reelPanel.transform.SetParent(objBg.transform, false);
			// Reels sit at x = -200, 0 and 200, all 90 units below centre.
			reelPanel.transform.localPosition = new Vector3((cols - 1) * 200, -90, 0);

			GameObject reelObject = new GameObject("Reel_" + cols);
			// The reel gets its column tag, its strip and the saved index, so it starts where the
			// last session stopped.
			reelObject.AddComponent<Reel>().initReel(cols, reel[cols], reel_index[cols]);			
			reelObject.AddComponent<RectTransform>().offsetMax = new Vector2(100, 100);
			reelObject.GetComponent<RectTransform>().offsetMin = new Vector2(-100, -100);
			reelObject.transform.SetParent(reelPanel.transform, false);
			reelObject.transform.localPosition = new Vector3(0, 0, 0);
			
			reels[cols] = reelObject.GetComponent<Reel>();
		}
		
		
		// Created after the reels, so as later siblings the covers draw on top of them.
		reels_effect = new Effect[REEL_COUNT];
		for(int cols = 0; cols < REEL_COUNT; cols ++){
			
			GameObject reelCover = new GameObject("ReelCover_" + cols);
			reelCover.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/reel_cover");
			reelCover.GetComponent<Image>().SetNativeSize();
			reelCover.AddComponent<Effect>();
			reelCover.transform.SetParent(objBg.transform, false);
			reelCover.transform.localPosition = new Vector3((cols - 1) * 200, -90, 0);
			
			reels_effect[cols] = reelCover.GetComponent<Effect>();
		}
		
		paylineImages = new List<Image>();
		for(int i = 0; i < PAYLINES; i ++){
			GameObject payline = new GameObject();
			// Sprites are loaded by payline number, so a line_k image must exist for each payline.
			payline.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/line_" + i);
			payline.GetComponent<Image>().SetNativeSize();
			payline.transform.SetParent(objBg.transform, false);
			payline.transform.localPosition = new Vector3(0, -90, 0);
			
			paylineImages.Add(payline.GetComponent<Image>());
		}
		
		GameObject gamebarBg;
		GameObject obj;
		
		gamebarBg = new GameObject();
		gamebarBg.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/number_bg_s");
		gamebarBg.GetComponent<Image>().SetNativeSize();
		gamebarBg.transform.SetParent(objBg.transform, false);
		gamebarBg.transform.localPosition = new Vector3(240, -295, 0);

		// Dim digits drawn first, so the live value of the same size overlays them.
		obj = CreateLabel(NUMBER_FONT, "8", 45, new Color(100.0f/255, 90.0f/255, 90.0f/255, 0.5f), new Vector2(40, 100));
		obj.transform.SetParent(gamebarBg.transform, false);
		obj.transform.localPosition = new Vector3(0, 5, 0);

		obj = CreateLabel(NUMBER_FONT, bet.ToString(), 45, Color.red, new Vector2(40, 100));
		obj.AddComponent<Outline>().effectColor = new Color(150.0f/255, 0, 0);
		obj.transform.SetParent(gamebarBg.transform, false);
		obj.transform.localPosition = new Vector3(0, 5, 0);
		betNumber = obj.GetComponent<Text>();
		
		obj = CreateLabel(COMMON_FONT, "BET", 25, new Color(1, 1, 1), new Vector2(200, 100));
		obj.transform.SetParent(gamebarBg.transform, false);
		obj.transform.localPosition = new Vector3(0, 40, 0);

		gamebarBg = new GameObject();
		gamebarBg.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/number_bg_m");
		gamebarBg.GetComponent<Image>().SetNativeSize();
		gamebarBg.transform.SetParent(objBg.transform, false);
		gamebarBg.transform.localPosition = new Vector3(90, -295, 0);


		Debug.Log ("Win: " + win);
		obj = CreateLabel(NUMBER_FONT, "8,888", 45, new Color(100.0f/255, 90.0f/255, 90.0f/255, 0.5f), new Vector2(100, 100));
		obj.transform.SetParent(gamebarBg.transform, false);
		obj.transform.localPosition = new Vector3(0, 5, 0);

		// Right-aligned so the win grows leftward over its dim backdrop.
		obj = CreateLabel(NUMBER_FONT, win.ToString("N0"), 45, Color.red, new Vector2(100, 100), TextAnchor.MiddleRight);
		obj.AddComponent<Outline>().effectColor = new Color(150.0f/255, 0, 0);
		obj.transform.SetParent(gamebarBg.transform, false);
		obj.transform.localPosition = new Vector3(0, 5, 0);
		winNumber = obj.GetComponent<Text>();
		
		obj = CreateLabel(COMMON_FONT, "WINNINGS", 25, new Color(1, 1, 1), new Vector2(200, 100));
		obj.transform.SetParent(gamebarBg.transform, false);
		obj.transform.localPosition = new Vector3(0, 40, 0);		
		
		
		gamebarBg = new GameObject();
		gamebarBg.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/number_bg_l");
		gamebarBg.GetComponent<Image>().SetNativeSize();
		gamebarBg.transform.SetParent(objBg.transform, false);
		gamebarBg.transform.localPosition = new Vector3(-150, -295, 0);

		Debug.Log ("Credit: " + _credit);
		obj = CreateLabel(NUMBER_FONT, "888,888,888", 45, new Color( 100.0f/255, 90.0f/255, 90.0f/255, 0.5f), new Vector2(210, 100));
		obj.transform.SetParent(gamebarBg.transform, false);
		obj.transform.localPosition = new Vector3(0, 5, 0);
		
		obj = CreateLabel(NUMBER_FONT, string.Empty, 45, Color.red, new Vector2(210, 100), TextAnchor.MiddleRight);
		// Number owns the credit text and can animate changes; StopSpin's flow relies on its
		// end-of-animation callback to unlock spinning.
		obj.AddComponent<Number>().SetNumber(_credit);
		obj.GetComponent<Number>().SetAudio(audioSource, creditSound);			
		obj.AddComponent<Outline>().effectColor = new Color(150.0f/255, 0, 0);
		obj.transform.SetParent(gamebarBg.transform, false);
		obj.transform.localPosition = new Vector3(0, 5, 0);
		creditNumber = obj.GetComponent<Number>();
		
		obj = CreateLabel(COMMON_FONT, "CREDITS", 25, new Color(1, 1, 1), new Vector2(200, 100));
		obj.transform.SetParent(gamebarBg.transform, false);
		obj.transform.localPosition = new Vector3(0, 40, 0);		


		GameObject objSpin = new GameObject();
		Button buttonSpin = objSpin.AddComponent<Button>();
		Image imageSpin = objSpin.AddComponent<Image>();
		imageSpin.sprite = Resources.Load <Sprite> ("Images/bt_spin");
		imageSpin.SetNativeSize();
		buttonSpin.image = imageSpin;
		buttonSpin.transition = Selectable.Transition.SpriteSwap;
		SpriteState spriteStateSpin = new SpriteState();
		spriteStateSpin.pressedSprite = Resources.Load <Sprite> ("Images/bt_spin_on");
		buttonSpin.spriteState = spriteStateSpin;
		objSpin.transform.localPosition = new Vector3(220, -400, 0);
		objSpin.transform.SetParent(objBg.transform, false);
		
		// Every spin-related button funnels through StartSpin, onMaxBet or onBetOne, which all
		// check isSpinning first.
		buttonSpin.onClick.AddListener(() => {
			StartSpin();
		});
		
		
		GameObject objMaxbet = new GameObject();
		Button buttonMaxbet = objMaxbet.AddComponent<Button>();
		Image imageMaxbet = objMaxbet.AddComponent<Image>();
		imageMaxbet.sprite = Resources.Load <Sprite> ("Images/bt_betmax");
		imageMaxbet.SetNativeSize();
		buttonMaxbet.image = imageMaxbet;
		buttonMaxbet.transition = Selectable.Transition.SpriteSwap;
		SpriteState spriteStateMaxbet = new SpriteState();
		spriteStateMaxbet.pressedSprite = Resources.Load <Sprite> ("Images/bt_betmax_on");
		buttonMaxbet.spriteState = spriteStateMaxbet;
		objMaxbet.transform.localPosition = new Vector3(100, -400, 0);
		objMaxbet.transform.SetParent(objBg.transform, false);
		
		buttonMaxbet.onClick.AddListener(() => {
			onMaxBet();
		});



		GameObject objBetone = new GameObject();
		Button buttonBetone = objBetone.AddComponent<Button>();
		Image imageBetone = objBetone.AddComponent<Image>();
		imageBetone.sprite = Resources.Load <Sprite> ("Images/bt_betone");
		imageBetone.SetNativeSize();
		buttonBetone.image = imageBetone;
		buttonBetone.transition = Selectable.Transition.SpriteSwap;
		SpriteState spriteStateBetone = new SpriteState();
		spriteStateBetone.pressedSprite = Resources.Load <Sprite> ("Images/bt_betone_on");
		buttonBetone.spriteState = spriteStateBetone;
		objBetone.transform.localPosition = new Vector3(-10, -400, 0);
		objBetone.transform.SetParent(objBg.transform, false);
		
		buttonBetone.onClick.AddListener(() => {
			onBetOne();
		});


		GameObject objLeader = new GameObject();
		Button buttonLeader = objLeader.AddComponent<Button>();
		Image imageLeader = objLeader.AddComponent<Image>();
		imageLeader.sprite = Resources.Load <Sprite> ("Images/bt_leader");
		imageLeader.SetNativeSize();
		buttonLeader.image = imageLeader;
		buttonLeader.transition = Selectable.Transition.SpriteSwap;
		SpriteState spriteStateLeader = new SpriteState();
		spriteStateLeader.pressedSprite = Resources.Load <Sprite> ("Images/bt_leader_on");
		buttonLeader.spriteState = spriteStateLeader;
		objLeader.transform.localPosition = new Vector3(-120, -400, 0);
		objLeader.transform.SetParent(objBg.transform, false);
		
		buttonLeader.onClick.AddListener(() => {
			onLeaderBoard();
		});
		
				
		freeCredit = new GameObject();
		Button buttonFreeCredit = freeCredit.AddComponent<Button>();
		Image imageFreeCredit = freeCredit.AddComponent<Image>();
		imageFreeCredit.sprite = Resources.Load <Sprite> ("Images/bt_free");
		imageFreeCredit.SetNativeSize();
		buttonFreeCredit.image = imageFreeCredit;
		buttonFreeCredit.transition = Selectable.Transition.SpriteSwap;
		SpriteState spriteStateFreeCredit = new SpriteState();
		spriteStateFreeCredit.pressedSprite = Resources.Load <Sprite> ("Images/bt_free_on");
		buttonFreeCredit.spriteState = spriteStateFreeCredit;
		freeCredit.transform.localPosition = new Vector3(-230, -400, 0);
		freeCredit.transform.SetParent(objBg.transform, false);
		// The free-credit button blinks while a reward is claimable; Update pauses it when none
		// is.
		freeCredit.AddComponent<Blink>();
		freeCredit.GetComponent<Blink>().startBlink("Images/bt_free_fire");
		
		buttonFreeCredit.onClick.AddListener(() => {
			onFreeCredits();
		});
    }
	
	/// <summary>
	/// Charges the bet, decides the outcome and reel stops before any animation, then starts the
	/// reels; the result is only shown once the reel callbacks reach StopSpin.
	/// </summary>
	private void StartSpin(){
		if(isSpinning)
			return;
		
		PlaySound(buttonSound);
		
		// Not enough credit for the current bet (e.g. 2 credits with bet 3) opens the free-credit
		// view instead of spinning.
		if(_credit < bet || _credit <= 0){
			if(!isFreeView)
				onFreeCredits();
			
			return;
		}

		isSpinning = true;
		// The bet is deducted in memory only; the balance is saved later in UpdateResult together
		// with the win.
		_credit -= bet;
		// Re-read so spin_count follows the stored count that UpdateResult increments.
		spin_count = SecurityPlayerPrefs.GetInt("SpinCount", 0);
		win = 0;
		creditNumber.SetNumber(_credit);
		winNumber.text = string.Format("{0:#,###0}", win);

		if(lucky_timer <= 0){            
			// A lucky streak starts on the very first spin, when credit is below ten bets (e.g. 25
			// < 30 at bet 3), or by small chances that shrink as the balance grows.
			if(spin_count == 0 || _credit < bet * 10 || (_credit < 1000 && spin_count < HOURLY_REWARD && UnityEngine.Random.Range(0, 100) < 10) || (_credit < 1000 && UnityEngine.Random.Range(0, 1000) < 5) || (_credit >= 1000 && _credit < 5000 && UnityEngine.Random.Range(0, 1000) < 4) || (_credit >= 5000 && UnityEngine.Random.Range(0, 1000) < 3)){
				lucky_timer = UnityEngine.Random.Range(7, 12);
			}
		}
		
		// Per-reel chance out of 100 of drawing from the full strip: 35 normally, 65 during a
		// streak.
		int lucky = 35;
		if(lucky_timer > 0){
			lucky += 30;
			lucky_timer --;
		}
		
		Debug.Log("Lucky: " + lucky);

		reel_index[0] = UnityEngine.Random.Range(0, reel[0].Length);
		reel_index[1] = UnityEngine.Random.Range(0, reel[1].Length);
		reel_index[2] = UnityEngine.Random.Range(0, reel[2].Length);
		

		if(UnityEngine.Random.Range(0, 100) < lucky){
			reel_index[0] = UnityEngine.Random.Range(0, reel[0].Length);
			// One time in four the index is rounded down to even, so the middle row shows a symbol
			// rather than a blank; e.g. 17 becomes 16.
			if(UnityEngine.Random.Range(0, 100) < 25)
				reel_index[0] = reel_index[0] / 2 * 2;
		}
		else{			
			// Indices 2 to 28 only: 0 would put symbol 1 in the middle row, 1 or 29 would put it
			// above or below, so symbol 1 never shows on this path.
			reel_index[0] = UnityEngine.Random.Range(2, reel[0].Length - 1);
		}
		
		if(UnityEngine.Random.Range(0, 100) < lucky){
			reel_index[1] = UnityEngine.Random.Range(0, reel[1].Length);
			if(UnityEngine.Random.Range(0, 100) < 25)
				reel_index[1] = reel_index[1] / 2 * 2;
		}
		else{			
			reel_index[1] = UnityEngine.Random.Range(2, reel[1].Length - 1);
		}
		
		if(UnityEngine.Random.Range(0, 100) < lucky){
			reel_index[2] = UnityEngine.Random.Range(0, reel[2].Length);
			if(UnityEngine.Random.Range(0, 100) < 25)
				reel_index[2] = reel_index[2] / 2 * 2;
		}
		else{			
			reel_index[2] = UnityEngine.Random.Range(2, reel[2].Length - 1);
		}
		/////////////////////////////////////////


		for (int i = 0; i < REEL_COUNT; i ++){
			// Neighbours wrap around the strip; e.g. index 0 on a 30-cell strip shows cells 29, 0
			// and 1.
			int index0 = (reel_index[i] - 1 + reel[i].Length) % reel[i].Length;
			int index2 = (reel_index[i] + 1) % reel[i].Length;
			int index1 = reel_index[i];
						
			reel_item[i] = new int[3];
			reel_item[i][0] = reel[i][index0];				
			reel_item[i][1] = reel[i][index1];				
			reel_item[i][2] = reel[i][index2];
		}
		
		// Cleared before scoring because GetWin and its helpers fill only the rows of each
		// payline.
		payline_win = new int[PAYLINES][];
		// Scoring runs before the animation, so reel_index and the win are fixed before the reels
		// stop.
		GetWin(reel_item, PAYLINES, bet);
		SpinReels();
	}
	
	
	
	/// <summary>
	/// Scores each payline into the field win and fills win_type and payline_win; the first
	/// matching rule wins, from three 1s down through wild combinations to plain symbol combos and
	/// loose 8s.
	/// </summary>
	private void GetWin(int[][] reel_item, int payline_count, int bet){
		
		// A new array per spin; a type left at 0 means no rule set it.
		win_type = new int[payline_count];
		
		for(int k = 0; k < payline_count; k ++)
		{
			payline_win[k] = new int[3];					
			
			int win = 0;
			// Takes the symbol at the payline's row on each reel.
			int[] item = {reel_item[0][paylines[k][0]], reel_item[1][paylines[k][1]], reel_item[2][paylines[k][2]]};
			

			// Three 1s pay a fixed jackpot by bet: 1000, 2500 or 4000.
			if(item[0] == 1 && item[1] == 1 && item[2] == 1)
			{
				if(bet == 3)
					win = 4000;
				else if(bet == 2)
					win = 2500;
				else
					win = 1000;
				
				win_type[k] = 1;
				payline_win[k][0] = 1;
				payline_win[k][1] = 1;
				payline_win[k][2] = 1;
			}

			else if((item[0] == 1 || item[0] == 2) && (item[1] == 1 || item[1] == 2) && (item[2] == 1 || item[2] == 2))
			{
				if(bet == 3)
					win = 2500;
				else
					win = 800 * bet;
				
				win_type[k] = 2;
				payline_win[k][0] = 1;
				payline_win[k][1] = 1;
				payline_win[k][2] = 1;
			}
			else if((item[0] == 1 || item[0] == 2) && (item[1] == 1 || item[1] == 2))
			{
				// Two wilds plus one symbol: the symbol's base pay times the bet, multiplied per
				// wild; e.g. (1, 2, 3) at bet 2 pays 80 × 2 × 3 × 2 = 960.
				win = GetWin(item[2], 2, k, bet) * ((item[0] == 1)?(MULTIPLE):(MULTIPLE-1)) * ((item[1] == 1)?(MULTIPLE):(MULTIPLE-1));
			}
			else if((item[1] == 1 || item[1] == 2) && (item[2] == 1 || item[2] == 2))
			{
				win = GetWin(item[0], 0, k, bet) * ((item[1] == 1)?(MULTIPLE):(MULTIPLE-1)) * ((item[2] == 1)?(MULTIPLE):(MULTIPLE-1));
			}
			else if((item[2] == 1 || item[2] == 2) && (item[0] == 1 || item[0] == 2))
			{
				win = GetWin(item[1], 1, k, bet) * ((item[2] == 1)?(MULTIPLE):(MULTIPLE-1)) * ((item[0] == 1)?(MULTIPLE):(MULTIPLE-1));
			}
			else if(item[0] == 1 || item[0] == 2)
			{
				// One wild: the other two cells are scored as a pair and multiplied; e.g. (2, 5,
				// 6) at bet 3 is a mixed pair paying 5 × 3, doubled to 30.
				win = GetWin(item[1], item[2], new int[]{1,2}, k, bet) * ((item[0] == 1)?(MULTIPLE):(MULTIPLE-1));
			}
			else if(item[1] == 1 || item[1] == 2)
			{
				win = GetWin(item[2], item[0], new int[]{2,0}, k, bet) * ((item[1] == 1)?(MULTIPLE):(MULTIPLE-1));
			}
			else if(item[2] == 1 || item[2] == 2)
			{
				win = GetWin(item[0], item[1], new int[]{0,1}, k, bet) * ((item[2] == 1)?(MULTIPLE):(MULTIPLE-1));
			}
			
			
			else if(item[0] == 3 && item[1] == 3 && item[2] == 3)
			{
				win = 80 * bet;
				win_type[k] = 3;
				payline_win[k][0] = 1;
				payline_win[k][1] = 1;
				payline_win[k][2] = 1;
			}
			else if(item[0] == 4 && item[1] == 4 && item[2] == 4)
			{
				win = 60 * bet;
				win_type[k] = 4;
				payline_win[k][0] = 1;
				payline_win[k][1] = 1;
				payline_win[k][2] = 1;
			}
			else if((item[0] == 4 || item[0] == 3) && (item[1] == 4 || item[1] == 3) && (item[2] == 4 || item[2] == 3))
			{
				win = 40 * bet;
				win_type[k] = 5;
				payline_win[k][0] = 1;
				payline_win[k][1] = 1;
				payline_win[k][2] = 1;
			}
			else if(item[0] == 5 && item[1] == 5 && item[2] == 5)
			{
				win = 30 * bet;
				win_type[k] = 6;
				payline_win[k][0] = 1;
				payline_win[k][1] = 1;
				payline_win[k][2] = 1;
			}
			else if(item[0] == 6 && item[1] == 6 && item[2] == 6)
			{
				win = AD_REWARD * bet;
				win_type[k] = 7;
				payline_win[k][0] = 1;
				payline_win[k][1] = 1;
				payline_win[k][2] = 1;
			}
			else if(item[0] == 7 && item[1] == 7 && item[2] == 7)
			{
				win = 10 * bet;
				win_type[k] = 8;
				payline_win[k][0] = 1;
				payline_win[k][1] = 1;
				payline_win[k][2] = 1;
			}
			else if(item[0] == 8 && item[1] == 8 && item[2] == 8)
			{
				win = 10 * bet;
				win_type[k] = 9;
				payline_win[k][0] = 1;
				payline_win[k][1] = 1;
				payline_win[k][2] = 1;
			}
			else if((item[0] == 5 || item[0] == 6 || item[0] == 7) && (item[1] == 5 || item[1] == 6 || item[1] == 7) && (item[2] == 5 || item[2] == 6 || item[2] == 7))
			{
				win = 5 * bet;
				win_type[k] = 10;
				payline_win[k][0] = 1;
				payline_win[k][1] = 1;
				payline_win[k][2] = 1;
			}
			else if(item[0] == 8 || item[1] == 8 || item[2] == 8)
			{
				// Marks only the reels showing an 8, so just those cells are highlighted.
				payline_win[k][0] = item[0] == 8 ? 1 : 0;
				payline_win[k][1] = item[1] == 8 ? 1 : 0;
				payline_win[k][2] = item[2] == 8 ? 1 : 0;
				
				// Two 8s pay 5 per bet unit (type 11), a single 8 pays 2 (type 12); three 8s were
				// caught above.
				win = ((payline_win[k][0] + payline_win[k][1] + payline_win[k][2]) == 2 ? 5 : 2) * bet;
				win_type[k] = (payline_win[k][0] + payline_win[k][1] + payline_win[k][2]) == 2 ? 11 : 12;
			}
			else
			{
				// 100 marks a losing line; it ranks last for Mathf.Min in StopSpin and is beyond
				// achievementID's range, so it is never reported.
				win_type[k] = 100;
			}
			
			
			// The local win shadows the field, so the field is addressed through this to sum
			// across paylines.
			this.win += win;
			Debug.Log("Result: (" + item[0] + "," + item[1] + "," + item[2] + ") (" + payline_win[k][0] + "," + payline_win[k][1] + "," + payline_win[k][2] + ")  Win: " + this.win);
		}
	}
	
	/// <summary>
	/// Pays a single symbol beside two wilds, at the same base values as a plain triple, times bet;
	/// a blank returns 0 and leaves the line's flags and type unset.
	/// </summary>
	private int GetWin(int value, int index, int payline, int bet){
		int win = 0;
		if(value == 3){
			win = 80;
			win_type[payline] = 3;
		}
		else if(value == 4){
			win = 60;
			win_type[payline] = 4;
		}
		else if(value == 5){
			win = 30;
			win_type[payline] = 6;
		}
		else if(value == 6){
			win = AD_REWARD;
			win_type[payline] = 7;
		}
		else if(value == 7){
			win = 10;
			win_type[payline] = 8;
		}
		else if(value == 8){
			win = 10;
			win_type[payline] = 9;
		}
		
		// Highlights the whole line only when the symbol paid.
		if(win > 0){
			payline_win[payline][0] = 1;
			payline_win[payline][1] = 1;
			payline_win[payline][2] = 1;
		}
		
		return win * bet;
	}
	
	/// <summary>
	/// Pays a pair beside one wild; index holds the payline positions of value and value1, used to
	/// highlight only the 8s when a single 8 pays.
	/// </summary>
	private int GetWin(int value, int value1, int[] index, int payline, int bet){
		int win = 0;
		
		// Preset to all 1 so the wild and a paying pair are highlighted together; the last branch
		// clears them on no match.
		payline_win[payline][0] = 1;
		payline_win[payline][1] = 1;
		payline_win[payline][2] = 1;
		
		if(value == 3 && value1 == 3){
			win = 80;
			win_type[payline] = 3;
		}
		else if(value == 4 && value1 == 4){
			win = 60;
			win_type[payline] = 4;
		}
		else if((value == 3 || value == 4) && (value1 == 3 || value1 == 4)){
			win = 40;
			win_type[payline] = 5;
		}
		else if(value == 5 && value1 == 5){
			win = 30;
			win_type[payline] = 6;
		}
		else if(value == 6 && value1 == 6){
			win = AD_REWARD;
			win_type[payline] = 7;
		}
		else if(value == 7 && value1 == 7){
			win = 10;
			win_type[payline] = 8;
		}
		else if((value == 5 || value == 6 || value == 7) && (value1 == 5 || value1 == 6 || value1 == 7)){
			win = 5;
			win_type[payline] = 10;
		}
		else if(value == 8 && value1 == 8){
			win = 10;
			win_type[payline] = 9;
		}
		else if(value == 8 || value1 == 8){
			// Example: (1, 8, 0) gives flags [1, 1, 0] and 5 per bet unit; at bet 2 that is 10,
			// tripled by the wild to 30.
			win = 5;
			win_type[payline] = 11;
			payline_win[payline][index[0]] = value == 8 ? 1 : 0;
			payline_win[payline][index[1]] = value1 == 8 ? 1 : 0;
		}
		
		else{
			payline_win[payline][0] = 0;
			payline_win[payline][1] = 0;
			payline_win[payline][2] = 0;
		}
		
		return win * bet;
	}
	
	
	
	/// <summary>
	/// Starts the sound and all reels but schedules only the first stop; each later stop is chained
	/// from onReelBroke.
	/// </summary>
	private void SpinReels(){

		if(isSound){
			// Picks one of four looping clips, so reelSound needs at least four entries.
			reelSource.clip = reelSound[UnityEngine.Random.Range(0, 4)];
			reelSource.Play();
		}
		
		for(int i = 0; i < REEL_COUNT; i ++){		
			// Start times are staggered by 0.2 s: 0, 0.2 and 0.4 s.
			reels[i].spinReel(0.2f * i);		
			reel_status[i] = 1;
		}
		
		// Reel 0 stops after 20..29 × 0.03 s, between 0.6 and 0.87 s, at the index StartSpin
		// already chose.
		reels[0].stopReel(UnityEngine.Random.Range(20, 30) * 0.03f, reel_index[0]);
	}
	
	/// <summary>
	/// The value packs two numbers: tens give a delay offset and units give the reel that broke.
	/// For example 31 means reel 1 with offset 3, which stops reel 2 after (rate + 3) × 0.03 s,
	/// between 0.24 and 0.30 s. Only reels 0 and 1 chain to a next reel, so the reels stop strictly
	/// left to right. When the first two reels show symbol 1 on the payline, one time in three reel 2
	/// waits 0.6 to 0.87 s more.
	/// </summary>
	private void onReelBroke(int value){
		int offset = value/10;
		int reel_tag = value % 10;
		
		if(reel_tag < 2){
			int rate = UnityEngine.Random.Range(5, 8);
			if(reel_tag == 1 && rate == 5 && reel_item[0][paylines[0][0]] == 1 && reel_item[1][paylines[0][1]] == 1){
				rate += UnityEngine.Random.Range(20, 30);
			}
			
			reels[reel_tag + 1].stopReel((rate + offset) * 0.03f, reel_index[reel_tag + 1]);
		}
	}
	
	/// <summary>
	/// Marks one reel as stopped and, when none is still running, stops the loop sound and starts
	/// the correction pass at reel 0.
	/// </summary>
	private void onReelStopped(int tag){
		PlaySound(stopSound);
		
		reel_status[tag] = 0;
		int isRunning = 0;
		
		for(int i = 0; i < REEL_COUNT; i ++){
			if(reel_status[i] == 1)
				isRunning = 1;
		}
		
		if(isRunning == 0){
			if(isSound){
				reelSource.Stop();
			}
			StartCoroutine(AdjustReel(0));		
		}
	}
	
	/// <summary>
	/// Walks the reels in order; a non-zero correction starts that reel's animation and ends this
	/// coroutine until onReelAdjusted resumes with the next reel. A zero correction waits 0.1 s and
	/// moves on, so with none the pass takes about 0.3 s before StopSpin.
	/// </summary>
	private IEnumerator AdjustReel(int tag){
		
		if(tag < REEL_COUNT){
			if(reel_adjust[tag] < 0){
				
				PlaySound(adjustSound);
				reels[tag].startAdjust(reel_adjust[tag]);
			}
			else if(reel_adjust[tag] > 0){
				
				PlaySound(adjustSound);				
				reels[tag].startAdjust(reel_adjust[tag]);
			}
			else {
				
				yield return new WaitForSeconds(0.1f);
				StartCoroutine(AdjustReel(tag+1));
			}
		}
		else {
			StopSpin();
		}
	}
	
	/// <summary>
	/// Continues the correction pass with the next reel, keeping the reels settling strictly in
	/// order.
	/// </summary>
	private void onReelAdjusted(int tag){
		StartCoroutine(AdjustReel(tag+1));
	}
	
	
	/// <summary>
	/// Settles the spin: plays the result sound, credits the win, then on a win starts the line
	/// highlight, lit covers for big wins and a scaled result banner.
	/// </summary>
	private void StopSpin(){
		if(win > 0)
			PlaySound(winSound, 0.3f);
		else
			PlaySound(loseSound);
		
		// Runs before the effects so the credit counter starts animating while they play.
		UpdateResult();
		
		if(win > 0)
		{
			isRunLineEffect = true;
			StartCoroutine(RunLineEffect(0));
			
			// Covers light when the win is at least ten times the bet; e.g. three 8s at bet 1 pay
			// 10 and qualify, a single 8 paying 2 does not.
			if(win / bet >= 10)
			{
				for(int i = 0; i < REEL_COUNT; i ++){
					reels_effect[i].runEffect("Images/reel_cover_on");
				}
			}

			// The smallest type across paylines picks the banner: 1 and 2 have their own images,
			// 3–5 share one, 6–9 share another, and 10 and up show none.
			int min = Mathf.Min(win_type);
			if(min == 1){
				
				show = new GameObject();
				show.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/txt_super");
				show.GetComponent<Image>().SetNativeSize();
				show.transform.SetParent(gameView.transform, false);
				show.transform.localScale = Vector3.zero;
				
				timerEffect = 0f;
				isRunningEffect = true;
			}
			else if(min == 2){

				show = new GameObject();
				show.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/txt_triple_double");
				show.GetComponent<Image>().SetNativeSize();
				show.transform.SetParent(gameView.transform, false);
				show.transform.localScale = Vector3.zero;
				
				timerEffect = 0f;
				isRunningEffect = true;
			}
			else if(min == 3 || min == 4 || min == 5){
				
				show = new GameObject();
				show.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/txt_triple");
				show.GetComponent<Image>().SetNativeSize();
				show.transform.SetParent(gameView.transform, false);
				show.transform.localScale = Vector3.zero;
				
				timerEffect = 0f;
				isRunningEffect = true;
			}
			else if(min == 6 || min == 7 || min == 8 || min == 9){
				
				show = new GameObject();
				show.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/txt_awesome");
				show.GetComponent<Image>().SetNativeSize();
				show.transform.SetParent(gameView.transform, false);
				show.transform.localScale = Vector3.zero;
				
				timerEffect = 0f;
				isRunningEffect = true;
			}
		}
		else
		{
			// A loss unlocks at once; after a win isSpinning stays set until
			// onNumberAnimationEnded clears it.
			isSpinning = false;
		}
	}
	
	/// <summary>
	/// Highlights the winning cells of one payline, then starts itself for the next payline after
	/// 0.5 s, looping until isRunLineEffect is cleared.
	/// </summary>
	private IEnumerator RunLineEffect(int payline){
		if(isRunLineEffect)
		{
			if(payline_win[payline][0] > 0 || payline_win[payline][1] > 0 || payline_win[payline][2] > 0){
				
				for(int i = 0; i < REEL_COUNT; i ++){
					if(payline_win[payline][i] > 0)
						reels[i].runEffect(paylines[payline][i] - 1);
				}
				
				
				yield return new WaitForSeconds(0.5f);
				// With PAYLINES = 1, (payline + 1) % 1 is always 0, so the same line repeats.
				StartCoroutine(RunLineEffect((payline + 1) % PAYLINES));
			}
			else {
				StartCoroutine(RunLineEffect((payline + 1) % PAYLINES));
			}
		}
		else{
			yield break;
		}
	}
	
	/// <summary>
	/// Releases the spin lock and stops the highlight loop; it acts only while a spin is in
	/// progress.
	/// </summary>
	private void onNumberAnimationEnded(){
		if(isSpinning){
			isSpinning = false;
			isRunLineEffect = false;
		}
	}
	
	/// <summary>
	/// Credits the win and saves the balance, bet, lifetime winnings, spin count and reel
	/// positions, then reports achievements and the leaderboard score on a win.
	/// </summary>
	private void UpdateResult(){
		
		_credit += win;
		
		creditNumber.SetNumberWithAnimation(_credit);
		winNumber.text = string.Format("{0:#,###0}", win);
		SecurityPlayerPrefs.SetInt("Credit", _credit);
		SecurityPlayerPrefs.SetInt("Bet", bet);
		SecurityPlayerPrefs.SetInt("WinAll", SecurityPlayerPrefs.GetInt("WinAll", 0) + win);
		SecurityPlayerPrefs.SetInt("SpinCount", SecurityPlayerPrefs.GetInt("SpinCount", 0) + 1);
		// Saves positions net of reel_adjust in the "a|b|c" form that Start splits and parses.
		SecurityPlayerPrefs.SetString("Reel", string.Empty + (reel_index[0] - reel_adjust[0]) + "|" + (reel_index[1] - reel_adjust[1]) + "|" + (reel_index[2] - reel_adjust[2]));
		
		// Read back after saving, so it holds the new lifetime total including this win.
		int all_win = SecurityPlayerPrefs.GetInt("WinAll", win);
		
		
		if(win > 0){

			for(int i = 0; i < win_type.Length; i ++){
				// Types 1 through 8 unlock achievementID[type - 1]; higher types are skipped.
				if(win_type[i] <= achievementID.Length)
					Social.ReportProgress( achievementID[ win_type[i] - 1 ], 100.0, (bool success) => { });
			}

			// The leaderboard score is lifetime winnings, not the current balance.
			Social.ReportScore(all_win, "LEADERBOARD_ID", (bool success) => {
                if(success) {
                    Debug.Log("ReporotScore: Success");
                } else {
                    Debug.Log("ReporotScore: Fail");
                }
            });
		}
	}
	
	private void onMaxBet(){
		if(isSpinning)
			return;
		
		PlaySound(buttonSound);
		
		if(_credit <= 0){
			if(!isFreeView)
				onFreeCredits();
			
			return;
		}

		
		// Clamps to the balance; e.g. with 2 credits the bet becomes 2 and the spin proceeds.
		bet = Mathf.Min(MAXBET, _credit);
		betNumber.text = string.Empty + bet;
		
		StartSpin();
	}
	
	private void onBetOne(){
		if(isSpinning)
			return;
		
		PlaySound(buttonSound);
		
		// Cycles 1 → 2 → 3 → 1; e.g. bet 3 gives 3 % 3 + 1 = 1.
		bet = 1 + bet % MAXBET;
		betNumber.text = string.Empty + bet;
	}
	
	/// <summary>
	/// Brightens the first lines images and brings them to the front, dims the rest, then dims the
	/// brightened ones again after 0.3 s.
	/// </summary>
	private IEnumerator HighlightLine(int lines){
		if(lines > paylineImages.Count)
			lines = paylineImages.Count;
		
		for(int i = 0; i < lines; i ++){
			paylineImages[i].color = new Color(1, 1, 1, 1);
			paylineImages[i].transform.SetAsLastSibling();
		}
		
		for(int i = lines; i < paylineImages.Count; i ++){
			paylineImages[i].color = new Color(1, 1, 1, 0.3f);
		}
		
		yield return new WaitForSeconds(0.3f);
		
		for(int i = 0; i < lines; i ++){
			paylineImages[i].color = new Color(1, 1, 1, 0.3f);
		}
	}
	
	private void onCompany(){
		PlaySound(buttonSound);
		
		Application.OpenURL(DEVELOPER_URL_ANDROID);
	}
	
	/// <summary>
	/// Expects a "imageUrl|link" response; the image is loaded from the cache if present, otherwise
	/// downloaded by wwwBannerImage.
	/// </summary>
	private IEnumerator wwwBannerInfo() { 
        string url = CROSS_URL + "&platform=" +  ((Application.platform == RuntimePlatform.IPhonePlayer) ? "ios" : "android") + "&lang=" + Language();
        Debug.Log("url:" + url);
        WWW www = new WWW(url); 
		yield return www; 
		string bannerInfo = www.text; 
        Debug.Log("bannerInfo: " + bannerInfo);
        string[] bannerInfoArray	= bannerInfo.Split('|');
		// Needs at least two fields and a non-empty image URL; anything else shows no banner.
		if( bannerInfoArray.Length >= 2 && bannerInfoArray[0].Length > 0) { 
			string imageUrl			= bannerInfoArray[0]; 
			bannerLink				= bannerInfoArray[1]; 
			string[] urlArray		= imageUrl.Split('/'); 
			// The last URL segment names the cache file, e.g. ".../img/b.png" caches as b.png.
			string fileName			= urlArray[urlArray.Length-1]; 
			string filePath			= Application.temporaryCachePath + "/" + fileName; 
			if(System.IO.File.Exists(filePath)) { 
                Debug.Log("filePath: " + filePath);
				byte[] textureBytes	= System.IO.File.ReadAllBytes(filePath); 
				Texture2D texture	= new Texture2D(2, 2, TextureFormat.ARGB32, false); 
				texture.LoadImage(textureBytes);
				// A banner already on screen prevents a second one.
				if(!isBanner) {
					ShowBanner(texture); 
				}
			} else {
				StartCoroutine(wwwBannerImage(imageUrl)); 
			}
		}
	}
	
	private IEnumerator wwwBannerImage(string imageUrl) { 
		
		Debug.Log("imageUrl: " + imageUrl);
		// Any "http:" in the image URL is replaced with "https:" before downloading.
		WWW www = new WWW(imageUrl.Replace("http:", "https:")); 
		yield return www; 
		Texture2D texture		= www.texture; 
		string[] urlArray		= imageUrl.Split('/'); 
		string fileName			= urlArray[urlArray.Length-1]; 
		// The last three characters choose the re-encoding: "png" keeps PNG, anything else (e.g.
		// "peg" from ".jpeg") is saved as JPG.
		string suffix			= fileName.Substring(fileName.Length-3).ToLower(); 
		string filePath			= Application.temporaryCachePath + "/" + fileName; 
		byte[] bytes			= suffix.Equals("png") ? texture.EncodeToPNG() : texture.EncodeToJPG(); 
		// Writing to the cache lets the next fetch with the same file name skip the download.
		System.IO.File.WriteAllBytes(filePath, bytes); 
		if(!isBanner) {
			ShowBanner(texture); 
		}
	}
	
	/// <summary>
	/// Shows the banner over a dark overlay in bannerView; tapping the image opens bannerLink and
	/// the close button only dismisses, and both clear isBanner.
	/// </summary>
	private void ShowBanner(Texture2D texture) { 
		isBanner = true; 
		
		GameObject blackScreen = new GameObject("BlackScreen"); 
		blackScreen.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0.3f); 
		blackScreen.GetComponent<RectTransform>().sizeDelta = new Vector2(W_WIDTH, W_HEIGHT); 
		blackScreen.transform.localPosition = new Vector3(0f, 0f, 0f); 
		blackScreen.transform.SetParent(bannerView.transform, false); 
		
		
		GameObject bannerObject	= new GameObject("Banner"); 
		Button bannerButton		= bannerObject.AddComponent<Button>(); 
		Image bannerImage		= bannerObject.AddComponent<Image>(); 
		bannerImage.sprite		= Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector3(0.5f, 0.5f)); 
		bannerImage.SetNativeSize(); 
		bannerButton.image		= bannerImage; 
		bannerObject.transform.localPosition = new Vector3(0f, 0f, 0f); 
		bannerObject.transform.SetParent(bannerView.transform, false); 
		bannerButton.onClick.AddListener(() => { 
			Application.OpenURL(bannerLink); 
			PlaySound(buttonSound); 
			Destroy(blackScreen); 
			Destroy(bannerObject); 
			isBanner = false; 
		}); 
		// Scales down so the banner plus a 10% margin fits the world; e.g. 800 wide on a 640 world
		// gives 1 / 1.375 ≈ 0.73.
		if(texture.width * 1.1f > W_WIDTH || texture.height * 1.1f > W_HEIGHT) { 
			float bannerScale = 1 / Mathf.Max(texture.width * 1.1f / W_WIDTH, texture.height * 1.1f / W_HEIGHT); 
			bannerObject.transform.localScale = new Vector3(bannerScale, bannerScale, 1f); 
		} 
		
		
		GameObject bannerClose = new GameObject("BannerClose"); 
		bannerButton			= bannerClose.AddComponent<Button>(); 
		bannerImage				= bannerClose.AddComponent<Image>(); 
		bannerImage.sprite		= Resources.Load <Sprite> ("Images/bt_close"); 
		bannerImage.SetNativeSize(); 
		bannerButton.image		= bannerImage; 
		// Near the image's top-right corner in unscaled coordinates; as a child it scales with the
		// banner.
		bannerClose.transform.localPosition = new Vector3(texture.width / 2 - 10, texture.height / 2 - 10, 0f); 
		bannerClose.transform.SetParent(bannerObject.transform, false); 
		bannerButton.onClick.AddListener(() => { 
			PlaySound(buttonSound); 
			Destroy(blackScreen); 
			Destroy(bannerObject); 
			isBanner = false; 
		}); 
	
		// Records when a banner was shown; resuming the app fetches a new one only four hours
		// after this time.
		SecurityPlayerPrefs.SetString("Banner" + PROJECT_VERSION, DateTime.UtcNow.ToString()); 
	}
	
	/// <summary>
	/// Plays one-shot at the given volume, or with a delay through the source's own clip; the
	/// delayed path replaces that clip and can be cut off by another delayed call. Muted entirely
	/// when isSound is false.
	/// </summary>
	private void PlaySound(AudioClip clip, float volume = 1, float delay = 0){
		if(isSound)
		{
			if(delay > 0)
			{
				audioSource.clip = clip;
				audioSource.PlayDelayed(delay);
			}
			else
				audioSource.PlayOneShot(clip, volume);
		}
	}
	
	/// <summary>
	/// Refreshes the popup's credit counter before showing the view so it matches the current
	/// balance.
	/// </summary>
	private void onFreeCredits(){
		Debug.Log("onFreeCredits");
		PlaySound(buttonSound);
			
		creditNumber_free.SetNumber(_credit);
		freeView.SetActive(true);
		isFreeView = true;
	}
	
	/// <summary>
	/// Does nothing unless the hourly reward is claimable; the next claim opens one hour after this
	/// one.
	/// </summary>
	private void GetHourly(){
		if(isHourly){
			
			// The credit sound waits 0.1 s so it plays after the immediate button click.
			PlaySound(creditSound, 1f, 0.1f);
			PlaySound(buttonSound);
			
			hourly = DateTime.UtcNow.AddHours(1);
			SecurityPlayerPrefs.SetString("hourly", hourly.ToString());
			_credit += HOURLY_REWARD;
			creditNumber.SetNumber(_credit);
			creditNumber_free.SetNumber(_credit);
			SecurityPlayerPrefs.SetInt("Credit", _credit);
			
			isHourly = false;
			hourlyText.enabled = true;
			hourlyGetText.enabled = false;
			hourlyButton.interactable = false;
			
			// Refreshes the labels now instead of waiting for the next per-second tick in Update.
			UpdateTimer();
		}
	}
	
	/// <summary>
	/// Same flow as GetHourly with DAILY_REWARD and a one-day cooldown.
	/// </summary>
	private void GetDaily(){
		if(isDaily){
			
			PlaySound(creditSound, 1f, 0.1f);
			PlaySound(buttonSound);
			
			daily = DateTime.UtcNow.AddDays(1);
			SecurityPlayerPrefs.SetString("daily", daily.ToString());
			_credit += DAILY_REWARD;
			creditNumber.SetNumber(_credit);
			creditNumber_free.SetNumber(_credit);
			SecurityPlayerPrefs.SetInt("Credit", _credit);
			
			isDaily = false;
			dailyText.enabled = true;
			dailyGetText.enabled = false;
			dailyButton.interactable = false;
			
			UpdateTimer();
		}
	}

	/// <summary>
	/// Grants AD_REWARD and restarts a five-minute cooldown; only HandleShowResult calls it, and
	/// only for a finished ad.
	/// </summary>
	private void GetAdReward(){
		if(isAdTimed){
			
			PlaySound(creditSound, 1f, 0.1f);
			
			ad = DateTime.UtcNow.AddMinutes(5);
			SecurityPlayerPrefs.SetString("ad", ad.ToString());
			_credit += AD_REWARD;
			creditNumber.SetNumber(_credit);
			creditNumber_free.SetNumber(_credit);
			SecurityPlayerPrefs.SetInt("Credit", _credit);
			
			isAdTimed = false;
			adText.enabled = true;
			adWatchText.enabled = false;
			rewardAdButton.interactable = false;
			
			UpdateTimer();
		}
	}
	
	/// <summary>
	/// Shows a rewarded video only when one is ready; otherwise the tap just plays the click.
	/// </summary>
	private void onRewardAds(){
		
		PlaySound(buttonSound);
		
		if (Advertisement.IsReady("rewardedVideo")) {
			Debug.Log("Advertisement.IsReady");
			ShowOptions options = new ShowOptions {
				resultCallback = HandleShowResult
			};
			Advertisement.Show("rewardedVideo", options);
		}
	}
	
	/// <summary>
	/// Skipped and failed ads only log, so the reward needs a finished video.
	/// </summary>
	private void HandleShowResult(ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			GetAdReward();
			break;
			
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
			
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}	
	
	/// <summary>
	/// Requests sign-in if needed and opens the leaderboard UI at once, without waiting for the
	/// sign-in result.
	/// </summary>
	private void onLeaderBoard()
	{
		Debug.Log("onLeaderBoard");
		
		PlaySound(buttonSound);
		
        if (!Social.localUser.authenticated) {
            Social.localUser.Authenticate(HandleAuthenticated);
        }
        
        PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID");
	}

	/// <summary>
	/// Same pattern as onLeaderBoard but through Social's achievements UI.
	/// </summary>
	private void onAchievement()
	{

		Debug.Log("onAchievement");
		
		PlaySound(buttonSound);
		
		if(!Social.localUser.authenticated)
			Social.localUser.Authenticate(HandleAuthenticated);
		
		Social.ShowAchievementsUI();
	}

	/// <summary>
	/// Opens the Android store page; the click sound plays first.
	/// </summary>
	private void onReview()
	{

		PlaySound(buttonSound);
		
		Application.OpenURL(REVIEW_URL_ANDROID);
	}

	/// <summary>
	/// Flips and saves the sound setting, swaps both sound button sprites by object name, and
	/// starts or stops the reel loop to match.
	/// </summary>
	private void onChangeSoundSetting() {
		isSound = !isSound;
		
		GameObject obj = GameObject.Find("soundButton");
		obj.GetComponent<Image>().sprite = Resources.Load <Sprite> ("Images/Main/bt_sound_" + (isSound?"on":"off"));
		
		obj = GameObject.Find("soundButton_inner");
		obj.GetComponent<Image>().sprite = Resources.Load <Sprite> ("Images/Main/bt_sound_" + (isSound?"on":"off"));
		
		SecurityPlayerPrefs.SetString("isSound", isSound.ToString());

		PlaySound(buttonSound);
		
		if(isSound){
			reelSource.Play();
		}else{
			reelSource.Stop();
		}
	}
	
	
	/// <summary>
	/// Creates an unparented Text object; callers parent and position it. Best-fit is always on,
	/// and a positive font_size also caps it so text shrinks to fit label_size but never grows past
	/// that size.
	/// </summary>
	public static GameObject CreateLabel(string font, string label, int font_size, Color color, Vector2 label_size, TextAnchor anchor = TextAnchor.MiddleCenter, float line_space = 1.0f)
	{
		GameObject obj = new GameObject();
		
		Text text = obj.AddComponent<Text>();
		text.font = Resources.Load <Font>(font);
		text.text = label;
		if(font_size <= 0) {
			text.resizeTextForBestFit = true;
		} else {
			text.fontSize = font_size;
			text.resizeTextMaxSize = font_size;
			text.resizeTextForBestFit = true;
		}
		text.color = color;
		
		text.alignment = anchor;
		text.rectTransform.sizeDelta = label_size;
		text.lineSpacing = line_space;
		// Labels ignore raycasts so taps reach the buttons they sit on.
		text.raycastTarget = false;
		
		return obj;
	}
	
	/// <summary>
	/// On "Rate Now" it stores isReview = true so no later prompt appears, then opens the store
	/// review page.
	/// </summary>
	private void ShowReviewAlert(bool show) {
		if(show) {
			ShowConfirm("Enjoying Triple Double Slots?", "Please rate us or leave us a review!!\n<size=50><color=#ff9900>★★★★★</color></size>", "Later", "Rate Now", () => {
				isReview = true;
				SecurityPlayerPrefs.SetString("isReview", isReview.ToString());

				onReview();
			});
		}
	}
	
	/// <summary>
	/// Builds a modal two-button dialog over the game view; both buttons destroy the background,
	/// which removes the dialog, and confirm runs callback_confirm first.
	/// </summary>
	private void ShowConfirm(string title, string body, string cancel, string confirm, Action callback_confirm = null) {
		GameObject background = new GameObject();
		background.AddComponent<Image>().color = new Color(0, 0, 0, 0.5f);
		// Offsets of half the world size stretch the overlay across the whole screen so taps
		// behind the dialog are blocked.
		background.GetComponent<RectTransform>().offsetMax = new Vector2(W_WIDTH / 2, W_HEIGHT / 2);
		background.GetComponent<RectTransform>().offsetMin = new Vector2(-W_WIDTH / 2, -W_HEIGHT / 2);
		background.transform.SetParent(gameView.transform, false);
		
		GameObject popup = new GameObject(); 
		popup.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/alert");
		popup.GetComponent<Image>().type = Image.Type.Sliced;
		popup.GetComponent<RectTransform>().offsetMax = new Vector2(270, 180);
		popup.GetComponent<RectTransform>().offsetMin = new Vector2(-270, -180);
		popup.transform.SetParent(background.transform, false);
		popup.transform.localPosition = new Vector3(0f, 0f, 0f);
		
		GameObject objTitle = CreateLabel(COMMON_FONT, title, 40, new Color (64.0f / 255, 64.0f / 255, 64.0f / 255), new Vector2(540, 100));
		objTitle.transform.SetParent(popup.transform, false);
		objTitle.transform.localPosition = new Vector3(0f, 120f, 0f);
		
		GameObject objBody = CreateLabel(COMMON_FONT, body, 35, new Color (92.0f / 255, 92.0f / 255, 92.0f / 255), new Vector2(420, 200));
		objBody.transform.SetParent(popup.transform, false);
		objBody.transform.localPosition = new Vector3(0f, 5f, 0f);
		
		GameObject cancelButton = new GameObject();
		cancelButton.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/bt_blue_s");
		cancelButton.GetComponent<Image>().type = Image.Type.Sliced;
		cancelButton.GetComponent<RectTransform>().offsetMax = new Vector2(110, 30);
		cancelButton.GetComponent<RectTransform>().offsetMin = new Vector2(-110, -30);
		cancelButton.AddComponent<Button>().image = cancelButton.GetComponent<Image>();
		cancelButton.GetComponent<Button>().onClick.AddListener(() => { 
			Destroy(background);
		});
		cancelButton.transform.localPosition = new Vector3(-120, -120, 0f);
		cancelButton.transform.SetParent(popup.transform, false);
		
		GameObject objCancelLabel = CreateLabel(COMMON_FONT, cancel, 35, Color.black, new Vector2(200, 100));		
		objCancelLabel.transform.SetParent(cancelButton.transform, false);
		objCancelLabel.transform.localPosition = new Vector3(0, 0, 0);

		GameObject confirmButton = new GameObject();
		confirmButton.AddComponent<Image>().sprite = Resources.Load <Sprite> ("Images/bt_blue_s");
		confirmButton.GetComponent<Image>().type = Image.Type.Sliced;
		confirmButton.GetComponent<RectTransform>().offsetMax = new Vector2(110, 30);
		confirmButton.GetComponent<RectTransform>().offsetMin = new Vector2(-110, -30);
		confirmButton.AddComponent<Button>().image = confirmButton.GetComponent<Image>();
		confirmButton.GetComponent<Button>().onClick.AddListener(() => { 
			if(callback_confirm != null)
				callback_confirm();
			
			Destroy(background);
		});
		confirmButton.transform.localPosition = new Vector3(120, -120, 0f);
		confirmButton.transform.SetParent(popup.transform, false);
		
		GameObject objConfirmLabel = CreateLabel(COMMON_FONT, confirm, 35, Color.black, new Vector2(200, 100));		
		objConfirmLabel.transform.SetParent(confirmButton.transform, false);
		objConfirmLabel.transform.localPosition = new Vector3(0, 0, 0);
	}
	
	/// <summary>
	/// For each timer not yet claimable, either flips it to claimable (button on, blink resumed)
	/// once its time passes, or rewrites its countdown label.
	/// </summary>
	private void UpdateTimer(){
		ticks = DateTime.UtcNow.Ticks;
		if(!isHourly){
			if (hourly.Ticks - ticks < 0){
				hourlyText.enabled = false;
				hourlyGetText.enabled = true;
				isHourly = true;
				hourlyButton.interactable = true;
				freeCredit.GetComponent<Blink>().resumeBlink();
			} else{
				TimeSpan time = new TimeSpan(hourly.Ticks - ticks);
				hourlyText.text = string.Empty + string.Format("{0}", time).Substring(0, 8);
			}
		}
		
		if(!isDaily){
			if (daily.Ticks - ticks < 0){
				dailyText.enabled = false;
				dailyGetText.enabled = true;
				isDaily = true;
				dailyButton.interactable = true;
				freeCredit.GetComponent<Blink>().resumeBlink();
			} else{
				TimeSpan time = new TimeSpan(daily.Ticks - ticks);
				dailyText.text = string.Empty + string.Format("{0}", time).Substring(0, 8);
			}
		}

		if(!isAdTimed){
			if (ad.Ticks - ticks < 0){
				adText.enabled = false;
				adWatchText.enabled = true;
				rewardAdButton.interactable = true;
				freeCredit.GetComponent<Blink>().resumeBlink();
				isAdTimed = true;
			} else{
				TimeSpan time = new TimeSpan(ad.Ticks - ticks);
				// Keeps "mm:ss" as in initFreeView; the cooldown is five minutes, so hours are
				// always zero here.
				adText.text = "Next ad in " + string.Format("{0}", time).Substring(3, 5);
			}
		}
	}
	
	void Update ()
	{
		// Only while at least one timer is still counting down.
		if(!isHourly || !isDaily || !isAdTimed){
			// Dividing ticks by TicksPerSecond compares whole seconds, so the timers refresh at most
			// once per second rather than every frame.
			if(ticks / TimeSpan.TicksPerSecond < DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond) {
				UpdateTimer();
			}
		}
		// With nothing to claim the free-credit button stops blinking; UpdateTimer resumes it when
		// any reward unlocks.
		if(!isHourly && !isDaily && !isAdTimed) {
			freeCredit.GetComponent<Blink>().pauseBlink();
		}
		
		// Grows, holds and shrinks the result banner over 2 s: scale = min(1, 2 × (1 − |t − 1|))
		// gives 0 at t = 0, 1 from 0.5 to 1.5, 0.5 at 1.75, then the banner is destroyed.
		if(isRunningEffect){
			if(timerEffect > 2.0f){
				
				DestroyImmediate(show);
				isRunningEffect = false;
			}else{
				timerEffect += Time.deltaTime;
				float Scale = Mathf.Min(1, 2.0f * (1 - Mathf.Abs(timerEffect - 1.0f)));
				show.transform.localScale = Vector3.one * Scale;
			}
		}
	}
	
	/// <summary>
	/// Pausing schedules local notifications; resuming cancels the hourly and daily ones and may
	/// refetch the banner.
	/// </summary>
	void OnApplicationPause(bool paused){
		if(paused){
			// Notification ids 1 and 2 fire when the hourly and daily rewards unlock, and only if
			// they are still in the future.
			if(hourly > DateTime.UtcNow){
				Utilities.AddNotification(1, (long)(hourly - DateTime.UtcNow).TotalSeconds, PROJECT_NAME, "★Time to pick your Hourly Free Credits! Play " + PROJECT_NAME + "!");
			}
			if(daily > DateTime.UtcNow){
				Utilities.AddNotification(2, (long)(daily - DateTime.UtcNow).TotalSeconds, PROJECT_NAME, "★Daily Free Credits are ready! Play " + PROJECT_NAME + "!");
			}
			
			// Fixed reminders at delays given in seconds; 86400 is one day, so id 3 fires after 3
			// days.
			Utilities.AddNotification(3, 3 * 86400, PROJECT_NAME, "★Time for a BIG WIN! Play " + PROJECT_NAME + "!");
			Utilities.AddNotification(4, 5 * 86400, PROJECT_NAME, "★Feeling lucky? Come & Play " + PROJECT_NAME + "!");
			Utilities.AddNotification(5, 630000, PROJECT_NAME, "★FREE CREDITS are ready! Come & Pla " + PROJECT_NAME + "!");
			Utilities.AddNotification(6, 15 * 86400, PROJECT_NAME, "★Lucky Today?! Come & Play " + PROJECT_NAME + "!");
			Utilities.AddNotification(7, 30 * 86400, PROJECT_NAME, "★ALL REELS are ready to SPIN! Play " + PROJECT_NAME + "!");
			
			Utilities.AddNotification(8, 60 * 86400, PROJECT_NAME, "★Time to SPIN for a BIG WIN! Play " + PROJECT_NAME + "!");
			Utilities.AddNotification(9, 90 * 86400, PROJECT_NAME, "\uFE0F★WIN Triple Sevens NOW! Play " + PROJECT_NAME + "!");
			
			
			// Entries are "id|date|text"; "xxxx" marks a yearly date and a full year marks a
			// single occurrence.
			ArrayList list = new ArrayList();
			list.Add("101|xxxx-01-01|★Happy New Year! Play TRIPLE DOUBLE SLOTS!");
			list.Add("102|xxxx-02-14|★Happy Valentine's Day! Play TRIPLE DOUBLE SLOTS!");
			list.Add("103|xxxx-03-17|★Happy St. Patrick's Day! Play TRIPLE DOUBLE SLOTS!");
			list.Add("104|xxxx-07-04|★Happy 4th of July! Play TRIPLE DOUBLE SLOTS!");
			list.Add("105|xxxx-10-31|★Happy Halloween! PlayTRIPLE DOUBLE SLOTS!");
			list.Add("106|xxxx-12-24|★Merry Christmas!! Play TRIPLE DOUBLE SLOTS!");
			list.Add("107|xxxx-12-25|★Merry Christmas!! Play TRIPLE DOUBLE SLOTS!");
			list.Add("195|2019-11-28|★\uFE0EHappy Thanksgiving!! Come & Play TRIPLE DOUBLE SLOTS!!");
			list.Add("201|2020-01-25|★\uFE0EHappy Lunar New Year with TRIPLE DOUBLE SLOTS!!");
			list.Add("202|2020-04-12|★\uFE0EHappy Easter!! Come & Play TRIPLE DOUBLE SLOTS!!");
			list.Add("203|2020-05-10|★\uFE0EHappy Mother's Day!! Come & Play TRIPLE DOUBLE SLOTS!!");
			list.Add("204|2020-06-21|★\uFE0EHappy Father's Day!! Time to make a BIG WIN with TRIPLE DOUBLE SLOTS!!");
			list.Add("205|2020-11-26|★\uFE0EHappy Thanksgiving!! Come & Play TRIPLE DOUBLE SLOTS!!");
			
			foreach (object obj in list) {
				string str = obj.ToString();
				string[] splited = str.Split ('|');
				// Entries that don't split into exactly three fields are skipped.
				if (splited.Length != 3)
					continue;
				string text = splited[2];
				int id = int.Parse(splited[0]);
				DateTime tgDateTime;
				if(splited[1].Contains("xxxx")) {
					// Yearly dates use the current year plus a random 12 to 20 hours, so the
					// notice lands between noon and late evening.
					tgDateTime = DateTime.Parse(splited[1].Replace("xxxx", DateTime.Now.Year.ToString())).AddHours(UnityEngine.Random.Range(12, 21));
					// A date earlier in the year than today moves to next year.
					if(tgDateTime.DayOfYear < DateTime.Now.DayOfYear) {
						tgDateTime = tgDateTime.AddYears(1);
					}
				} else {
					tgDateTime = DateTime.Parse(splited[1]).AddHours(UnityEngine.Random.Range(12, 21));
					// One-time dates already past are skipped.
					if(tgDateTime < DateTime.Now){
						continue;
					}
				}
				Utilities.AddNotification(id, (long)(tgDateTime - DateTime.Now).TotalSeconds, PROJECT_NAME, text);
			}
	        
	        // Sends all queued notifications at once after the list is built.
	        Utilities.SendNotification();
		} else {
            Utilities.CancelNotification(1);
            Utilities.CancelNotification(2);
            
			string bannerTime = SecurityPlayerPrefs.GetString("Banner" + PROJECT_VERSION, string.Empty);
			// With no stored time, stamps now, so the first refetch waits four hours.
			if(bannerTime.CompareTo(string.Empty) == 0){
				bannerTime = DateTime.UtcNow.ToString();
				SecurityPlayerPrefs.SetString("Banner" + PROJECT_VERSION, bannerTime);
			}
			// Refetches the banner once more than four hours have passed since the last one was
			// shown.
			if(DateTime.Parse(bannerTime).AddHours(4).CompareTo(DateTime.UtcNow) < 0) {
				StartCoroutine(wwwBannerInfo());
			}
		}
	}
    
	/// <summary>
	/// Maps the device language to the code sent with the banner request; traditional Chinese sends
	/// "tw", plain and simplified Chinese send "zh", and anything unlisted falls back to "en".
	/// </summary>
	private string Language(){
		if(Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
			return "zh";
		else if(Application.systemLanguage == SystemLanguage.Korean)
			return "ko";
		else if(Application.systemLanguage == SystemLanguage.Japanese)
			return "ja";
		else if(Application.systemLanguage == SystemLanguage.ChineseTraditional)
			return "tw";
		else if(Application.systemLanguage == SystemLanguage.Vietnamese)
			return "vi";
		else if(Application.systemLanguage == SystemLanguage.Thai)
			return "th";
		else if(Application.systemLanguage == SystemLanguage.Indonesian)
			return "id";
		else if(Application.systemLanguage == SystemLanguage.Arabic)
			return "ar";
		else if(Application.systemLanguage == SystemLanguage.French)
			return "fr";
		else if(Application.systemLanguage == SystemLanguage.German)
			return "de";
		else if(Application.systemLanguage == SystemLanguage.Portuguese)
			return "pt";
		else if(Application.systemLanguage == SystemLanguage.Russian)
			return "ru";
		else if(Application.systemLanguage == SystemLanguage.Spanish)
			return "es";
		else if(Application.systemLanguage == SystemLanguage.Italian)
			return "it";
		else if(Application.systemLanguage == SystemLanguage.Turkish)
			return "tr";
		else
			return "en";
	}
}
