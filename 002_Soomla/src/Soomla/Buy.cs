/*
 * Handles store buttons and in-match boosts through Soomla's StoreInventory. Character buttons
 * start a market purchase, or pick that character through the MULTIPLAYERSERVER component once the
 * good is owned. Pack buttons buy currency packs, and three coroutines spend souls on boosts.
 * Start caches the souls and spirits balances, but each boost rereads the souls balance before
 * spending.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Soomla.Store;
using System.Collections.Generic;


namespace Soomla
{


    [RequireComponent(typeof(AudioSource))]
    public class Buy : MonoBehaviour
    {
        MULTIPLAYERSERVER script;

        public GameObject healthI;
        public GameObject damageI;
        public GameObject defenseI;
        int souls;
        int spirits;

        public AudioClip healthIconSound;
        public AudioClip damageIconSound;
        public AudioClip defendIconSound;
        public AudioClip moneySound;
        public AudioClip err;
        public AudioSource audiosourceX;

        // Use this for initialization
        void Start()
        {
            // MULTIPLAYERSERVER must sit on the same GameObject; otherwise script is null and
            // choosing an owned character throws.
            script = GetComponent<MULTIPLAYERSERVER>();
            souls = StoreInventory.GetItemBalance(ClashIStoreAssets.SOULS.ItemId);
            spirits = StoreInventory.GetItemBalance(ClashIStoreAssets.SPIRITS.ItemId);
        }
        public void BuySonixMoney()
        {
            int sonic = StoreInventory.GetItemBalance(ClashIStoreAssets.SONIC_.ItemId);
            // A lifetime good's balance is 0 until it is bought. The first tap therefore starts
            // the Sonic purchase, and a tap after the purchase selects character 3.
            if (sonic <= 0)
            {
                StoreInventory.BuyItem(ClashIStoreAssets.SONIC_.ItemId);
            }
            else
            {
                script.ChoosePlayer(3);
            }
        }
        public void BuySonixSouls()
        {

        }
        public void BuyVincentMoney()
        {
            int vincent = StoreInventory.GetItemBalance(ClashIStoreAssets.VINCENT_.ItemId);
            if (vincent <= 0)
            {
                // Same flow as Sonic, with character 6 picked once Vincent is owned.
                StoreInventory.BuyItem(ClashIStoreAssets.VINCENT_.ItemId);
            }
            else
            {
                script.ChoosePlayer(6);
            }
        }
        public void BuyVincentSouls()
        {

        }
        public void Buy9Souls()
        {
            // Each pack button only starts the market purchase of its pack; none of them touches
            // the cached souls or spirits fields.
            StoreInventory.BuyItem(ClashIStoreAssets.NINE_SOULS.ItemId);
        }
        public void Buy27Souls()
        {
            StoreInventory.BuyItem(ClashIStoreAssets.TWENTYSEVEN_SOULS.ItemId);
        }
        public void Buy48Souls()
        {
            StoreInventory.BuyItem(ClashIStoreAssets.FORTYEIGHT_SOULS.ItemId);
        }
        public void Buy100Souls()
        {
            StoreInventory.BuyItem(ClashIStoreAssets.ONEHUNDRED_SOULS.ItemId);
        }
        public void Buy250Souls()
        {
            StoreInventory.BuyItem(ClashIStoreAssets.TWOHUNDREDFIFTY_SOULS.ItemId);
        }
        public void Buy15Spirits()
        {
            StoreInventory.BuyItem(ClashIStoreAssets.SPIRITS_15.ItemId);
        }
        public void Buy45Spirits()
        {
            StoreInventory.BuyItem(ClashIStoreAssets.SPIRITS_45.ItemId);
        }
        public void Buy80Spirits()
        {
            StoreInventory.BuyItem(ClashIStoreAssets.SPIRITS_80.ItemId);
        }
        public void Buy165Spirits()
        {
            StoreInventory.BuyItem(ClashIStoreAssets.SPIRITS_165.ItemId);
        }
        public void Buy335Spirits()
        {
            StoreInventory.BuyItem(ClashIStoreAssets.SPIRITS_335.ItemId);
        }
        // AdManager Scripts
        public IEnumerator HealthTest()
        {
            // The boosts are coroutines and run only when started with StartCoroutine. Each costs
            // 2 souls: with 1 soul, the error clip plays and nothing is spent; with 5 souls, 2 are
            // taken, leaving 3.
            souls = StoreInventory.GetItemBalance(ClashIStoreAssets.SOULS.ItemId);
            if (souls < 2)
            {
                print("less than 2");
                audiosourceX.PlayOneShot(err);
            }
            else
            {
                StoreInventory.TakeItem(ClashIStoreAssets.SOULS.ItemId, 2);
                ADManager.HealthIncrease();
                audiosourceX.PlayOneShot(healthIconSound);
                healthI.SetActive(true);
                // The icon stays visible for 1.2 seconds of scaled game time, then is hidden.
                yield return new WaitForSeconds(1.2f);
                healthI.SetActive(false);
            }
        }
        public IEnumerator DamageTest()
        {
            // Same rule as HealthTest, applied to the damage boost and its icon.
            souls = StoreInventory.GetItemBalance(ClashIStoreAssets.SOULS.ItemId);
            if (souls < 2)
            {
                audiosourceX.PlayOneShot(err);
            }
            else
            {
                StoreInventory.TakeItem(ClashIStoreAssets.SOULS.ItemId, 2);
                ADManager.DamageIncrease();
                audiosourceX.PlayOneShot(damageIconSound);
                damageI.SetActive(true);
                yield return new WaitForSeconds(1.2f);
                damageI.SetActive(false);
            }
        }
        public IEnumerator DefenseTest()
        {
            // Same rule again, for the defense boost.
            souls = StoreInventory.GetItemBalance(ClashIStoreAssets.SOULS.ItemId);
            if (souls < 2)
            {
                audiosourceX.PlayOneShot(err);
            }
            else
            {
                StoreInventory.TakeItem(ClashIStoreAssets.SOULS.ItemId, 2);
                ADManager.DefenseIncrease();
                audiosourceX.PlayOneShot(defendIconSound);
                defenseI.SetActive(true);
                yield return new WaitForSeconds(1.2f);
                defenseI.SetActive(false);
            }
        }
    }
}
