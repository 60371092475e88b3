/*
 * Drives a Unity game's menus and in-level screens by showing one entry of uiPanels at a time, and
 * keeps progress in PlayerPrefs: cash, bought guns, chapter and level counters, medals and a
 * rate-prompt counter. Scene build index 1 is treated as the main menu and higher indices as
 * gameplay scenes, with chapter N loaded at index N + 1. In a level, OnFailed or OnComplete ends
 * play. OnComplete advances the unlock counters that ResetSubLevelButtons later reads in the menu,
 * while OnFailed may open a timed revive offer that continuePlaying, Success_watchVideotoRevive
 * and watchVideotoRevive carry through. Awake publishes the static instance, and Start picks the
 * opening panel from the scene and from the GotolevelScreen pref written before the load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class GuiManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake. ResetLevelButtons, ResetSubLevelButtons and watchVideotoRevive reach their
	/// fields through it rather than through this.
	/// </summary>
	public static GuiManager instance { get; set;}
	public GameObject CanvaceIndicator;
	bool IsPreloadingRewardedVideo;
	public Image loadingImage;

	public bool unityAdsOnce;
	public bool die;
	[Header("--------------- Buy Gun Var---------------")]
    public GameObject selectBtn;
    public GameObject buyBtn;
	public Text gunPriceText;
    /// <summary>
    /// Indexed by CurrentGun, which GunDetailSwitch clamps to 0..3, so it needs at least four
    /// entries.
    /// </summary>
    public int[] gunPrice;

	[Header("User Interfaces")]
	public GameObject[] uiPanels;
    public Text totalCointText;
    public Text[] totalCointText1;
    public Text totalCoinGunText;

    [Header("Enemy Details")]
	public GameObject[] EnemyDiscription;
    public Image[] Medals;
    int CurrentEnemy;

    public bool timerStart;
    /// <summary>
    /// Seconds since the revive countdown started. Update ends the offer once it reaches 4.
    /// </summary>
    public float time1 ;
    public Image timeRemainsImage;

    [Header("Location Details")]
	public GameObject[] LoactionDiscription;
    int CurrentLocation;

    [Header("Gun Details")]
    public GameObject[] GunDiscription;
    public int CurrentGun;
    public Image Damage;
    public Image Accuracy;
    public Image Range;

    public Text Appversion;

    public Sprite star1;
    public Sprite star2;
    public Sprite star3;


    [Header("Health Variables")]

	public GameObject controlManager;
	public GameObject pickButton;
    public GameObject rateuspanel;

	public int currentpanel;
	AsyncOperation loadingProgress;
	public Text healthText;
    public Text ammoText;
	public float playerhealth;
	public  FPSPlayer player;
	public GameObject visiblebody;

    public GameObject []levelButtons;
    public GameObject[] SublevelButtons;
    public GameObject[] SublevelButtons2;
    public GameObject[] SublevelButtons3;
    public static bool chkBanner = false;

    public bool restarting;


    private void Awake()
    {
       

        // Runs before instance is assigned, so the starting-cash grant never depends on the static
        // field.
        firstTimeGame();

        instance = this;
    }


    /// <summary>
    /// Static, so it survives scene loads. The banner call in Start therefore happens once per run
    /// of the app, not once per scene.
    /// </summary>
    private static bool bannerShown;
	void startBanner2()
	{
        Debug.Log("AdsManager.instance.RequestBanner2");
    }
    void Start()
    {
        Appversion.text = "Version : " + Application.version;

        if (SceneManager.GetActiveScene().buildIndex == 1)//mainmenu
        {
            
            Invoke("startBanner2", 1f);
		}
		if (SceneManager.GetActiveScene().buildIndex > 1)
		{
			// Gameplay scenes open on panel 2, the same panel OnResume and watchVideotoRevive
			// return to.
			SetUiPanel(2);
			controlManager.SetActive(true);
            // Counts visits to a gameplay scene, clamped at 1. For example 0 becomes 1, and 1
            // becomes 2 and is set back to 1. A value of -2 left by ratelater climbs to -1, then
            // 0, then 1, so the rate panel comes back after three more visits. The -220 left by
            // rateus needs 221 visits.
            if (PlayerPrefs.GetInt("playerPlayedGameOnce") <= 1)
            {
                PlayerPrefs.SetInt("playerPlayedGameOnce", PlayerPrefs.GetInt("playerPlayedGameOnce")+1);
                if (PlayerPrefs.GetInt("playerPlayedGameOnce")>=1)
                {
                    PlayerPrefs.SetInt("playerPlayedGameOnce", 1);
                }
            }
		}
		else
		{
			// GotolevelScreen 2 is written by OnNext after a chapter's last level. It opens the
			// level-select panel once, and the reset to 1 makes later menu visits open panel 0.
			if (PlayerPrefs.GetInt("GotolevelScreen") == 1)
			{
				SetUiPanel(0);
			}
            else  if (PlayerPrefs.GetInt("GotolevelScreen") == 2)
            {
                SetUiPanel(1);
                PlayerPrefs.SetInt("GotolevelScreen", 1);
            }
            controlManager.SetActive(false);
		}

        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            ResetLevelButtons();
            ResetSubLevelButtons();
        }



        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            totalCointText.text = PlayerPrefs.GetInt("totalCash").ToString();
            totalCoinGunText.text = PlayerPrefs.GetInt("totalCash").ToString();
            Debug.Log(PlayerPrefs.GetInt("playerPlayedGameOnce"));
            if (PlayerPrefs.GetInt("playerPlayedGameOnce")==1)
            {
                rateuspanel.SetActive(true);
            }

        }


        if (!bannerShown)
        {
            SJ.Instance.log("---------showbanner");
            SJ.Instance.showBanner("banner");
            bannerShown = true;
        }
        // Time scale is global and outlives a scene load, so a pause or a completed level would
        // otherwise leave the new scene frozen.
        Time.timeScale = 1;

    }


    void Update()
    {
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            // Mirrors the one coin label that GunBuy and Start write into every extra label each
            // frame.
            foreach (Text coinText in totalCointText1)
            {
                coinText.text = totalCointText.text;
            }
        }

        // GetKey fires on every frame the key is held, while the GetKeyUp check below fires once
        // on release in any scene and calls SJ.Instance.exitGame.
        if (SceneManager.GetActiveScene().buildIndex == 1 && Input.GetKey(KeyCode.Escape))
        {
            SetUiPanel(8);
        }

        if (timerStart)
        {
            time1 += Time.deltaTime;
            // The amount taken off grows with time1, so the drain depends on frame rate. At 60 fps
            // the sum reaches 1 after about 138 frames (about 2.3 s), and the bar sits at zero
            // until time1 reaches 4.
            timeRemainsImage.fillAmount -= time1 / 160f;
            Debug.Log("time " + time1);
            if (time1 >= 4f)
            {
                // Unity clamps fillAmount to 0..1, so 100 simply fills the bar again for the next
                // countdown.
                timeRemainsImage.fillAmount = 100;
                finallyfailed();
                timerStart = false;
                time1 = 0;
            }
        }

        if (isloading)
        {
            Debug.Log("Restarting " + restarting);
            // LevelLoad sets isloading and loadingProgress in the same coroutine step, so this
            // line never sees the flag without an operation.
            loadingImage.fillAmount = loadingProgress.progress;
        }

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Debug.Log("--------------退出游戏--------------");
            SJ.Instance.exitGame("0");
        }
    }


    public void guNStrikecrossPromo()
    {

    }
    public void USArmyBusCoaching()
    {
    }
    public void frntlinecrossPromo()
    {
    }






    public void PlayGame()
    {
        SetUiPanel(1);
        print("AdsManager.instance. destroy_banner2");

        SJ.Instance.showADS("地图场景界面");

    }

    public void ModeSelectLevel()
    {
        SetUiPanel(1);
        Debug.Log("AdsManager.instance. destroy_banner2");
    }


    public void GunPanel()
    {
        SetUiPanel(9);
        print("AdsManager.instance. destroy_banner2");
        SJ.Instance.showADS("枪支界面");

    }

    public void LocationPanel()
    {
        SetUiPanel(10);
        print("AdsManager.instance. destroy_banner2");

        SJ.Instance.showADS("地图场景界面");

    }

    public void EnemyDetail()
    {
        SetUiPanel(11);
        print("AdsManager.instance. destroy_banner2");
        SJ.Instance.showADS("人物界面");

    }

    public void MedalDetails()
    {
        SetUiPanel(12);

        print("AdsManager.instance. destroy_banner2");


    }

    public void AboutUs()
    {
        print("AdsManager.instance. destroy_banner2");

        SetUiPanel(7);



    }

    public void mainMenu()
    {
        print("AdsManager.instance. destroy_banner2");
        PlayerPrefs.SetInt("GotolevelScreen",1);
        SceneManager.LoadScene(1);
    }

    public void mainmenuFun()
    {
        PlayerPrefs.SetInt("GotolevelScreen", 1);

        Application.LoadLevel(1);
    }


    public void OnRestart()
    {
        print("AdsManager.instance. destroy_banner2");
        // Reloads the current chapter's scene using the same chapter + 1 mapping as LevelLoad.
        Application.LoadLevel(PlayerPrefs.GetInt("ChapterNO") + 1);
    }

    public void OnPause()
    {
        // Freezes scaled time. OnResume undoes this, and Start does too after any scene load.
        Time.timeScale = 0;
        SetUiPanel(3);
        Debug.Log("------------OnPause");
        SJ.Instance.showADS("游戏暂停界面");



    }


    public void OnResume()
    {
        Time.timeScale = 1;
        SetUiPanel(2);
        
        Debug.Log("AdsManager.instance. destroy_banner2");
    }




    public void EnemyDetailSwitch(int Enemyindex)
    {
        EnemyDiscription[CurrentEnemy].SetActive(false);

        // Enemyindex is a step, such as +1 or -1, and not an index. Clamping to 0..2 means that
        // stepping past either end shows the same description again. For example, 2 + 1 gives 2.
        CurrentEnemy = Mathf.Clamp(CurrentEnemy + Enemyindex, 0, 2);

        EnemyDiscription[CurrentEnemy].SetActive(true);
    }

    public void LocationDetailSwitch(int Locationindex)
    {
        LoactionDiscription[CurrentLocation].SetActive(false);

        CurrentLocation = Mathf.Clamp(CurrentLocation + Locationindex, 0, 2);

        LoactionDiscription[CurrentLocation].SetActive(true);
    }

    /// <summary>
    /// Stores CurrentGun without checking ownership. Only which of the buy and select buttons
    /// GunDetailSwitch or GunBuy left visible limits what can be chosen.
    /// </summary>
    public void GunSelect()
    {

        SetUiPanel(1);
        PlayerPrefs.SetInt("gunSelectedIndex", CurrentGun);
        print("AdsManager.instance. destroy_banner2");


    }

    public void GunBuy()
    {

        int totalMoney = PlayerPrefs.GetInt("totalCash");
        // A gun that costs exactly the balance can be bought. For example, a price of 500 with 500
        // cash leaves 0.
        if (gunPrice[CurrentGun] <= totalMoney)
        {

            // Each purchase adds one to the count of bought guns and marks the bought gun, which
            // GunDetailSwitch reads.
            PlayerPrefs.SetInt("totalUnlockGun", PlayerPrefs.GetInt("totalUnlockGun") + 1);
            PlayerPrefs.SetInt("unlockGun" + CurrentGun, 1);
            
            totalMoney -= gunPrice[CurrentGun];
            PlayerPrefs.SetInt("totalCash", totalMoney);
            totalCointText.text = PlayerPrefs.GetInt("totalCash").ToString();
            totalCoinGunText.text = PlayerPrefs.GetInt("totalCash").ToString();

            // Swaps the buttons at once, so the gun can be selected without stepping away and
            // back.
            buyBtn.SetActive(false);
            selectBtn.SetActive(true);
        }
        else
        {
            SJ.Instance.log("---------------金币不足");
            SJ.Instance.showToast("金币不足");
        }
    }
    public void GunDetailSwitch(int Gunindex)
    {
        GunDiscription[CurrentGun].SetActive(false);

        // As with enemies, Gunindex is a step. CurrentGun is kept in 0..3 and each branch below
        // sets the stat bars for one gun.
        CurrentGun = Mathf.Clamp(CurrentGun + Gunindex, 0, 3);

        GunDiscription[CurrentGun].SetActive(true);


        // Gun 0 needs no purchase. Its branch leaves gunPriceText showing the price of whichever
        // gun was viewed before.
        if (CurrentGun == 0)//M1911
        {
            Damage.fillAmount = 0.25f;
            Accuracy.fillAmount = 0.28f;
            Range.fillAmount = 0.15f;


            buyBtn.SetActive(false);
            selectBtn.SetActive(true);


        }


        if (CurrentGun == 1)//M9
        {
            Damage.fillAmount = 0.30f;
            Accuracy.fillAmount = 0.41f;
            Range.fillAmount = 0.25f;

            gunPriceText.text = gunPrice[CurrentGun].ToString();
            int unlockGun = PlayerPrefs.GetInt("unlockGun" + CurrentGun);

            // A gun is owned once it has been bought, whatever was bought before it.
            if (unlockGun == 1)
            {
                buyBtn.SetActive(false);
                selectBtn.SetActive(true);
            }
            else
            {
                buyBtn.SetActive(true);
                selectBtn.SetActive(false);

            }


        }


        if (CurrentGun == 2)//ak47
        {
            Damage.fillAmount = 0.75f;
            Accuracy.fillAmount = 0.47f;
            Range.fillAmount = 0.35f;

            gunPriceText.text = gunPrice[CurrentGun].ToString();
            int unlockGun = PlayerPrefs.GetInt("unlockGun" + CurrentGun);

            if (unlockGun == 1)
            {
                buyBtn.SetActive(false);
                selectBtn.SetActive(true);
            }
            else
            {
                buyBtn.SetActive(true);
                selectBtn.SetActive(false);

            }

        }
        if (CurrentGun == 3)//M4
        {
            Damage.fillAmount = 0.37f;
            Accuracy.fillAmount = 0.51f;
            Range.fillAmount = 0.57f;



            gunPriceText.text = gunPrice[CurrentGun].ToString();
            int unlockGun = PlayerPrefs.GetInt("unlockGun" + CurrentGun);

            if (unlockGun == 1)
            {
                buyBtn.SetActive(false);
                selectBtn.SetActive(true);
            }
            else
            {
                buyBtn.SetActive(true);
                selectBtn.SetActive(false);

            }

        }

    }



    /// <summary>
    /// Every event first calls showToastOnUiThread, which uses Android Java classes. Reward events
    /// and, while IsPreloadingRewardedVideo is set, load events both end in watchVideotoRevive.
    /// </summary>
    public void onAppLovinEventReceived(string ev)
    {

        showToastOnUiThread("onAppLovinEventReceived fun");
        if (ev.Contains("REWARD"))
        {
            if (ev.Equals("REWARDAPPROVED"))
            {
                // The user has watched the ad and is eligible for a reward.
                watchVideotoRevive();


                if (Application.platform == RuntimePlatform.Android)
                {

                    showToastOnUiThread("RewardAproved");
                }
            }
            if (ev.Equals("REWARDAPPROVEDINFO"))
            {
                // The user has watched the ad and is eligible for a reward.

                watchVideotoRevive();
                if (Application.platform == RuntimePlatform.Android)
                {

                    showToastOnUiThread("REWARDAPPROVEDINFO");
                }
            }
        }
        else if (IsPreloadingRewardedVideo)
        {
            // This is a preload event.
            if (ev.Equals("LOADED") || ev.Equals("LOADFAILED"))
            {
                
                watchVideotoRevive();
                if (Application.platform == RuntimePlatform.Android)
                {
                    

                    showToastOnUiThread("LOADFAILED + LOADED");
                }
                // Clearing the flag makes later load events skip this branch.
                IsPreloadingRewardedVideo = false;
            }
        }



    }



    private void showToastOnUiThread(string toastString)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        // Android toasts must be created on the UI thread, and Unity scripts run on a different
        // one. Each runnable carries its own text, so a second toast can't replace the first.
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => showToast(toastString)));
    }

    /// <summary>
    /// Reads currentActivity, so it only works after showToastOnUiThread has set that field.
    /// </summary>
    void showToast(string toastString)
    {
        Debug.Log("Running on UI thread");
        AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
        AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", toastString);
        AndroidJavaObject toast = Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_SHORT"));
        toast.Call("show");
    }



    public void OnFailed()
    {
        Debug.LogError("Fail*******************************************************");
        die = true;
        // The player and its visible body stay inactive until watchVideotoRevive turns them back
        // on.
        player.gameObject.SetActive(false);


        visiblebody.SetActive(false);

        // If the check passes, the countdown in Update runs with panel 18 showing. Otherwise the
        // same steps Update takes on timeout run at once.
        if (SJ.Instance.isShowADS("复活"))
        {
            timerStart = true;
            SetUiPanel(18);
        }
        else
        {
            timeRemainsImage.fillAmount = 100;
            finallyfailed();
            timerStart = false;
            time1 = 0;
        }

    }


    public void continuePlaying()
	{
		 // Stopping the countdown here keeps Update from calling finallyfailed while the revive
		 // request is in progress.
		 timerStart = false;
            time1 = 0;
            Debug.Log("should show reward");
            IsPreloadingRewardedVideo = false;
            SJ.Instance.log("复活");
            // Passes this object's name and the name of Success_watchVideotoRevive, which takes
            // one string, as the method to call back.
            SJ.Instance.showADS(this.gameObject.name,"Success_watchVideotoRevive","复活");






	}


	public void Success_watchVideotoRevive(string msg)
	{
         // Invoke runs on scaled time, so time scale must be nonzero for the one-second delay to
         // end.
         Time.timeScale = 1;
         Invoke("watchVideotoRevive",1);
	}
	public void watchVideotoRevive()
	{ 
			timeRemainsImage.fillAmount = 1f;
		      player.gameObject.SetActive(true);
			  visiblebody.SetActive(true);
              SetUiPanel(2);
            Time.timeScale = 1;
            // The player comes back with 70 hit points, but playerhealth is set to 50. On its own,
            // 50 falls in OnComplete's one-medal band.
            player.hitPoints = 70;
			playerhealth = 50;
			healthText.text = player.hitPoints.ToString();
            
            PlayerPrefs.SetInt("autoFire", 0);
            instance.CanvaceIndicator.SetActive(true);
            // Needs a PlayerWeapons on visiblebody or one of its ancestors. The AutoShot coroutine
            // runs on this component.
            StartCoroutine(visiblebody.transform.GetComponentInParent<PlayerWeapons>().CurrentWeaponBehaviorComponent.AutoShot());



    }


    public void showIntAd()
    {







        Debug.Log("-----------showIntAd");

    }

    public void finallyfailed()
    {


        Invoke("showIntAd", 1f);
        // Panel 4 is the failure screen. showIntAd follows one second later and only writes a log
        // line.
        SetUiPanel(4);

    }

    public void OnComplete()
    {

        // Show Health Medals




        UnlockNextSubLevel();
        UnlockNextLevel();


        // Medal bands: above 70 gives 3, above 50 up to 70 gives 2, above 0 up to 50 gives 1, and
        // anything else gives 0. For example, 70 gives 2. Each result is stored under "Medal" plus
        // CurrentLevel, and setMedals reads it.
        if (playerhealth > 70)
        {
            PlayerPrefs.SetInt("Medal" + PlayerPrefs.GetInt("CurrentLevel"), 3);

        }
        else if (playerhealth > 50 && playerhealth <= 70)
        {
            PlayerPrefs.SetInt("Medal" + PlayerPrefs.GetInt("CurrentLevel"), 2);

        }
        else if (playerhealth <= 50 && playerhealth > 0)
        {
            PlayerPrefs.SetInt("Medal" + PlayerPrefs.GetInt("CurrentLevel"), 1);

        }
        else
        {

            PlayerPrefs.SetInt("Medal" + PlayerPrefs.GetInt("CurrentLevel"), 0);

        }



        Invoke("showIntAd", 1f);
        Debug.LogError("unlockSublevelONCOMPLETE" + PlayerPrefs.GetInt("unlocksublevel"));
        // Panel 5 is shown with the game frozen. The next scene's Start sets time scale back to 1.
        Time.timeScale = 0;
        SetUiPanel(5);
        SJ.Instance.showADS("挑战成功");

    }

    public void settings()
    {

        SetUiPanel(16);


    }




    public void OnQuit()
    {
        SJ.Instance.log("---------------退出游戏");
        SJ.Instance.exitGame("0");


    }

    public void OnmoreApps()
    {
    }

    public void OnQuitYes()
    {
        Application.Quit();
    }


    public void OnQuitNo()
    {
        // Returns to panel 0, the panel whose activation in the menu takes SetUiPanel's first
        // banner branch.
        SetUiPanel(0);
    }




    public void SetUiPanel(int panelToActive)
    {
        currentpanel = panelToActive;
        // Only the chosen panel is enabled. An index outside the array hides every panel, and
        // currentpanel still records it.
        for (int i = 0; i < uiPanels.Length; i++)
        {
            if (i == panelToActive)
            {
                // The chosen entry has no null check, unlike the others.
                uiPanels[i].SetActive(true);
            }
            else
            {

                if (uiPanels[i] != null)
                {
                    uiPanels[i].SetActive(false);
                }

            }
        }



        // In gameplay scenes the indicator is visible only while panel 2 is.
        if (SceneManager.GetActiveScene().buildIndex > 1)
            if (uiPanels[2].activeSelf)
            {
                CanvaceIndicator.SetActive(true);
            }
            else { CanvaceIndicator.SetActive(false); }


        if (SceneManager.GetActiveScene().buildIndex == 1)//mainmenu
        {
            if (uiPanels[0].activeSelf)
            {

                print("AdsManager.instance.ShowBanner2 ");
            }
            else
            {

                print("AdsManager.instance.destroy_banner2 ");
            }
        }

        if (SceneManager.GetActiveScene().buildIndex > 1)
        {
            if (uiPanels[3].activeSelf || uiPanels[4].activeSelf || uiPanels[5].activeSelf)
            {

                print("AdsManager.instance.ShowBanner2 ");
            }
            else
            {

                print("AdsManager.instance.destroy_banner2 ");
            }
        }
    }


    IEnumerator LevelLoad(int chapter)
	{
        SetUiPanel(6);

		print("Level Number Selected " + chapter);


        // WaitForSeconds uses scaled time, so panel 6 stays up for three seconds before the async
        // load begins.
        yield return new WaitForSeconds(3);

		isloading = true;
		// The chapter's scene sits at build index chapter + 1 (see SelectLevel).
		// isloading makes Update copy the load progress into the bar.
		loadingProgress = SceneManager.LoadSceneAsync(chapter + 1);

	}



	public void OnNext()
	{
		// Levels are numbered across chapters: 1 to 5, 6 to 10 and 11 to 15.
		PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel") + 1);


		// 6, 11 and 16 each follow a chapter's last level, so play returns to the menu instead of
		// reloading the chapter scene. GotolevelScreen 2 is written in the same call as the load
		// request, and the menu's Start reads it.
		if (PlayerPrefs.GetInt("CurrentLevel") == 6 || PlayerPrefs.GetInt("CurrentLevel") == 11 || PlayerPrefs.GetInt("CurrentLevel") == 16)
		{
			Application.LoadLevel(1);
			PlayerPrefs.SetInt("GotolevelScreen", 2);

        }
        else
		{
			print("AdsManager.instance.destroy_banner2 ");
			Application.LoadLevel(PlayerPrefs.GetInt("ChapterNO") + 1);
		}
        SJ.Instance.showADS("下一关");
    }



    public bool isloading;
	public void Chapterpanel()
	{
        showIntAd();

		
		SetUiPanel(1);

	}

     

    public void SelectLevel(int value)
	{
        // value is the overall level number. The scene loaded comes from ChapterNO, which
        // selectchapter wrote.
        PlayerPrefs.SetInt("CurrentLevel", value);
        Debug.Log("Current level Selected " + PlayerPrefs.GetInt("CurrentLevel"));
		
		showIntAd();
		StartCoroutine("LevelLoad", PlayerPrefs.GetInt("ChapterNO"));
        SJ.Instance.showADS("选择关卡："+value);

    }


    public void selectchapter(int Chapter)
	{
		// The chapter is stored for any value, but only 1, 2 and 3 switch to their level panels,
		// 13, 14 and 15.
		PlayerPrefs.SetInt("ChapterNO", Chapter);
		if (Chapter == 1)
		{
			SetUiPanel(13);

		}
		else if (Chapter == 2)
		{
			SetUiPanel(14);

		}
		else if (Chapter == 3)
		{
			SetUiPanel(15);

		}

        SJ.Instance.showADS("选择小地图界面");

    }

    public void UnlockNextLevel()
	{
        // unlocklevel becomes 1 when the overall counter reads 5 and 2 when it reads 10, that is,
        // after levels 5 and 10, and stays so when a level is replayed.
        if (PlayerPrefs.GetInt("unlocksublevel") == 5)
        {
            PlayerPrefs.SetInt("unlocklevel",1);

        }else
        if (PlayerPrefs.GetInt("unlocksublevel") == 10)
        {
            PlayerPrefs.SetInt("unlocklevel",2);

        }
    }

	public void UnlockNextSubLevel()
	{

		// First Chapter
		if (PlayerPrefs.GetInt("CurrentLevel") == PlayerPrefs.GetInt("unlocksublevel") + 1)
		{
			PlayerPrefs.SetInt("unlocksublevel", PlayerPrefs.GetInt("unlocksublevel")+1);


            PlayerPrefs.SetInt("totalCash", PlayerPrefs.GetInt("totalCash") + 500);
        }
        // Second Chapter
        if (PlayerPrefs.GetInt("CurrentLevel") <= 10 && PlayerPrefs.GetInt("CurrentLevel") > 5)
		{
			// Chapter two keeps its own counter, offset by 6. Level 6 matches when unlocksublevel2
			// is 0, level 7 when it is 1, and so on. Chapter three uses an offset of 11 in the
			// same way.
			if (PlayerPrefs.GetInt("CurrentLevel") == PlayerPrefs.GetInt("unlocksublevel2") + 6)
			{

				PlayerPrefs.SetInt("unlocksublevel2", PlayerPrefs.GetInt("unlocksublevel2")+1);
				
			}

		}
        // Third chapter
        else if (PlayerPrefs.GetInt("CurrentLevel") <= 15 && PlayerPrefs.GetInt("CurrentLevel") > 10)
		{
			if (PlayerPrefs.GetInt("CurrentLevel") == PlayerPrefs.GetInt("unlocksublevel3") + 11)
			{


				PlayerPrefs.SetInt("unlocksublevel3", PlayerPrefs.GetInt("unlocksublevel3")+1);
			}


		}
		print(PlayerPrefs.GetInt("unlocksublevel2"));
	}




	public void ResetLevelButtons()
	{



		for (int i = 0; i < instance.levelButtons.Length; i++)
		{
			


			instance.levelButtons[i].GetComponent<Button>().interactable = true;
		}


	}

	public void ResetSubLevelButtons()
	{



		// Button i is enabled when i is no greater than the counter, so with a counter of 0 only
		// the first button is enabled. With 2, buttons 0 to 2 are. Chapter one's buttons read the
		// overall counter, which keeps growing through later chapters.
		for (int i = 0; i < instance.SublevelButtons.Length; i++)
		{
			if (i <= PlayerPrefs.GetInt("unlocksublevel"))
			{
				instance.SublevelButtons[i].GetComponent<Button>().interactable = true;
			}
			else
			{

				instance.SublevelButtons[i].GetComponent<Button>().interactable = false;
			}
		}
		for (int i = 0; i < instance.SublevelButtons2.Length; i++)
		{
			if (i <= PlayerPrefs.GetInt("unlocksublevel2"))
			{
				instance.SublevelButtons2[i].GetComponent<Button>().interactable = true;
			}
			else
			{

				instance.SublevelButtons2[i].GetComponent<Button>().interactable = false;
			}
		}

		for (int i = 0; i < instance.SublevelButtons3.Length; i++)
		{
			if (i <= PlayerPrefs.GetInt("unlocksublevel3"))
			{
				instance.SublevelButtons3[i].GetComponent<Button>().interactable = true;
			}
			else
			{

				instance.SublevelButtons3[i].GetComponent<Button>().interactable = false;
			}
		}

	}


    public void Moregames()
    {
       Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
    }


    public void rateus()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.army.commando.attack.survival.war");
        // The value -220 keeps the prompt away for 221 gameplay visits, following the counting in
        // Start.
        rateuspanel.SetActive(false);
        PlayerPrefs.SetInt("playerPlayedGameOnce",-220);
    }


    public void ratelater()
    {
      
        rateuspanel.SetActive(false);
        // The value -2 brings the prompt back after three gameplay visits.
        PlayerPrefs.SetInt("playerPlayedGameOnce",-2);
    }

    public void setMedals()
    {
        Debug.Log("Medal1" + PlayerPrefs.GetInt( "Medal1"));
        Debug.Log("Medal2" + PlayerPrefs.GetInt("Medal2"));
        Debug.Log("Medal3" + PlayerPrefs.GetInt("Medal3"));
        for (int i = 0; i < Medals.Length; i++)
        {
            // Medals[i] shows level i + 1. A stored 0, or a missing key, leaves the sprite as it
            // was.
            if (PlayerPrefs.GetInt("Medal" + (i+1)) ==3)
            {
                Medals[i].sprite = star3;
            }
            else if (PlayerPrefs.GetInt("Medal" + (i + 1))==2)
            {
                Medals[i].sprite = star2;
            }
            else if (PlayerPrefs.GetInt("Medal" + (i + 1)) == 1)
            {
                Medals[i].sprite = star1;
            }
        }

    }

  

    private void firstTimeGame()
    {
        
        // The marker value written below makes this check pass only on the first run. Even then it
        // only raises cash to 500, and never lowers a balance above 500.
        if (PlayerPrefs.GetInt("STARTINGOFFFFF") !=33 && PlayerPrefs.GetInt("totalCash")<= 500)
        {
            PlayerPrefs.SetInt("totalCash", 500);
        }
        PlayerPrefs.SetInt("STARTINGOFFFFF", 33);
    }



    /// <summary>
    /// Written by showToastOnUiThread and read by showToast on the Android UI thread.
    /// </summary>
    private AndroidJavaObject currentActivity;
}
