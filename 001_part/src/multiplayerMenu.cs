/*
 * Drives a menu of nested screens as a state machine. Eleven bool flags name the current screen,
 * and one GameObject per screen holds its root. One array per target lists the objects hidden when
 * moving forward to it. Each public method, usable as a button handler, does nothing unless its
 * source flag is set; otherwise it plays a cue, swaps which objects are active and rewrites every
 * flag. Main leads to fight, store, custom and free; fight leads to basic; basic leads to store,
 * power, character and the three join screens; store leads to free.
 */
using UnityEngine;

[System.Serializable]
public class multiplayerMenu : MonoBehaviour {

public AudioClip sound;
public float time;
/// <summary>
/// Starts as the only true flag; every transition below reassigns all eleven, so after any
/// successful call exactly one is true.
/// </summary>
public bool mainScreen = true;
public bool fightScreen = false;
public bool basicScreen = false;
public bool storeScreen = false;
public bool customScreen = false;
public bool freeScreen = false;
public bool powerScreen = false;
public bool customfromScreen = false;
public bool pizzaScreen = false;
public bool churchScreen = false;
public bool woodsScreen = false;
/// <summary>
/// Root object of each screen, in the same order as the flags above; Go methods show the target's
/// root, Leave methods hide the current one and show its parent's.
/// </summary>
public GameObject msGO;
public GameObject fsGO;
public GameObject bsGO;
public GameObject stsGO;
public GameObject cusGO;
public GameObject frsGO;
public GameObject psGO;
public GameObject cufGO;
public GameObject pisGO;
public GameObject chusGO;
public GameObject wosGO;
/// <summary>
/// Objects hidden by the Go method for the matching screen before its root is shown; forward moves
/// hide nothing else, so whatever should vanish must be listed here. _SS serves both store entries
/// and _FRS both free entries.
/// </summary>
public GameObject[] _FS;
public GameObject[] _BS;
public GameObject[] _SS;
public GameObject[] _CUS;
public GameObject[] _FRS;
public GameObject[] _PS;
public GameObject[] _CUFS;
public GameObject[] _PIZS;
public GameObject[] _CHUS;
public GameObject[] _WOS;
/// <summary>
/// audioSource plays the forward and back cues; audioSource2 only plays moneysound when the free
/// screen opens, so both can sound at once.
/// </summary>
public AudioSource audioSource;
public AudioSource audioSource2;
public AudioClip forwardNoise;
public AudioClip backNoise;
public AudioClip moneysound;

/// <summary>
/// Loads the scene named Menu regardless of the flags, with no cue and no flag change.
/// </summary>
public void GoToMainMenu () {
	Application.LoadLevel("Menu");
}

public void GoToFightScreen () {
	// Every method repeats this guard on its source flag: from any other screen the call is
	// ignored with no sound.
	if (mainScreen){
	    // Hiding runs first; a null or destroyed entry throws here, before any flag changes, so
	    // the state stays on main.
	    for(int i = 0; i < _FS.Length; i ++){
		_FS[i].SetActive(false);
	    }

		// Activated after the loop, so the target still shows even if fsGO is itself listed in
		// _FS; an empty array hides nothing.
		fsGO.SetActive(true);
		audioSource.PlayOneShot(forwardNoise);
		mainScreen = false;
		fightScreen = true;
		basicScreen = false;
		storeScreen = false;
		customScreen = false;
		freeScreen = false;
		powerScreen = false;
		customfromScreen = false;
		pizzaScreen = false;
		churchScreen = false;
		woodsScreen = false;
	}
}

public void GoToBasicScreen () {
	if (fightScreen){
	    for(int i = 0; i < _BS.Length; i ++){
		_BS[i].SetActive(false);
	    }
	    
		audioSource.PlayOneShot(forwardNoise);
		bsGO.SetActive(true);
		mainScreen = false;
		fightScreen = false;
		basicScreen = true;
		storeScreen = false;
		customScreen = false;
		freeScreen = false;
		powerScreen = false;
		customfromScreen = false;
		pizzaScreen = false;
		churchScreen = false;
		woodsScreen = false;
		// SendMessage reaches components on this same GameObject with a NameUpdate method, and by
		// default logs an error if none has one; it runs after the flags change, so a receiver
		// sees basicScreen set.
		SendMessage("NameUpdate");
	}
}

/// <summary>
/// Opens the same store screen as GoToStoreScreen but from basic; LeaveStoreScreen always shows
/// msGO, so backing out from here lands on main.
/// </summary>
public void GoToStorefromScreen () {
	if (basicScreen){
	    for(int i = 0; i < _SS.Length; i ++){
		_SS[i].SetActive(false);
	    }
	    
		audioSource.PlayOneShot(forwardNoise);
		stsGO.SetActive(true);
		mainScreen = false;
		fightScreen = false;
		basicScreen = false;
		storeScreen = true;
		customScreen = false;
		freeScreen = false;
		powerScreen = false;
		customfromScreen = false;
		pizzaScreen = false;
		churchScreen = false;
		woodsScreen = false;
	}
}

public void GoToPizzaJoinScreen () {
	if (basicScreen){
	    for(int i = 0; i < _PIZS.Length; i ++){
		_PIZS[i].SetActive(false);
	    }
	    
		audioSource.PlayOneShot(forwardNoise);
		pisGO.SetActive(true);
		mainScreen = false;
		fightScreen = false;
		basicScreen = false;
		storeScreen = false;
		customScreen = false;
		freeScreen = false;
		powerScreen = false;
		customfromScreen = false;
		pizzaScreen = true;
		churchScreen = false;
		woodsScreen = false;
		// SendMessageUpwards calls Pizza on this object and its ancestors after the flags are
		// switched; the church and woods entries do the same with Church and Woods.
		SendMessageUpwards("Pizza");
	}
}

public void GoToChurchJoinScreen () {
	if (basicScreen){
	    for(int i = 0; i < _CHUS.Length; i ++){
		_CHUS[i].SetActive(false);
	    }
	    
		audioSource.PlayOneShot(forwardNoise);
		chusGO.SetActive(true);
		mainScreen = false;
		fightScreen = false;
		basicScreen = false;
		storeScreen = false;
		customScreen = false;
		freeScreen = false;
		powerScreen = false;
		customfromScreen = false;
		pizzaScreen = false;
		churchScreen = true;
		woodsScreen = false;
	    SendMessageUpwards("Church");
	}
}

public void GoToWoodsJoinScreen () {
	if (basicScreen){
	    for(int i = 0; i < _WOS.Length; i ++){
		_WOS[i].SetActive(false);
	    }
	    
		audioSource.PlayOneShot(forwardNoise);
		wosGO.SetActive(true);
		mainScreen = false;
		fightScreen = false;
		basicScreen = false;
		storeScreen = false;
		customScreen = false;
		freeScreen = false;
		powerScreen = false;
		customfromScreen = false;
		pizzaScreen = false;
		churchScreen = false;
		woodsScreen = true;
		SendMessageUpwards("Woods");
	}
}

public void GoToStoreScreen () {
	if (mainScreen){
	    for(int i = 0; i < _SS.Length; i ++){
		_SS[i].SetActive(false);
	    }
	    
		audioSource.PlayOneShot(forwardNoise);
		stsGO.SetActive(true);
		mainScreen = false;
		fightScreen = false;
		basicScreen = false;
		storeScreen = true;
		customScreen = false;
		freeScreen = false;
		powerScreen = false;
		customfromScreen = false;
		pizzaScreen = false;
		churchScreen = false;
		woodsScreen = false;
	}
}

/// <summary>
/// Reachable only from store; like GoToFreeScreen it also plays moneysound on audioSource2.
/// </summary>
public void GoToFreefromScreen () {
	if (storeScreen){
	    for(int i = 0; i < _FRS.Length; i ++){
		_FRS[i].SetActive(false);
	    }
	    
		audioSource.PlayOneShot(forwardNoise);
		audioSource2.PlayOneShot(moneysound);
		frsGO.SetActive(true);
		mainScreen = false;
		fightScreen = false;
		basicScreen = false;
		storeScreen = false;
		customScreen = false;
		freeScreen = true;
		powerScreen = false;
		customfromScreen = false;
		pizzaScreen = false;
		churchScreen = false;
		woodsScreen = false;
	}
}

/// <summary>
/// Sets customfromScreen, not customScreen, so only LeaveFromCharacterScreen returns from this
/// screen, and it returns to basic.
/// </summary>
public void GoToCharacterFromBasicScreen () {
	if (basicScreen){
	    for(int i = 0; i < _CUFS.Length; i ++){
		_CUFS[i].SetActive(false);
	    }
	    
		audioSource.PlayOneShot(forwardNoise);
		cufGO.SetActive(true);
		mainScreen = false;
		fightScreen = false;
		basicScreen = false;
		storeScreen = false;
		customScreen = false;
		freeScreen = false;
		powerScreen = false;
		customfromScreen = true;
		pizzaScreen = false;
		churchScreen = false;
		woodsScreen = false;
	}
}

public void GoToCustomScreen () {
	if (mainScreen){
	    for(int i = 0; i < _CUS.Length; i ++){
		_CUS[i].SetActive(false);
	    }
	    
		audioSource.PlayOneShot(forwardNoise);
		cusGO.SetActive(true);
		mainScreen = false;
		fightScreen = false;
		basicScreen = false;
		storeScreen = false;
		customScreen = true;
		freeScreen = false;
		powerScreen = false;
		customfromScreen = false;
		pizzaScreen = false;
		churchScreen = false;
		woodsScreen = false;
	}
}

public void GoToFreeScreen () {
	if (mainScreen){
	    for(int i = 0; i < _FRS.Length; i ++){
		_FRS[i].SetActive(false);
	    }
	    
		audioSource.PlayOneShot(forwardNoise);
		audioSource2.PlayOneShot(moneysound);
		frsGO.SetActive(true);
		mainScreen = false;
		fightScreen = false;
		basicScreen = false;
		storeScreen = false;
		customScreen = false;
		freeScreen = true;
		powerScreen = false;
		customfromScreen = false;
		pizzaScreen = false;
		churchScreen = false;
		woodsScreen = false;
	}
}

/// <summary>
/// Power is a child of basic; LeavePowerScreen restores bsGO rather than the main screen.
/// </summary>
public void GoToPowerScreen () {
	if (basicScreen){
	    for(int i = 0; i < _PS.Length; i ++){
		_PS[i].SetActive(false);
	    }
	    
		audioSource.PlayOneShot(forwardNoise);
		psGO.SetActive(true);
		mainScreen = false;
		fightScreen = false;
		basicScreen = false;
		storeScreen = false;
		customScreen = false;
		freeScreen = false;
		powerScreen = true;
		customfromScreen = false;
		pizzaScreen = false;
		churchScreen = false;
		woodsScreen = false;
	}
}

/// <summary>
/// Back moves skip the arrays: they play backNoise, hide the current root and show the parent's
/// root, so objects hidden by the forward array stay hidden unless they are that parent root.
/// </summary>
public void LeaveFightScreen () {
	if (fightScreen){
	    audioSource.PlayOneShot(backNoise);
	    msGO.SetActive(true);
	    fsGO.SetActive(false);
	    mainScreen = true;
	    fightScreen = false;
	    basicScreen = false;
	    storeScreen = false;
	    customScreen = false;
	    freeScreen = false;
	    powerScreen = false;
	    customfromScreen = false;
	    pizzaScreen = false;
	    churchScreen = false;
	    woodsScreen = false;
	}
}

public void LeaveStoreScreen () {
	if (storeScreen){
	    audioSource.PlayOneShot(backNoise);
	    msGO.SetActive(true);
	    stsGO.SetActive(false);
	    mainScreen = true;
	    fightScreen = false;
	    basicScreen = false;
	    storeScreen = false;
	    customScreen = false;
	    freeScreen = false;
	    powerScreen = false;
	    customfromScreen = false;
	    pizzaScreen = false;
	    churchScreen = false;
	    woodsScreen = false;
	}
}

public void LeaveCustomScreen () {
	if (customScreen){
	    audioSource.PlayOneShot(backNoise);
	    msGO.SetActive(true);
	    cusGO.SetActive(false);
	    mainScreen = true;
	    fightScreen = false;
	    basicScreen = false;
	    storeScreen = false;
	    customScreen = false;
	    freeScreen = false;
	    powerScreen = false;
	    customfromScreen = false;
	    pizzaScreen = false;
	    churchScreen = false;
	    woodsScreen = false;
	}
}

/// <summary>
/// Always lands on main, whichever entry opened free; e.g. main, store, free, then back gives main,
/// skipping store.
/// </summary>
public void LeaveFreeScreen () {
	if (freeScreen){
	    audioSource.PlayOneShot(backNoise);
	    frsGO.SetActive(false);
	    msGO.SetActive(true);
	    mainScreen = true;
	    fightScreen = false;
	    basicScreen = false;
	    storeScreen = false;
	    customScreen = false;
	    freeScreen = false;
	    powerScreen = false;
	    customfromScreen = false;
	    pizzaScreen = false;
	    churchScreen = false;
	    woodsScreen = false;
	}
}

public void LeavePowerScreen () {
	if (powerScreen){
	    audioSource.PlayOneShot(backNoise);
	    psGO.SetActive(false);
	    bsGO.SetActive(true);
	    mainScreen = false;
	    fightScreen = false;
	    basicScreen = true;
	    storeScreen = false;
	    customScreen = false;
	    freeScreen = false;
	    powerScreen = false;
	    customfromScreen = false;
	    pizzaScreen = false;
	    churchScreen = false;
	    woodsScreen = false;
	}
}

/// <summary>
/// Basic returns to fight, so from a join screen two back steps reach fight and a third reaches
/// main.
/// </summary>
public void LeaveBasicScreen () {
	if (basicScreen){
	    audioSource.PlayOneShot(backNoise);
	    bsGO.SetActive(false);
	    fsGO.SetActive(true);
	    mainScreen = false;
	    fightScreen = true;
	    basicScreen = false;
	    storeScreen = false;
	    customScreen = false;
	    freeScreen = false;
	    powerScreen = false;
	    customfromScreen = false;
	    pizzaScreen = false;
	    churchScreen = false;
	    woodsScreen = false;
	}
}

public void LeaveFromCharacterScreen () {
	if (customfromScreen){
	    audioSource.PlayOneShot(backNoise);
	    cufGO.SetActive(false);
	    bsGO.SetActive(true);
	    mainScreen = false;
	    fightScreen = false;
	    basicScreen = true;
	    storeScreen = false;
	    customScreen = false;
	    freeScreen = false;
	    powerScreen = false;
	    customfromScreen = false;
	    pizzaScreen = false;
	    churchScreen = false;
	    woodsScreen = false;
	}
}

/// <summary>
/// Sends DestroyButtons with 1 to this object's components before hiding pisGO; the church exit
/// sends no such message.
/// </summary>
public void LeaveFromPizzaScreen () {
	if (pizzaScreen){
	    audioSource.PlayOneShot(backNoise);
	    SendMessage("DestroyButtons", 1);
	    pisGO.SetActive(false);
	    bsGO.SetActive(true);
	    mainScreen = false;
	    fightScreen = false;
	    basicScreen = true;
	    storeScreen = false;
	    customScreen = false;
	    freeScreen = false;
	    powerScreen = false;
	    customfromScreen = false;
	    pizzaScreen = false;
	    churchScreen = false;
	    woodsScreen = false;
	}
}

public void LeaveFromChurchJoinScreen () {
	if (churchScreen){
	    audioSource.PlayOneShot(backNoise);
	    chusGO.SetActive(false);
	    bsGO.SetActive(true);
	    mainScreen = false;
	    fightScreen = false;
	    basicScreen = true;
	    storeScreen = false;
	    customScreen = false;
	    freeScreen = false;
	    powerScreen = false;
	    customfromScreen = false;
	    pizzaScreen = false;
	    churchScreen = false;
	    woodsScreen = false;
	}
}

public void LeaveFromWoodsJoinScreen () {
	if (woodsScreen){
	    audioSource.PlayOneShot(backNoise);
	    // Same as the pizza exit but passes 2 to DestroyButtons.
	    SendMessage("DestroyButtons", 2);
	    wosGO.SetActive(false);
	    bsGO.SetActive(true);
	    mainScreen = false;
	    fightScreen = false;
	    basicScreen = true;
	    storeScreen = false;
	    customScreen = false;
	    freeScreen = false;
	    powerScreen = false;
	    customfromScreen = false;
	    pizzaScreen = false;
	    churchScreen = false;
	    woodsScreen = false;
	}
}
}
