/*
 * Acts as the scene's singleton hub. It sets up banner and interstitial ads, turns UI button ids
 * into menu, game, music, map and car-input actions, and shows interstitials on a timer. It also
 * eases the minimap between a small and a large pose. Other scripts reach the car through
 * instance.carControl.
 */
using UnityEngine;
public class Main : MonoBehaviour {

	public GameObject rabbit;

	public seaHandler sea;
	public carController vehicle;
	public GameObject level;
	public static Main instance;
	public GameObject gameScreen;
	public menuInterfaces menuInterface;
	public tk2dCamera UICam;
	public carController carControl;
	public RacingGameKit.Race_Camera raceCam;
	public AudioSource menuTune;
	public tk2dSprite muteBut;
	bool isMusic=true;
	AudioSource currentMusic;
	GameObject currentLevel;
	public bool useAccelerometer;
	bool adCountDown;
	public bool showAdvertNow=true;
	float advertDelay=2;
	void Start(){
		// The map starts in its small pose, matching smallMap being true.
		map.transform.position = smallMapPos;
		map.transform.localScale = smallMapScale;
		AVAdMobManager.Instance.SetBannerConfiguration(AVAdPositionConfiguration.eAdConfigTopCenter);
		AVAdMobManager.Instance.ShowBanner();
		AVAdMobManager.Instance.CreateAdMobInterstitials();
		// Seeds currentMusic so that swapMusic always has a source it can stop.
		currentMusic = menuTune;	
	}

	void Awake(){
		instance = this;
	}

	/// <summary>
	/// If the same source is passed in, it is only restarted when stopped; a different source stops
	/// the current one first.
	/// </summary>
	public void swapMusic(AudioSource music){
		if(currentMusic == music){
			if(!currentMusic.isPlaying){
				currentMusic.Play();
			}
		}else{
			currentMusic.Stop();
			currentMusic = music;
			music.Play();
		}
	}

	public void registerPress(string buttonID){
		switch(buttonID){
		case "main menu":
			gameScreen.SetActive(false);
			menuInterface.setupMenu(menuInterfaces.MAIN_MENU);
			break;
		case "start game":
			// Starts the ad countdown, so the first timed interstitial comes 45 seconds of level
			// time later.
			adCountDown=true;
			adTimer=Time.timeSinceLevelLoad+45;
			menuInterface.gameObject.SetActive(false);
			// The car and the level are only instantiated on the first start, and later starts
			// reuse them.
			if(carControl == null){
				carControl = (carController)Instantiate(vehicle);
			}
			if(currentLevel == null){
				currentLevel = (GameObject)Instantiate(level);
			}
			gameScreen.SetActive(true);
			break;
		case "restart":
			sea.fallUnder = false;
			// The camera is disabled while the car is destroyed and recreated, then pointed at the
			// new car's anchor.
			raceCam.enabled = false;
			Destroy(carControl.gameObject);
			carControl = (carController)Instantiate(vehicle);
			raceCam.target = carControl.cameraAnchor;
			raceCam.enabled = true;
			break;
		case "Music":
			isMusic = !isMusic;
			if(isMusic){
				muteBut.SetSprite(10);
				menuTune.Play();
			}else{
				muteBut.SetSprite(12);
				menuTune.Stop();
			}
			break;
		case "moreGames":
			Application.OpenURL("market://search?q=pub:EVRATRO.COM");
			break;
		case "tilt":
			// The tilt and touch buttons set the input mode, then re-dispatch as "level select".
			useAccelerometer = true;
			registerPress("level select");
			break;
		case "touch":
			useAccelerometer= false;
			registerPress("level select");
			break;
		case "exit game":
			showAdvertNow =true;
			menuInterface.setupMenu(menuInterfaces.EXITGAME);
			break;
		case "screenshot":
			break;
		case "toggleMap":
			smallMap = !smallMap;
			break;
		case "quitapp":
			Application.Quit();
			break;
		case "shareButton":
			AVAndroidInterface.sendTextMessage("Check out this game I think you will LOVE it! 'Hill Climb 4x4'\nhttps://play.google.com/store/apps/details?id=com/evratro/trackracing3d/");
			break;
		}
	}
	float adTimer = 15;

	public void registerUp(string buttonID){
		switch(buttonID){
		// registerUp and registerDown both need carControl to exist, which happens once "start
		// game" has run.
		case "accel":
			carControl.setAccel(false);
			break;
		case "brake":
			carControl.setBrake(false);
			break;
		case "steer_left":
			carControl.setSteerLeft(false);
			break;
		case "steer_right":
			carControl.setSteerRight(false);
			break;
		}
	}

	public void registerDown(string buttonID){
		switch(buttonID){
		case "accel":
			carControl.setAccel(true);
			break;
		case "brake":
			carControl.setBrake(true);
			break;
		case "steer_left":
			carControl.setSteerLeft(true);
			break;
		case "steer_right":
			carControl.setSteerRight(true);
			break;
		}
	}
	bool smallMap=true;
	Vector3 smallMapPos = new Vector3(-4f,2f,0);
	Vector3 smallMapScale = new Vector3(0.5f,0.5f,1);
	Vector3 bigMapPos = Vector3.zero;
	Vector3 bigMapScale = Vector3.one;
	public GameObject map;

	void Update(){
		if(showAdvertNow){
			// While an interstitial is pending, readiness is checked after 2 seconds and then
			// every 2.5 seconds, and the flag clears only once one is shown.
			if(advertDelay <= 0){
				if(AVAdMobManager.Instance.IsAdMobInterstitialReady()){
					AVAdMobManager.Instance.ShowAbMobIntersitial();
					showAdvertNow = false;
				}
				advertDelay = 2.5f;
			}else{
				advertDelay -= Time.deltaTime;
			}
		}
		if(adCountDown){
			// Re-arms every 45 seconds of level time.
			if(Time.timeSinceLevelLoad >= adTimer){
				showAdvertNow = true;
				adTimer = Time.timeSinceLevelLoad + 45;
			}
		}
		if(smallMap){
			// Steps are per frame, so the timing depends on frame rate: position (-4,2) to zero is
			// about 4.47 units, or 6 frames, and scale 0.5 to 1 takes 8 frames.
			map.transform.position = Vector3.MoveTowards(map.transform.position , smallMapPos,0.8f);
			map.transform.localScale = Vector3.MoveTowards(map.transform.localScale , smallMapScale , 0.1f);
		}else{
			map.transform.position = Vector3.MoveTowards(map.transform.position , bigMapPos,0.8f);
			map.transform.localScale = Vector3.MoveTowards(map.transform.localScale , bigMapScale , 0.1f);
		}
	}
}
