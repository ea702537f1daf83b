/*
 * Each time the screen is enabled, activates the button objects for tracks above maxTrackIndex and
 * hides the rest. With maxTrackIndex 1, buttons 2 and up are shown.
 */
using UnityEngine;

public class SelectTrackScreen : MonoBehaviour
{
    public GameObject[] buttons;

    private void OnEnable()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            if (i > GameController.maxTrackIndex)
            {
                buttons[i].SetActive(true);
            }
            else
            {
                buttons[i].SetActive(false);
            }
        }
    }    
}
