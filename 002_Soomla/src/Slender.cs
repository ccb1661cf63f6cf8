/*
 * Drives one networked melee fighter. Only the owning client stays enabled and sets up the camera,
 * HUD and pause menu. It throttles attacks by fireRate, raycasts a short punch and sends damage
 * RPCs to tagged fighters it hits. Incoming damage changes health only on the owner, and at zero
 * an object tagged Slenderman becomes a dead prefab. Update reapplies pause, blocking and speed to
 * the PlayerController each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class Slender : Photon.MonoBehaviour
{

    public int slenderHealth = 100;
    public int ID;
    public int damage;
    public float fireRate;
    public float generalSpeed;
    private float nextFireTime;
    private PlayerController vScript;
    private ImageFade redScreen;
    private GameObject pauseGO;
    private GameObject canvas;
    private GameObject standbyCam;
    private GameObject healthBar;
    private Text healthBarTxt;
    private Transform myCam;
    private Slider slider;
    private bool paused;
    private bool blocking;
    [SerializeField]
    private barScript bar;
    [SerializeField]
    private float maxVal, currentVal;
    private int punchHash = Animator.StringToHash("isPunching");
    private int blockHitHash = Animator.StringToHash("isBlockHit");
    private int hitHash = Animator.StringToHash("isHit");
    private Animator anim;
    public AudioClip swing;
    public AudioSource swingsound;
    void Awake()
    {
        // Non-owners are disabled here, so Unity skips their Start and Update; the references
        // those methods use are only found for the local player.
        if (photonView.isMine)
        {
            pauseGO = GameObject.Find("PauseGO");
            // The lookups below sit between TurnOn and TurnOff; GameObject.Find and
            // FindObjectOfType skip inactive objects, so they rely on what those messages leave
            // active.
            pauseGO.SendMessage("TurnOn");
            slider = GameObject.Find("Slider").GetComponent<Slider>();
            healthBar = FindObjectOfType<barScript>().gameObject;
         
            pauseGO.SendMessage("TurnOff");
            this.bar = FindObjectOfType<barScript>();
            Initialize();
            healthBar.SetActive(false);
        }
        else
        {
            enabled = false;
        }
    }
    void Start()
    {
        canvas = GameObject.Find("Canvas");
        anim = GetComponent<Animator>();
        myCam = gameObject.transform.FindChild("MainCamera");
        vScript = GetComponent<PlayerController>();
        redScreen = GameObject.Find("RedScreen").GetComponent<ImageFade>();
        standbyCam = GameObject.Find("StandbyCam");
        healthBarTxt = GameObject.Find("HealthTxt").GetComponent<Text>();
        
        // Only the owner reaches Start, so only its child camera, listener and GUI layer are
        // switched on; health is reset to 100 whatever the inspector holds.
        myCam.GetComponent<Camera>().enabled = true;
        myCam.GetComponent<AudioListener>().enabled = true;
        myCam.GetComponent<GUILayer>().enabled = true;
        slenderHealth = 100;
        slider.onValueChanged.AddListener(OnSliderChange);
    }
    public void FireRate()
    {
        // If the last scheduled time is more than one fireRate in the past, it is moved to just
        // before now so the check below passes.
        if (Time.time - fireRate > nextFireTime)
        {
            nextFireTime = Time.time - Time.deltaTime;
        }

        if (Time.time > nextFireTime)
        {
            Attack(); // fire a shot
            // Example with fireRate 0.5: an attack at 10.0 schedules 10.5, a call at 10.3 does
            // nothing, and a call at 10.6 attacks and schedules 11.1.
            nextFireTime = Time.time + fireRate;
        }
    }
    public void Attack()
    {

        // Local forward scaled by 2; the raycast limits reach to 3 units.
        Vector3 fwd = gameObject.transform.TransformDirection(new Vector3(0, 0, 2));
        RaycastHit hitInfo;
        photonView.RPC("Punch", PhotonTargets.All, punchHash);
        GetComponent<AudioSource>().PlayOneShot(swing);
        if (Physics.Raycast(transform.position, fwd, out hitInfo, 3))
        {

            if (hitInfo.transform.tag == "Sonic")
            {
                PhotonView hitPhotonView = hitInfo.collider.gameObject.GetComponent<PhotonView>();
                // OthersBuffered skips the sender and keeps the call for players who join later.
                hitPhotonView.RPC("RecieveDamage", PhotonTargets.OthersBuffered, damage, ID);
            }
            if (hitInfo.transform.tag == "Slenderman")
            {
                PhotonView hitPhotonView = hitInfo.collider.gameObject.GetComponent<PhotonView>();
                hitPhotonView.RPC("RecieveDamage", PhotonTargets.OthersBuffered, damage, ID);
            }
            if (hitInfo.transform.tag == "Freddy")
            {
                PhotonView hitPhotonView = hitInfo.collider.gameObject.GetComponent<PhotonView>();
                hitPhotonView.RPC("RecieveDamage", PhotonTargets.OthersBuffered, damage, ID);
            }
            if (hitInfo.transform.tag == "PH")
            {
                PhotonView hitPhotonView = hitInfo.collider.gameObject.GetComponent<PhotonView>();
                hitPhotonView.RPC("RecieveDamage", PhotonTargets.OthersBuffered, damage, ID);
            }
            if (hitInfo.transform.tag == "Jeff")
            {
                PhotonView hitPhotonView = hitInfo.collider.gameObject.GetComponent<PhotonView>();
                hitPhotonView.RPC("RecieveDamage", PhotonTargets.OthersBuffered, damage, ID);
            }
            if (hitInfo.transform.tag == "Vincent")
            {
                PhotonView hitPhotonView = hitInfo.collider.gameObject.GetComponent<PhotonView>();
                hitPhotonView.RPC("RecieveDamage", PhotonTargets.OthersBuffered, damage, ID);
            }
        }
    }
    [PunRPC]
    public void Block()
    {
        // Each call flips the state, so two calls cancel; Update reads it for animation and speed.
        blocking = !blocking;
    }
    /// <summary>
    /// The damage parameter hides the field, so the attacker's value is applied. Blocked hits cost
    /// 1 each; at 100 health and 25 damage, four unblocked hits reach 0.
    /// </summary>
    [PunRPC]
    public void RecieveDamage(int damage,int ID)
    {
        if (blocking && photonView.isMine)
        {
            photonView.RPC("BlockHit", PhotonTargets.All, blockHitHash);
            slenderHealth -= 1;
            if (slenderHealth <= 0)
            {
                SlenderDie();
            }
            return;
        }
        if(photonView.isMine)
        {
            slenderHealth -= damage;
            redScreen.Fade();
            photonView.RPC("Hit", PhotonTargets.All, hitHash);
            if (slenderHealth <= 0)
            {
                SlenderDie();
            }
        }
    }
    void SlenderDie()
    {
        if (photonView.isMine)
        {
            // Objects with any other tag stay in place when health runs out.
            if (gameObject.tag == "Slenderman")
            {
                PhotonNetwork.Instantiate("DEADSLENDERMAN", transform.position, transform.rotation, 0);
                PhotonNetwork.Destroy( gameObject);
            }
        }
    }
	void Update ()
    {
        if (slenderHealth < 0)
        {
            slenderHealth = 0;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            paused = !paused;
        }
        // The pause state is reapplied every frame, resending TurnOn or TurnOff and toggling
        // movement input.
        if (paused == true)
        {
            pauseGO.SendMessage("TurnOn");
            vScript.enabled = false;
        }
        else
        {
            pauseGO.SendMessage("TurnOff");
            vScript.enabled = true;
        }
        if (blocking)
        {
            anim.SetBool("isBlocking", true);
            generalSpeed = 0;
            vScript.b = true;
        }
        else
        {
            anim.SetBool("isBlocking", false);
            generalSpeed = 0.1f;
            vScript.b = false;
        }
        healthBarTxt.text = slenderHealth.ToString();
        bar.CurrentVal = slenderHealth;
        // generalSpeed is overwritten above each frame, so these speeds are 0 while blocking and
        // 0.1 otherwise.
        vScript.forwardSpeed = generalSpeed;
        vScript.backwardSpeed = generalSpeed;
        vScript.sidestepSpeed = generalSpeed;
    }
    public void OnSliderChange(float val)
    {
        // The passed value is ignored; the slider's own value sets both sensitivities.
        vScript.xSensitivity = slider.value;
        vScript.ySensitivity = slider.value;
    }
    public float CurrentVal
    {
        set
        {
            // Clamped to between 0 and maxVal, so Initialize sets MaxVal first.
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
    public void Initialize()
    {
        this.MaxVal = maxVal;
        this.CurrentVal = currentVal;
    }
}
