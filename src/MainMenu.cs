/*
 * Drives the main menu: buttons and Escape move between scenes by build index, open store pages,
 * and show or dismiss an exit dialog. The loading object and the hideThemAll objects are flipped
 * rather than set, so each flip is undone by the next one.
 */
using UnityEngine;

public class MainMenu:MonoBehaviour
{
	public GameObject loading;
	public AudioSource audioScr;
	public GameObject exitDia;

	public GameObject[] hideThemAll;

	private bool isExitDia;

	void Start()
	{
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// On scene 0 Escape opens the exit dialog, unless it is already open; on any other
			// scene it steps back one build index.
			if(Application.loadedLevel<1)
			{
				if(!isExitDia)
				{
					exitDia.animation.Play("exitDia");
					HideAllGameObjects();
					isExitDia=true;
				}
			}
			else
			{click_Back();}
		}
	}
	
	public void click_Play()
	{
		GameObjectActDis(loading);
		HideAllGameObjects();
		Application.LoadLevel(Application.loadedLevel+1);
	}

	public void click_Feedback()
	{
		Application.OpenURL("market://details?id=com.example.app");
	}

	public void click_More()
	{
		Application.OpenURL("market://search?q=example+studio");
	}
	
	/// <summary>
	/// Plays the closing animation and flips hideThemAll back, undoing what Escape did on scene 0.
	/// </summary>
	public void click_ExitNo()
	{
		exitDia.animation.Play("exitDiaReturn");
		isExitDia=false;
		HideAllGameObjects();

	}
	
	public void click_ExitYes()
	{
		Application.Quit();
	}
	
	/// <summary>
	/// Loads the previous build index after showing loading and flipping the hide list.
	/// </summary>
	public void click_Back()
	{
		GameObjectActDis(loading);
		
		HideAllGameObjects();
		Application.LoadLevel(Application.loadedLevel-1);
	}
	
	private void GameObjectActDis(GameObject gobj)
	{
		if(gobj.activeSelf){gobj.SetActive(false);}
		else{gobj.SetActive(true);}
	}
	
	private void HideAllGameObjects()
	{
		foreach(GameObject gb in hideThemAll)
		{GameObjectActDis(gb);}
	}
}
