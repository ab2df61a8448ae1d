/*
 * Fill bar where curBar out of 100 sets the horizontal scale of curSpecialBar. incSpecial adds 35
 * and decSpecial empties the bar, and both redraw through updateSpecialBar. At 100 % that method
 * turns on the glow and sets isThrowSpecial on the BallController of the same object; below 100 %
 * it clears both.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialBar : MonoBehaviour {

    public Image curSpecialBar;
    public Text specialValor;
    public Image barGlow;
    private float barRatio;
    private int barPercentage;
    public float curBar = 100.0f;
    float fullBar = 100.0f;

	void Start () {
        // The bar shows empty at start although curBar begins at 100. The display changes only on
        // the next updateSpecialBar call.
        curSpecialBar.rectTransform.localScale = new Vector3(0, 1, 1);
	}

    void Update () {

    }

    public void updateSpecialBar()
    {
        // The ratio is clamped but curBar is not, so it can pass 100. Three increments go 0 → 35 →
        // 70 → 105, and 105 is drawn as full.
        barRatio = Mathf.Clamp(curBar / fullBar, 0.0f, 1.0f);
        curSpecialBar.rectTransform.localScale = new Vector3(barRatio, 1, 1);

        // 70/100 gives 70, so the glow and flag are off. A curBar of 99.6 rounds to 100 and
        // already counts as full.
        barPercentage = Mathf.RoundToInt(barRatio * 100);

        if (barPercentage < 100)
        {
            barGlow.enabled = false;
            GetComponent<BallController>().isThrowSpecial = false;
        }
        if (barPercentage >= 100)
        {
            barPercentage = 100;
            barGlow.enabled = true;
            GetComponent<BallController>().isThrowSpecial = true;
        }
    }

    public void incSpecial()
    {
        curBar += 35.0f;
        updateSpecialBar();
    }
    
    public void decSpecial()
    {
        if(curBar > 0.0f)
        {
            // Resets to zero rather than subtracting; nothing happens if the bar is already empty.
            curBar = 0.0f;
            updateSpecialBar();
        }
    }

}
