/*
 * Combat and HUD logic for the Jeff character. In Awake the owning client finds the pause menu,
 * slider and health bar, and remote copies disable the component. Punches pass through a fire-rate
 * gate and raycast from the object's own position, sending RecieveDamage with the int ID field.
 * Incoming damage lowers jeffHealth on the owner, and Update mirrors pause, blocking and health
 * onto the PlayerController and the HUD each frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Same as Freddy, with a health of its own for each Jeff.
/// </summary>
public class Jeff : Photon.MonoBehaviour
{
    public int jeffHealth = 100;
    public int ID;
    public bool blocking;

    private int punchHash = Animator.StringToHash("isPunching");
    private int blockHitHash = Animator.StringToHash("isBlockHit");
    private int hitHash = Animator.StringToHash("isHit");

    private PlayerController pScript;
    private ImageFade redScreen;

    GameObject pauseGO;
    GameObject canvas;
    GameObject standbyCam;
    GameObject healthBar;

    Text healthBarTxt;

    public int damage;

    Transform myCam;
    Transform shootP;

    private Slider slider;

    private Animator anim;

    public float fireRate;
    private float nextFireTime;

    bool paused;
    public float generalSpeed;

    [SerializeField] private barScript bar;
    [SerializeField] private float maxVal;
    [SerializeField] private float currentVal;

    public AudioClip swing;
    public AudioSource swingsound;

    void Awake()
    {
        // Remote copies are disabled here, so Start and Update run only on the owning client.
        if (photonView.isMine == true)
        {
            // The pause menu is active only while these lookups run, because Find and
            // FindObjectOfType skip inactive objects.
            pauseGO = GameObject.Find("PauseGO");
            pauseGO.SendMessage("TurnOn");
            slider = GameObject.Find("Slider").GetComponent<Slider>();
            healthBar = FindObjectOfType<barScript>().gameObject;
            pauseGO.SendMessage("TurnOff");
            bar = FindObjectOfType<barScript>();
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
        myCam = gameObject.transform.FindChild("Camera");
        pScript = GetComponent<PlayerController>();
        redScreen = GameObject.Find("RedScreen").GetComponent<ImageFade>();
        standbyCam = GameObject.Find("StandbyCam");
        shootP = gameObject.transform.FindChild("ShootPos");
        healthBarTxt = GameObject.Find("HealthTxt").GetComponent<Text>();
        // Only the owner reaches this line, so each client views through its own fighter's camera.
        myCam.GetComponent<Camera>().enabled = true;
        myCam.GetComponent<AudioListener>().enabled = true;
        myCam.GetComponent<GUILayer>().enabled = true;
        jeffHealth = 100;
        slider.onValueChanged.AddListener(OnSliderChange);
    }
    public void FireRate()
    {
        // With fireRate 0.4, a call at 5.0 attacks and sets nextFireTime to 5.4. A call at 5.2
        // fails both tests and does nothing; a call at 5.5 attacks again.
        if (Time.time - fireRate > nextFireTime)
            nextFireTime = Time.time - Time.deltaTime;

        if (Time.time > nextFireTime)
        {
            Attack();
            nextFireTime = Time.time + fireRate;
        }
    }

    public void Attack()
    {
        Vector3 dir = gameObject.transform.TransformDirection(new Vector3(0, 0, 2));
        RaycastHit hit;

        // The animation RPC and swing sound play on every attempt, hit or miss.
        photonView.RPC("Punch", PhotonTargets.All, punchHash);
        GetComponent<AudioSource>().PlayOneShot(swing);

        // The 3-unit ray starts at the object's own position along its local forward axis.
        if (Physics.Raycast(transform.position, dir, out hit, 3f))
        { 
            if (hit.transform.tag == "Sonic")
            {
                PhotonView pView = hit.collider.gameObject.GetComponent<PhotonView>();

                // The damage RPC carries this component's ID field along with damage.
                pView.RPC("RecieveDamage", PhotonTargets.AllBuffered, damage, ID);
            }

            if (hit.transform.tag == "Slenderman")
            {
                PhotonView pView = hit.collider.gameObject.GetComponent<PhotonView>();

                pView.RPC("RecieveDamage", PhotonTargets.AllBuffered, damage, ID);
            }

            if (hit.transform.tag == "Freddy")
            {
                PhotonView pView = hit.collider.gameObject.GetComponent<PhotonView>();

                pView.RPC("RecieveDamage", PhotonTargets.AllBuffered, damage, ID);
            }

            if (hit.transform.tag == "Jeff")
            {
                PhotonView pView = hit.collider.gameObject.GetComponent<PhotonView>();

                pView.RPC("RecieveDamage", PhotonTargets.AllBuffered, damage, ID);
            }

            if (hit.transform.tag == "PH")
            {
                PhotonView pView = hit.collider.gameObject.GetComponent<PhotonView>();

                pView.RPC("RecieveDamage", PhotonTargets.AllBuffered, damage, ID);
            }

            if (hit.transform.tag == "Vincent")
            {
                PhotonView pView = hit.collider.gameObject.GetComponent<PhotonView>();

                pView.RPC("RecieveDamage", PhotonTargets.AllBuffered, damage, ID);
            }
        }
    }
    [PunRPC]
    public void Block()
    {
        // A toggle, so the same call both raises and lowers the guard.
        blocking = !blocking;
    }
    [PunRPC]
    public void RecieveDamage(int damage, int ID)
    {
        if (blocking == true && photonView.isMine)
        {
            photonView.RPC("BlockHit", PhotonTargets.All, blockHitHash);

            // One point of chip damage, applied on the owner's client.
            jeffHealth--;

            if (jeffHealth <= 0)
            {
                JeffDie();
            }
        }
        else
        {
            if (photonView.isMine)
            {
                // Example: 25 damage at 40 health leaves 15, flashes the red screen and plays the
                // hit animation everywhere. A second hit leaves -10, which calls JeffDie.
                jeffHealth -= damage;

                redScreen.Fade();

                photonView.RPC("Hit", PhotonTargets.All, hitHash);

                if (jeffHealth <= 0)
                {
                    JeffDie();
                }
            }
        }
    }
    void JeffDie()
    {
        // The object is replaced by a networked DEADJEFF at the same position and rotation, then
        // the original is destroyed over the network.
        if (gameObject.tag == "Jeff")
        {
            PhotonNetwork.Instantiate("DEADJEFF", transform.position, transform.rotation, 0);
            PhotonNetwork.Destroy(gameObject);
        }
    }
    void Update()
    {
        // Stops the HUD from showing negative health after an overkill hit.
        if (jeffHealth < 0)
        {
            jeffHealth = 0;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            paused = !paused;
        }

        // Pausing switches off the PlayerController itself, so movement input stops while the menu
        // is open.
        if (paused)
        {
            pauseGO.SendMessage("TurnOn");
            pScript.enabled = false;
        }
        else
        {
            pauseGO.SendMessage("TurnOff");
            pScript.enabled = true;
        }

        // While blocking, all three controller speeds drop to 0, and return to 0.1 otherwise. The
        // controller's b flag follows blocking.
        if (blocking == true)
        {
            anim.SetBool("isBlocking", true);
            generalSpeed = 0;
            pScript.b = true;
        }
        else
        {
            anim.SetBool("isBlocking", false);
            generalSpeed = 0.1f;
            pScript.b = false;
        }

        healthBarTxt.text = jeffHealth.ToString();
        bar.CurrentVal = jeffHealth;
        pScript.forwardSpeed = generalSpeed;
        pScript.backwardSpeed = generalSpeed;
        pScript.sidestepSpeed = generalSpeed;

    }
    public void OnSliderChange(float val)
    {
        // The slider value feeds both look axes.
        pScript.xSensitivity = slider.value;
        pScript.ySensitivity = slider.value;
    }

    //health bar stuff
    public float CurrentVal
    {
        get { return currentVal; }
        set
        {
            // The value is clamped to [0, maxVal]. With maxVal 100, a value of 120 shows as 100.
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
        // Self-assignment runs both setters, max first, so the serialized values reach bar and the
        // current value is clamped against the max.
        this.MaxVal = maxVal;
        this.CurrentVal = currentVal;
    }
}
