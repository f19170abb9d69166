/*
 * Runs a level's round through three static flags, isGameStart, isGamePause and isGameOver, which
 * other scripts read and MaxMove also sets. Start resets them, starts the timebar coroutine and,
 * if isGameStartInStart is set, starts the round after seven seconds. Pass, fail and pause each
 * show a dialog, switch engine sounds and hide the HUD by flipping active states, so every flip
 * must be matched by a second call to undo it. Buttons reload, advance or leave by build index.
 */
using UnityEngine;
using System.Collections;

public class GameDialogs:MonoBehaviour
{
	public GameObject dia_Pass;
	public GameObject dia_Fail;
	public GameObject dia_Pause;

	[Header("Hide Them while showing Dialog")]
	public GameObject[] hideThemAll;
	
	[HideInInspector]
	public GameObject bt_Pause;
	[HideInInspector]
	public GameObject bt_Restart;
	[HideInInspector]
	public GameObject bt_Resume;
	[HideInInspector]
	public GameObject bt_MainMenu;
	[HideInInspector]
	public GameObject bt_Next;

	public static bool isGameStart;
	public static bool isGamePause;
	public static bool isGameOver;

	public bool isGameStartInStart;

	public GameObject timebar;
	public float timeSpeed;
	public UILabel[] timeEnd;

	public GameObject help;

	public GameObject uiCamera;
	private AudioClip aclickSound;
	private AudioClip winSound;
	private AudioClip failSound;

	public GameObject loading;

	private AudioSource audioSrc;

	private GameObject excavatorTruck;
	private GameObject excavator;

	private AudioSource[] allAS;
	
	void Start()
	{
		excavatorTruck = GameObject.Find("ExcavatorTruck");
		excavator = GameObject.Find("Excavator");
		aclickSound=Resources.Load<AudioClip>("Sounds/clicksound");
		winSound=Resources.Load<AudioClip>("Sounds/win");
		failSound=Resources.Load<AudioClip>("Sounds/fail");
		audioSrc=GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>();

		Rotation.stopsteer=false;
		isGameStart=false;
		isGamePause=false;
		isGameOver = false;

		if(isGameStartInStart){
			StartCoroutine(ShowSteering());
		}
		StartCoroutine(TimeBar(timeSpeed));
	}

