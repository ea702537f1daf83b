/*
 * Shows a progress bar by resizing a filler image. Awake stores the full width, and SetValue sets
 * the width to that fraction of it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIProgressbar : MonoBehaviour
{
    public Image progressbarFiller;    
    private float baseWidth;
    private float value;

    void Awake()
    {
        baseWidth = progressbarFiller.rectTransform.sizeDelta.x;
    }

	public void SetValue (float val)
	{
        var tempVector = progressbarFiller.rectTransform.sizeDelta;
        // Lerp clamps val to 0..1. With a base width of 200, 0.25 gives 50 and 1.5 gives 200.
        tempVector.x = Mathf.Lerp(0, baseWidth, val);
        progressbarFiller.rectTransform.sizeDelta = tempVector;

	}	
}
