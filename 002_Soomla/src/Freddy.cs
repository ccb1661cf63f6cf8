/*
 * Runs one networked fighter. On the owning client it wires up the pause menu, the sensitivity
 * slider and the health bar, gates and performs raycast punches, and applies incoming damage;
 * copies on other clients disable themselves in Awake. Attack sends a RecieveDamage RPC to any
 * fighter with one of the listed tags that the ray meets. That target's RecieveDamage lowers
 * health only on the client that owns it, plays hit or block-hit animations on every client
 * through RPCs, and calls FreddyDie once health runs out. Each frame, Update copies pause state,
 * blocking and health onto the menus, the health bar and the PlayerController's speeds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Freddy : Photon.MonoBehaviour
{
    public int freddyHealth = 100;
    public int ID;

    /// <summary>
    /// These Animator parameter hashes are sent as RPC arguments, so the receiving handlers set
    /// triggers by integer rather than by name.
    /// </summary>
    private int punchHash = Animator.StringToHash("isPunching");
    private int blockHitHash = Animator.StringToHash("isBlockHit");
    private int hitHash = Animator.StringToHash("isHit");

    private PlayerController fScript;
    private ImageFade redScreen;

    GameObject pauseGO;
    GameObject canvas;
    GameObject standbyCam;
    GameObject spwn;
    GameObject healthBar;
    GameObject GO;

    BaseEventData eventData;

    Rigidbody myRigidbody;

    public int damage;

    Transform myCam;
    Transform shootPos;

    private Slider slider;

    private Animator anim;

    public float fireRate;
    /// <summary>
    /// Earliest Time.time at which FireRate lets the next punch through.
    /// </summary>
    private float nextFireTime;

    Text healthBarTxt;

    bool paused;

    public bool blocking;

    public float generalSpeed;

    /// <summary>
    /// Serialized health-bar settings. Initialize pushes maxVal and currentVal into bar through the
    /// property setters.
    /// </summary>
    [SerializeField] private barScript bar;
    [SerializeField] private float maxVal;
    [SerializeField] private float currentVal;

    public AudioClip swing;
    public AudioSource swingsound;
    
    void Awake()
    {
        // Only the owning client keeps this component enabled. Unity skips Start and Update on
        // disabled components, so for remote copies they never run.
        if (photonView.isMine == true)
        {
            // GameObject.Find and FindObjectOfType skip inactive objects, so the pause menu is
            // active only while these lookups run and is switched off again afterwards.
            pauseGO = GameObject.Find("PauseGO");
            pauseGO.SendMessage("TurnOn");
            slider = GameObject.Find("Slider").GetComponent<Slider>();
            healthBar = FindObjectOfType<barScript>().gameObject;
            pauseGO.SendMessage("TurnOff");
            bar = FindObjectOfType<barScript>();
            Initialize();
            // The bar object is hidden only after Initialize has pushed its starting values into
            // it.
            healthBar.SetActive(false);
        }
        else
        {
            enabled = false;
        }
    }
    void Start()
    {
        GO = GameObject.Find("GO");
        anim = GetComponent<Animator>();
        myCam = gameObject.transform.FindChild("fredxCamera");
        canvas = GameObject.Find("Canvas");
        fScript = GetComponent<PlayerController>();
        shootPos = gameObject.transform.FindChild("ShootPos");
        redScreen = GameObject.Find("RedScreen").GetComponent<ImageFade>();
        standbyCam = GameObject.Find("StandbyCam");
        myRigidbody = GetComponent<Rigidbody>();
        healthBarTxt = GameObject.Find("HealthTxt").GetComponent<Text>();
        // This runs only on the owner, so each client renders and listens through its own
        // fighter's camera.
        myCam.GetComponent<Camera>().enabled = true;
        myCam.GetComponent<AudioListener>().enabled = true;
        myCam.GetComponent<GUILayer>().enabled = true;
        // Health starts at 100 whatever value the inspector holds.
        freddyHealth = 100;
        slider.onValueChanged.AddListener(OnSliderChange);
    }
    public void FireRate()
    {

        if (photonView.isMine)
        {
            // A punch goes through only once Time.time has passed nextFireTime, and each punch
            // pushes nextFireTime fireRate seconds ahead. With fireRate 0.5, a call at 10.0
            // attacks and sets 10.5, a call at 10.3 is rejected, and a call at 10.6 attacks and
            // sets 11.1.
            if (Time.time - fireRate > nextFireTime)
                nextFireTime = Time.time - Time.deltaTime;

            if (Time.time > nextFireTime)
            {
                Attack();
                nextFireTime = Time.time + fireRate;
            }
        }
    }

    public void Attack()
          {
        // The ray follows this fighter's local forward axis, converted to world space.
        Vector3 dir = gameObject.transform.TransformDirection(new Vector3(0, 0, 2));
        RaycastHit hit;

        

        // The punch animation and swing sound play whether or not the ray hits anything, and the
        // RPC reaches every client, this one included.
        photonView.RPC("Punch", PhotonTargets.All, punchHash);
        GetComponent<AudioSource>().PlayOneShot(swing);
        
        // The ray starts at the ShootPos child and reaches 3 units. Only a hit object carrying one
        // of the listed tags is damaged, through an AllBuffered RPC on the hit collider's
        // PhotonView.
        if (Physics.Raycast(shootPos.position, dir, out hit, 3f))
        {
            if(hit.transform.tag == "Sonic")
            {
                PhotonView pView = hit.collider.gameObject.GetComponent<PhotonView>();

                pView.RPC("RecieveDamage", PhotonTargets.AllBuffered, damage, PhotonNetwork.player);
            }

            if (hit.transform.tag == "Slenderman")
            {
                PhotonView pView = hit.collider.gameObject.GetComponent<PhotonView>();

                pView.RPC("RecieveDamage", PhotonTargets.AllBuffered, damage, PhotonNetwork.player);
            }

            if (hit.transform.tag == "Freddy")
            {
                PhotonView pView = hit.collider.gameObject.GetComponent<PhotonView>();

                pView.RPC("RecieveDamage", PhotonTargets.AllBuffered, damage, PhotonNetwork.player);
            }

            if (hit.transform.tag == "PH")
            {
                PhotonView pView = hit.collider.gameObject.GetComponent<PhotonView>();

                pView.RPC("RecieveDamage", PhotonTargets.AllBuffered, damage, PhotonNetwork.player);
            }
            if (hit.transform.tag == "Jeff")
            {
                PhotonView pView = hit.collider.gameObject.GetComponent<PhotonView>();

                pView.RPC("RecieveDamage", PhotonTargets.AllBuffered, damage, PhotonNetwork.player);
            }

            if (hit.transform.tag == "Vincent")
            {
                PhotonView pView = hit.collider.gameObject.GetComponent<PhotonView>();

                pView.RPC("RecieveDamage", PhotonTargets.AllBuffered, damage, PhotonNetwork.player);
            }
        }
    }
    [PunRPC]
    public void Block()
    {
        // Each call flips the flag, so raising and lowering the guard are the same call.
        blocking = !blocking;
    }
    [PunRPC]
    public void RecieveDamage(int damage, PhotonPlayer ID)
    {
        // Blocked hits take exactly 1 health, whatever the damage is. Both kinds of hit count
        // only on the owner, so the owner's health is the value that counts.
        if(blocking == true && photonView.isMine)
        {
            photonView.RPC("BlockHit", PhotonTargets.All, blockHitHash);
            freddyHealth--;

            if (freddyHealth <= 0)
            {
                FreddyDie();
            }
        }
        else
        {
            if (photonView.isMine)
            {
                // Example: 20 damage at 100 health leaves 80, flashes the red screen and plays the
                // hit animation on all clients. At 15 health the same hit leaves -5 and FreddyDie
                // runs.
                freddyHealth -= damage;

                redScreen.Fade();

                photonView.RPC("Hit", PhotonTargets.All ,hitHash);
                
                
                if (freddyHealth <= 0)
                {
                    FreddyDie();
                }
            }
        }
    }
    void FreddyDie()
    {
        // Only the owner swaps the fighter for a networked DEADFREDX object at the same position
        // and rotation, then destroys the networked original.
        if (photonView.isMine && gameObject.tag == "Freddy")
        {
            PhotonNetwork.Instantiate("DEADFREDX", transform.position, transform.rotation, 0);
            PhotonNetwork.Destroy(gameObject);
        }
    }
    void Update ()
    {
        // Keeps the displayed health at 0 rather than negative after an overkill hit.
        if(freddyHealth < 0)
        {
            freddyHealth = 0;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            paused = !paused;
        }

        // Pause state is reapplied every frame by SendMessage: paused shows the pause menu and
        // sends GO TurnOff, unpaused does the reverse.
        if (paused)
        {
            pauseGO.SendMessage("TurnOn");
            GO.SendMessage("TurnOff");
        }
        else
        {
            pauseGO.SendMessage("TurnOff");
            GO.SendMessage("TurnOn");
        }

        // Blocking roots the fighter: all three PlayerController speeds drop to 0, and return to
        // 0.1 otherwise. The controller's b flag mirrors blocking.
        if(blocking == true)
        {
            anim.SetBool("isBlocking", true);
            generalSpeed = 0;
            fScript.b = true;
        }
        else
        {
            anim.SetBool("isBlocking", false);
            generalSpeed = 0.1f;
            fScript.b = false;
        }

        healthBarTxt.text = freddyHealth.ToString();
        bar.CurrentVal = freddyHealth;

        fScript.forwardSpeed = generalSpeed;
        fScript.backwardSpeed = generalSpeed;
        fScript.sidestepSpeed = generalSpeed;
    }
    public void OnSliderChange(float val)
    {
        // The same slider value sets both look axes.
        fScript.xSensitivity = slider.value;
        fScript.ySensitivity = slider.value;
    }

    //health bar stuff
    public float CurrentVal
    {
        get { return currentVal; }
        set
        {
            // The value is clamped to [0, maxVal] before it is shown. With maxVal 100, 150 shows
            // as 100 and -5 as 0.
            currentVal = Mathf.Clamp(value, 0f, maxVal);
            bar.Value = currentVal;
        }
    }
    public float MaxVal
    {
        get { return maxVal; }
        set
        {
            maxVal = value;
            bar.MaxValue = maxVal;
        }
    }

    public void Initialize()
    {
        // Assigning each field to itself runs its setter, which pushes the serialized value into
        // bar. The max is set first so the current value is clamped against it.
        this.MaxVal = maxVal;
        this.CurrentVal = currentVal;
    }
}
