using UnityEngine;

public class Timer : MonoBehaviour {

	public int GameTime;
	/// <summary>
	/// Seconds allowed per scene, indexed by build index. Entry 0 belongs to no level, and a build
	/// index above 11 falls outside the array.
	/// </summary>
	private float[] Ltime = {
					160,	//Level não existente
		   			160, 	//Level 1
		  			100, 	//Level 2
		  			190, 	//Level 3
		  			180,	//Level 4
		   			190,	// Level 5
		  			200,	// Level 6
		  			180,	// Level 7
		  			190,	//Level 8
		  			180,	// Level 9
		 			190,	// Level 10
		  			220   	// Level 11
						   };

	private string timedis; // string representing the rest of gametime
	private float sec; // seconds of gametime
	private int min; // minutes of gametime
	private int hou; // hours of gametime
	
	public UILabel text;

	public GameDialogs gamePlayScript;

	private float count=3;

	// Use this for initialization
	void Start () {
		
		text.text = Ltime[Application.loadedLevel].ToString()+" Sec";

		sec = 0;
		min = 0;
		hou = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Counts down only once the round has started, and while not paused and not over. At zero
		// it calls show_Fail every frame, which does nothing once isGameOver is set.
		if(GameDialogs.isGameStart && !GameDialogs.isGameOver && !GameDialogs.isGamePause){
		if(count>=0)
		{
			count-=Time.deltaTime;
		}
		if(Ltime[Application.loadedLevel]>=0){
			Ltime[Application.loadedLevel]-=Time.deltaTime;
		}

		if(Ltime[Application.loadedLevel]<=0)
			gamePlayScript.show_Fail(true);
		
		
		text.text = ((int)Ltime[Application.loadedLevel]).ToString() + " Sec";
		}
	}
}
