/*
 * Steps GameController.currentTruckIndex through the trucks array, stopping at either end, and
 * shows only the selected truck model. On every real step it fills the four stat bars with fresh
 * random values. Only truck 0 can be played; any other truck hides the play button and shows the
 * lock icon. Start assumes the initial visible truck is set up elsewhere and only rolls stats and
 * checks the lock.
 */
using UnityEngine;

public class SelectTruckScreen : MonoBehaviour
{
    public GameObject playButton;
    public GameObject lockIcon;

    public UIProgressbar speedProgressBar;
    public UIProgressbar accelerationProgressBar;
    public UIProgressbar powerProgressBar;
    public UIProgressbar capacityProgressBar;

    public GameObject[] trucks;   

    void Start()
    {
        // Random.Range with int arguments excludes the maximum, so each stat is 1..100 and becomes
        // 0.01..1 on its bar.
        RefreshStats(Random.Range(1, 101), Random.Range(1, 101), Random.Range(1, 101), Random.Range(1, 101));
        CheckBlock();
    }

    public void SelectNextTruck()
    {
        GameController.currentTruckIndex++;
        for (int i = 0; i < trucks.Length; i++)
        {
            trucks[i].SetActive(false);     
        }
        // Past the last truck the index is clamped back and the stats are not rerolled. With three
        // trucks, index 2 becomes 3 and is set back to 2.
        if (GameController.currentTruckIndex > trucks.Length-1)
        {
            GameController.currentTruckIndex = trucks.Length - 1;
        }
        else
        {
            RefreshStats(Random.Range(1, 101), Random.Range(1, 101), Random.Range(1, 101), Random.Range(1, 101));
        }
        CheckBlock();

        trucks[GameController.currentTruckIndex].SetActive(true);
    }

    public void SelectPreviousTruck()
    {
        GameController.currentTruckIndex--;
        for (int i = 0; i < trucks.Length; i++)
        {
            trucks[i].SetActive(false);

        }
        // Stepping below the first truck clamps to 0 without rerolling the stats.
        if (GameController.currentTruckIndex < 0)
        {
            GameController.currentTruckIndex = 0;
        }
        else
        {
            RefreshStats(Random.Range(1, 101), Random.Range(1, 101), Random.Range(1, 101), Random.Range(1, 101));
        }
        CheckBlock();
        trucks[GameController.currentTruckIndex].SetActive(true);
    }

    void RefreshStats(float speed, float acceleration, float power, float capacity)
    {
        speedProgressBar.SetValue(speed/100);
        accelerationProgressBar.SetValue(acceleration/100);
        powerProgressBar.SetValue(power/100);
        capacityProgressBar.SetValue(capacity/100);
    }

    void CheckBlock()
    {        
        playButton.SetActive(true);
        lockIcon.SetActive(false);
        // Only index 0 is unlocked.
        if (GameController.currentTruckIndex == 0)
        {
            return;
        }
        lockIcon.SetActive(true);
        playButton.SetActive(false);
    }
}
