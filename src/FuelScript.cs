/*
 * Drains a fuel bar: a coroutine repeats every fuelDropSpeed seconds, 1 below scene 5 and 2 from
 * then on, and cuts barLength by 1% of its value while the game runs, e.g. 0.5 to 0.495. Once the
 * value is below 0.01, each tick shows the fail dialog. Update copies barLength into the bar's x
 * scale.
 */
using UnityEngine;
using System.Collections;

public class FuelScript : MonoBehaviour {

    public Transform fuelBar;
    public float fuelDropSpeed = 2;
    public float barLength;
    public float totalLength;
    Transform mySelf;
    public GameDialogs gamesDialogs;
    void Start()
    {
        if (Application.loadedLevel < 5)
        {
            fuelDropSpeed = 1;
        }
        else
        {
            fuelDropSpeed = 2;
        }
        mySelf = transform;
        totalLength = barLength;
        StartCoroutine(FuelBarSet(fuelDropSpeed));
    }

    // Update is called once per frame
    void Update()
    {
        fuelBar.localScale = new Vector3(barLength, 1, 1);
    }
    IEnumerator FuelBarSet(float t)
    {
        yield return new WaitForSeconds(t);
        if (GameDialogs.isGameStart && !GameDialogs.isGameOver && !GameDialogs.isGamePause)
        {
            if (barLength > 0.01f)
            {
                barLength -= barLength / 100;
            }
            else if (barLength < 0.01f)
            {
                Debug.Log("Fail");
                gamesDialogs.show_Fail(true);
            }
        }
        StartCoroutine(FuelBarSet(fuelDropSpeed));
    }
}