	private IEnumerator TimeBar(float t)
	{
		yield return new WaitForSeconds(t);
		// The else branch also runs before the round starts, while paused or once over;
		// show_Fail's guard does nothing then, so only a bar reaching 44.7 ends a running round.
		// Each tick adds 0.1, so with timeSpeed 0.5 the bar grows 0.2 per second.
		if(timebar.transform.localScale.x<44.7f&&isGameStart&&!isGameOver&&!isGamePause)
		{
			timebar.transform.localScale+=new Vector3(0.1f,0,0);
		}
		else
		{
			Debug.Log("Time Over");
			show_Fail(true);
		}
		// Reschedules itself every tick until the round is over.
		if (!isGameOver) {
			StartCoroutine(TimeBar(timeSpeed));

		}
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(isGamePause){click_Resume();}
			else{click_Pause();}
		}
	}

	private void ShowAd(){
		AdmobAd.Instance ().LoadInterstitialAd (false);
	}
	

	/// <summary>
	/// isPause is ignored. When click_Resume calls this again, the dialog, the HUD and the engine
	/// sounds all flip back, because each is a toggle.
	/// </summary>
	public void show_Pause(bool isPause)
	{
		if(isGameStart&&!isGameOver)
		{
			OnOffEngineVoice();
			audioSrc.PlayOneShot(aclickSound);
			GameObjectActDis(dia_Pause);

			HideAll();
			
			Rotation.stopsteer=false;
			 
			isGamePause=true;
		}
		
	}
	
	public void show_Pass(bool isPass)
	{
		if(isGameStart&&!isGameOver&&!isGamePause)
		{
			ShowAd();
			OnOffEngineVoice();
			audioSrc.PlayOneShot(winSound);
			// Stores the build index just passed when it is higher than the stored value and below
			// 11: passing index 3 with OpenLevels at 2 stores 3, which the level menu reads to
			// unlock entries.
			if(PlayerPrefs.GetInt("OpenLevels")<Application.loadedLevel && Application.loadedLevel < 11)
			{
				PlayerPrefs.SetInt("OpenLevels",Application.loadedLevel);
			}
			GameObjectActDis(dia_Pass);
			// timeEnd uses fixed slots: 1 and 3 here for the pass dialog, 0 and 2 in show_Fail,
			// holding whole seconds since load and the stored score.
			timeEnd[1].text=string.Empty+((int)Time.timeSinceLevelLoad);
			timeEnd[3].text=PlayerPrefs.GetInt("Score").ToString();
			HideAll();

			Rotation.stopsteer=false;
			 
			isGameOver=true;
		}
	}
	
	public void show_Fail(bool isFail)
	{
		if(isGameStart&&!isGameOver&&!isGamePause)
		{
			ShowAd();
			OnOffEngineVoice();
			audioSrc.PlayOneShot(failSound);
			GameObjectActDis(dia_Fail);
			timeEnd[0].text=string.Empty+((int)Time.timeSinceLevelLoad);
			timeEnd[2].text=PlayerPrefs.GetInt("Score").ToString();
			HideAll();

			Rotation.stopsteer=false;
			  
			isGameOver=true;
		}
	}
	
	private void OnOffEngineVoice(){
		if(excavator.GetComponent<AudioSource>())
		{AudioSrcOnOff(excavator.GetComponent<AudioSource>());}
		
		if(excavatorTruck.GetComponent<AudioSource>())
		{AudioSrcOnOff(excavatorTruck.GetComponent<AudioSource>());}
	}
	
	public void click_Pause()
	{
		show_Pause(true);
	}
	
	/// <summary>
	/// After show_Pause flips everything back, steering resumes and the pause flag clears, so the
	/// timebar and the pass and fail checks run again.
	/// </summary>
	public void click_Resume()
	{
		show_Pause(false);
		 
		Rotation.stopsteer=true;
		  
		isGamePause=false;
	}
	
	public void click_Restart()
	{	
		audioSrc.PlayOneShot(aclickSound);
		if(Application.platform == RuntimePlatform.Android && Application.loadedLevel % 2 != 0){
			AdController.initAdWithSectionId("YOUR_AD_SECTION_ID", AdController.TYPE_DISPLAY);
			AdController.loadAd();
		}

		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void click_MainMenu()
	{
		audioSrc.PlayOneShot(aclickSound);
		Application.LoadLevel(0);
	}
	public void click_Next()
	{
		audioSrc.PlayOneShot(aclickSound);
		Application.LoadLevel(Application.loadedLevel+1);
	}
	
	public void click_RateUs()
	{
		audioSrc.PlayOneShot(aclickSound);
		Application.OpenURL("market://details?id=com.example.app");
	}
	public void click_Levels(){
		audioSrc.PlayOneShot(aclickSound);
		Application.LoadLevel(1);
	}

	private void HideAll()
	{
		foreach(GameObject gb in hideThemAll)
		{GameObjectActDis(gb);}
		
	}
	
	private void GameObjectActDis(GameObject gobj)
	{
		if(gobj.activeSelf){gobj.SetActive(false);}
		else{gobj.SetActive(true);}
	}
	private void AudioSrcOnOff(AudioSource audSrc)
	{
		if(audSrc.isPlaying)
		{audSrc.Stop();}
		else
		{audSrc.Play();}
	}
	
	/// <summary>
	/// Flips help and uiCamera seven seconds after Start, then starts the round and enables
	/// steering.
	/// </summary>
	private IEnumerator ShowSteering()
	{
		yield return new WaitForSeconds(7);
		GameObjectActDis(help);
		GameObjectActDis(uiCamera);
		isGameStart=true;
		Rotation.stopsteer=true;
	}
}
