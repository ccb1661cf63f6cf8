/*
 * Toggles a linked door between its close and open animations and colours this button red while
 * closed and green while open. Each button keeps its own LastIndex, which starts at 0, so the
 * first press closes the door. A press is ignored while the door's animation is still playing. The
 * door's tag picks the flags: Door sets the Rdoor flags and Door2 sets the Ldoor flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DoorButton : MonoBehaviour
{
    public GameObject linkedoor;
    /// <summary>
    /// These flags are static, so every DoorButton shares them and they keep their values across
    /// scene loads.
    /// </summary>
    public static bool LdoorisUp = true;
    public static bool LdoorisDown;
    public static bool RdoorisUp = true;
    public static bool RdoorisDown;
    int LastIndex;

    public void Activate()
    {
        if (linkedoor.tag == "Door" && !linkedoor.GetComponent<Animation>().isPlaying)
        {
            if (LastIndex == 0)
            {
                linkedoor.GetComponent<Animation>().Play("doorClose");
                RdoorisDown = true;
                RdoorisUp = false;
                LastIndex = 1;
            }
            else
            {
                linkedoor.GetComponent<Animation>().Play("doorOpen");
                RdoorisDown = false;
                RdoorisUp = true;
                LastIndex = 0;
            }
        }
        if (linkedoor.tag == "Door2" && !linkedoor.GetComponent<Animation>().isPlaying)
        {
            if (LastIndex == 0)
            {
                linkedoor.GetComponent<Animation>().Play("doorClose2");
                LdoorisDown = true;
                LdoorisUp = false;
                LastIndex = 1;
            }
            else
            {
                linkedoor.GetComponent<Animation>().Play("doorOpen1");
                LdoorisDown = false;
                LdoorisUp = true;
                LastIndex = 0;
            }
        }
    }
    void Update()
    {
        if(LastIndex == 1)
        {
            GetComponent<Renderer>().material.color = Color.red;
        }
        if(LastIndex == 0)
        {
            GetComponent<Renderer>().material.color = Color.green;
        }
    }
}
