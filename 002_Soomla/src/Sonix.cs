/*
 * Handles health, melee and blocking for one networked character. The owner's copy finds the
 * shared UI and attacks with a raycast that sends damage RPCs to tagged characters. It applies
 * incoming damage and, every frame, drives the PlayerController's speeds, pause state and health
 * bar. Copies on other clients disable themselves in Awake, so only the owner runs Start and
 * Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sonix : Photon.MonoBehaviour
{


    [SerializeField]
    public barScript bar;
    [SerializeField]
    private float maxVal;
    [SerializeField]
    private float currentVal;

    public int ID;
    public int sonixHealth = 100;
    public int damage;

    public float fireRate;
    public float generalSpeed;
    private float nextFireTime;

    private PlayerController sxScript;
    private ImageFade redScreen;

   

    private GameObject pauseGO;
    private GameObject canvas;
    private GameObject healthBar;
    private GameObject standbyCam;

    private Transform myCam;

    private Text healthBarTxt;

    private Slider slider;

    private Animator anim;


    private bool paused;
    private bool blocking;
    public AudioClip swing;
    public AudioSource swingsound;

    int punchHash = Animator.StringToHash("isPunching");
    int blockHitHash = Animator.StringToHash("isBlockHit");
    int hitHash = Animator.StringToHash("isHit");
    


    void Awake()
    {
        if (photonView.isMine)
        {
            // GameObject.Find and FindObjectOfType skip inactive objects, so the pause UI is
            // switched on while the slider and health bar are looked up.
            pauseGO = GameObject.Find("PauseGO");
            pauseGO.SendMessage("TurnOn");
            slider = GameObject.Find("Slider").GetComponent<Slider>();

            healthBar = FindObjectOfType<barScript>().gameObject;
            pauseGO.SendMessage("TurnOff");

            bar = FindObjectOfType<barScript>();
            // Initialize writes into the bar found just above, so it must follow that lookup.
            Initialize();
            healthBar.SetActive(false);
        }
        else
        {
            // Because this script is disabled in Awake, it never gets Start or Update here, so the
            // owner-only lookups above are enough.
            enabled = false;
        }

    }

    // Use this for initialization
    void Start() {
        canvas = GameObject.Find("Canvas");

        anim = GetComponent<Animator>();
        myCam = gameObject.transform.FindChild("Camera");
        sxScript = GetComponent<PlayerController>();
        
        redScreen = GameObject.Find("RedScreen").GetComponent<ImageFade>();
        standbyCam = GameObject.Find("StandbyCam");
        healthBarTxt = GameObject.Find("HealthTxt").GetComponent<Text>();
        

        myCam.GetComponent<Camera>().enabled = true;
        myCam.GetComponent<AudioListener>().enabled = true;
        myCam.GetComponent<GUILayer>().enabled = true;

        sonixHealth = 100;
        slider.onValueChanged.AddListener(OnSliderChange);

    }

    public void FireRate()
    {
        // Same throttle as in Run: after an idle gap longer than fireRate the attack fires at
        // once; with fireRate 1 and an attack at 5.0, the next can come after 6.0.
        if ((Time.time - fireRate) > nextFireTime)
        {
            nextFireTime = (Time.time - Time.deltaTime);
        }
        if (Time.time > nextFireTime)
        {
            Attack();//call our fire funciton
            nextFireTime = Time.time + fireRate;
        }
    }

    public void Attack()
    {
        // The local forward direction is turned into world space; the 3-unit maximum below, not
        // this vector's length, limits the reach.
        Vector3 fwd = gameObject.transform.TransformDirection(new Vector3(0, 0, 2));
        RaycastHit hit;

        // The punch animation and swing sound play whether or not anything is hit.
        photonView.RPC("Punch", PhotonTargets.All, punchHash);

        GetComponent<AudioSource>().PlayOneShot(swing);
        // A hit on an object carrying any of the six listed tags sends it this damage and ID,
        // buffered for all clients.
        if (Physics.Raycast(this.transform.position, fwd, out hit, 3f))
        {
            if (hit.transform.tag == "Sonic")
            {
                PhotonView thePV = hit.collider.gameObject.GetComponent<PhotonView>();
                thePV.RPC("RecieveDamage", PhotonTargets.AllBuffered, damage, ID);
            }
            if (hit.transform.tag == "Slenderman")
            {
                PhotonView thePV = hit.collider.gameObject.GetComponent<PhotonView>();
                thePV.RPC("RecieveDamage", PhotonTargets.AllBuffered, damage, ID);
            }
            if (hit.transform.tag == "Freddy")
            {
                PhotonView thePV = hit.collider.gameObject.GetComponent<PhotonView>();
                thePV.RPC("RecieveDamage", PhotonTargets.AllBuffered, damage, ID);
            }
            if (hit.transform.tag == "PH")
            {
                PhotonView thePV = hit.collider.gameObject.GetComponent<PhotonView>();
                thePV.RPC("RecieveDamage", PhotonTargets.AllBuffered, damage, ID);
            }
            if (hit.transform.tag == "Jeff")
            {
                PhotonView thePV = hit.collider.gameObject.GetComponent<PhotonView>();
                thePV.RPC("RecieveDamage", PhotonTargets.AllBuffered, damage, ID);
            }
            if (hit.transform.tag == "Vincent")
            {
                PhotonView thePV = hit.collider.gameObject.GetComponent<PhotonView>();
                thePV.RPC("RecieveDamage", PhotonTargets.AllBuffered, damage, ID);
            }

        }
    }
    [PunRPC]
    public void RecieveDamage(int damage, int ID)
    {
        // The RPC arrives on every client, but only the owner's copy changes health. Blocking
        // replaces the damage with a flat 3 and plays a block animation instead of the red screen.
        if (blocking && photonView.isMine)
        {
            photonView.RPC("BlockHit", PhotonTargets.All, blockHitHash);
            sonixHealth = sonixHealth - 3;
            if (sonixHealth <= 0)
            {
                SonixDie();
            }
        }
        else
        {
            if (photonView.isMine)
            {
                // Uses the parameter, not the field; with health 10 and damage 15, health becomes
                // -5 and the character dies.
                sonixHealth = sonixHealth - damage;
                redScreen.Fade();
                photonView.RPC("Hit", PhotonTargets.All, hitHash);
                if (sonixHealth <= 0)
                {
                    SonixDie();
                    
                   

                }
            }
        }
    }
    /// <summary>
    /// Swaps this character for a dead-body prefab at the same position and rotation, but only when
    /// its tag matches the one checked.
    /// </summary>
    void SonixDie()
    {
        if (photonView.isMine)
        {
            if (gameObject.tag == "Sonic")
            {
                PhotonNetwork.Instantiate("DEADSONIX", transform.position, transform.rotation, 0);

                PhotonNetwork.Destroy(gameObject);

              
            }
          
        }
    }
    // Update is called once per frame
    void Update() {
        healthBarTxt.text = sonixHealth.ToString();

        // Escape toggles pause; while paused, the pause UI is shown and the movement controller is
        // disabled.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            paused = !paused;
        }

        if (paused == true)
        {
            pauseGO.SendMessage("TurnOn");
            sxScript.enabled = false;
        }
        else
        {
            pauseGO.SendMessage("TurnOff");
            sxScript.enabled = true;
        }

        // Blocking stops movement and sets b, which makes Run send NotRun.
        if (blocking)
        {

            anim.SetBool("isBlocking", true);
            generalSpeed = 0;
            sxScript.b = true;
        }
        else
        {
            anim.SetBool("isBlocking", false);
            generalSpeed = 0.1f;
            sxScript.b = false;
        }

        if (sonixHealth < 0)
        {
            sonixHealth = 0;
        }


        bar.CurrentVal = sonixHealth;

        // Written every frame, so these override any speeds the controller was given; when not
        // blocking, all three become 0.1.
        sxScript.forwardSpeed = generalSpeed;
        sxScript.backwardSpeed = generalSpeed;
        sxScript.sidestepSpeed = generalSpeed;


    }

    public void OnSliderChange(float val)
    {
        // Reads slider.value, which matches val, and applies the same value to both axes.
        sxScript.xSensitivity = slider.value;
        sxScript.ySensitivity = slider.value;
    }

    [PunRPC]
    public void Block()
    {
        // Each call flips the state, so two calls end where they began.
        blocking = !blocking;
    }


    public float CurrentVal
    {
        get
        {
            return currentVal;
        }
        set
        {
            // Clamped into 0 to maxVal and mirrored to the bar; with maxVal 100, setting 120
            // stores 100.
            this.currentVal = Mathf.Clamp(value, 0, maxVal);
            this.bar.Value = currentVal;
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
            this.maxVal = value;
            this.bar.MaxValue = maxVal;
        }
    }
    public void Initialize()
    {
        // Runs both setters on the serialized values so the bar receives them, with the maximum
        // first.
        this.MaxVal = maxVal;
        this.CurrentVal = currentVal;
    }
}
