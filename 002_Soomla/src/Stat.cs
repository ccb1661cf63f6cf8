/*
 * Serializable current and maximum value pair that copies each change onto a barScript, keeping
 * the current value between 0 and the maximum.
 */
using UnityEngine;
[System.Serializable]
public class Stat
{
    [SerializeField]
    public barScript bar;
    [SerializeField]
    private float maxVal, currentVal;
    public float CurrentVal
    {
        set
        {
            currentVal = Mathf.Clamp(value, 0, maxVal);
            this.bar.Value = currentVal;
        }
        get
        {
            return currentVal;
        }
    }
    public float MaxVal
    {
        set
        {
            maxVal = value;
            this.bar.MaxValue = maxVal;
        }
        get
        {
            return maxVal;
        }
    }
    /// <summary>
    /// Reapplies the serialized values to the bar, maximum first so clamping uses it.
    /// </summary>
    public void Initialize()
    {
        this.MaxVal = maxVal;
        this.CurrentVal = currentVal;
    }
}
