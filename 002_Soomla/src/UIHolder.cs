/*
 * Holds inspector-set HUD references, with helpers to reveal a power-up icon, call
 * ADManager.HealthIncrease or briefly show the kill notice.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIHolder : MonoBehaviour
{
    public Text healthTxt;
    public GameObject pauseGO, regScreen,killGO;
    public Image healthPU, damagePU, defensePU;
    public Text curRank;
    public Text spiritsTxt;
    public Text soulsTxt; 
    public Slider slider;
    public void ShowPowerUps(int num)
    {
        // Values other than 1, 2 or 3 change nothing; icons are never hidden here.
        if (num == 1)
        {
            healthPU.gameObject.SetActive(true);
        }
        if(num == 2)
        {
        damagePU.gameObject.SetActive(true);
        }
        if (num == 3)
        {
            defensePU.gameObject.SetActive(true);
        }

    }
    public void B()
    {
        ADManager.HealthIncrease();
    }

    /// <summary>
    /// Must run through StartCoroutine; the notice stays on for 1.3 seconds.
    /// </summary>
    public IEnumerator ShowKill()
    {
        killGO.SetActive(true);
        yield return new WaitForSeconds(1.3f);
        killGO.SetActive(false);

    }

}
