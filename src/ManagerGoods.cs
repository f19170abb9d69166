using UnityEngine;

/// <summary>
/// Keeps score and level time in memory only; the dialogs read the score from PlayerPrefs instead.
/// </summary>
public class ManagerGoods : MonoBehaviour {

	private int score;
	private float timeLevel;
	public UILabel[] timeEnd;


	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	}

	public int Score {
		get {
			return this.score;
		}
		set {
			score = value;
		}
	}

	public float TimeLevel {
		get {
			return this.timeLevel;
		}
		set {
			timeLevel = value;
		}
	}
}
