/*
 * Shows one menu screen at a time. setupMenu hides every panel, then for MAIN_MENU refreshes the
 * advert and shows the main and advert panels, and for EXITGAME flags an advert and shows the exit
 * panel. Both cases switch to the menu music and show the background. checkRetry flags an advert
 * on every third call.
 */
using UnityEngine;

public class menuInterfaces : MonoBehaviour {
	public GameObject background;
	public const int MAIN_MENU = 0,EXITGAME = 1;
	
	//menu loading//
	public GameObject mainMenu,advertsPanel,exitGame;
	
	public starCounter counter;
	private Transform lookAt;
	private int failNum;
	
	// Use this for initialization
	void Start () {
	}
	
	public void setupMenu(int id){
		gameObject.SetActive(true);
		
		background.SetActive(false);
		
		mainMenu.SetActive(false);
		advertsPanel.SetActive(false);
		exitGame.SetActive(false);
		
		// An unknown id leaves this object active with all its panels hidden.
		switch(id){
			case MAIN_MENU:
				DynamicAds.refreshAdvert();
				
				mainMenu.SetActive(true);
				advertsPanel.SetActive(true);
				
				initBackground();
				break;
				
			case EXITGAME:
				Main.instance.showAdvertNow = true;
				exitGame.SetActive(true);
				initBackground();
				break;
		}
	}
	
	public void checkRetry(){
		failNum ++;
		if (failNum >=3){
			Main.instance.showAdvertNow = true;
			failNum = 0;
		}
	}
	
	private void initBackground(){
		Main.instance.swapMusic(Main.instance.menuTune);
		
		background.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
