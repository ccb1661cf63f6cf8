/*
 * An animated UI bar. Setting Value rewrites the label and maps the value to a 0 to 1 target fill.
 * Update then eases the Image's fill toward that target each frame, tinting it between lowColor
 * and fullColor by the target.
 */
using UnityEngine;
using UnityEngine.UI;

public class barScript : MonoBehaviour {

    public float lerpSpeed;

    public float fillAmount;
    public Image content;
    public Text text;
    public float maxVal;
    public float currentVal;
    public Color fullColor;
    public Color lowColor;
    public float MaxValue { get; set; }

    public float Value
    {
        set
        {
            string[] tmp = text.text.Split(new char[] { ':' });
            // Keeps the text before the first colon, so "Health:80" set to 55 becomes "Health:55".
            text.text = tmp[0] + ":" + value;
            fillAmount = Map(value, 0, MaxValue, 0, 1);
           
        }
    }

    void Start() {
        Initialize();
    }
    void Update () {
        if(fillAmount != content.fillAmount)
        {
            content.fillAmount = Mathf.Lerp(content.fillAmount, fillAmount, Time.deltaTime * lerpSpeed);
            content.color = Color.Lerp(lowColor, fullColor, fillAmount);
        }
    }
    float Map(float value, float inMin, float inMax, float outMin, float outMax)
    {
        // A linear rescale: 55 with a MaxValue of 100 gives 0.55. MaxValue is the divisor, which
        // is why Initialize sets MaxVal before CurrentVal.
        return (value - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;
    }
    public void CVal()
    {
        // Lowers the value by 10; the setter clamps it at 0.
        CurrentVal = currentVal - 10;
    }
    public float CurrentVal
    {
        get
        {
            return currentVal;
        }

        set
        {
            currentVal = Mathf.Clamp(value, 0, maxVal);
            Value = currentVal;
        }
    }

    public float MaxVal
    {
        get
        {
            return maxVal;
        }

        set
        {
            maxVal = value;
            MaxValue = maxVal;
        }
    }

    public void Initialize()
    {
        MaxVal = maxVal;
        CurrentVal = currentVal;

    }
}
