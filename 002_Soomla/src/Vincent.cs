/*
 * Drives a networked fighter over Photon. The owning client wires up the pause menu, sensitivity
 * slider and health bar. An attack becomes a punch RPC plus a short raycast that sends
 * RecieveDamage to the tagged fighter it hits. Each frame, pause, blocking and speed state are
 * pushed into the PlayerController on the same object. Only the owner changes health, and reaching
 * zero swaps the object for a networked DEADVINCENT prefab.
 */
using UnityEngine;
using UnityEngine.UI;

public class Vincent : Photon.MonoBehaviour
{

    public int vincentHealth = 100;
    public int ID;
    public int damage;
    public float fireRate;

    PlayerController vScript;
    ImageFade redScreen;
    public float generalSpeed;

    GameObject pauseGO;
    GameObject canvas;
    GameObject standbyCam;
    GameObject healthBar;

    Text healthBarTxt; 
    float nextFireTime = 0;

    Transform myCam;
    Transform shootPos;
    Slider slider;
    Animator anim;
    bool paused;
    bool blocking;

    int punchHash = Animator.StringToHash("isPunching");
    int blockHitHash = Animator.StringToHash("isBlockHit");
    int hitHash = Animator.StringToHash("isHit");

    [SerializeField] barScript bar;
    [SerializeField] float maxVal;
    [SerializeField] float currentVal;
    // Use this for initialization
    
    void Awake()
    {
        if (photonView.isMine)
        {
            // The Slider and barScript lookups sit between the TurnOn and TurnOff messages.
            // GameObject.Find and FindObjectOfType skip inactive objects, so moving the lookups
            // out of that window can leave slider or healthBar null.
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
            // Remote copies disable this component, so Start and Update run only on the owner,
            // which is also the only copy where slider and bar are assigned.
            enabled = false;
        }
    }

    public AudioClip swing;
    public AudioSource swingsound;
    
    void Start()
    {
        canvas = GameObject.Find("Canvas");
        anim = GetComponent<Animator>();
        myCam = gameObject.transform.FindChild("Camera");
        vScript = GetComponent<PlayerController>();
        redScreen = GameObject.Find("RedScreen").GetComponent<ImageFade>();
        standbyCam = GameObject.Find("StandbyCam");
        shootPos = gameObject.transform.FindChild("ShootPos");
        healthBarTxt = GameObject.Find("HealthTxt").GetComponent<Text>();

        myCam.GetComponent<Camera>().enabled = true;
        myCam.GetComponent<AudioListener>().enabled = true;
        myCam.GetComponent<GUILayer>().enabled = true;
        vincentHealth = 100;
        slider.onValueChanged.AddListener(OnSliderChange);
    }


    public void FireRate()
    {
        // Limits attacks to one per fireRate seconds. With fireRate 0.5 and nextFireTime 10, a
        // call at time 11 is overdue, so nextFireTime is pulled back to just under 11, Attack
        // runs, and nextFireTime becomes 11.5. A call at 11.2 then does nothing.
        if ((Time.time - fireRate) > nextFireTime)
        {
            nextFireTime = Time.time - Time.deltaTime;
        }
        if (Time.time > nextFireTime)
        {
            Attack();
            nextFireTime = Time.time + fireRate;
        }
    }

    public void Attack()
    {
        // The local forward axis scaled by 2 only sets the ray's direction; the reach is the 3
        // units passed to Raycast.
        var fwd = gameObject.transform.TransformDirection(new Vector3(0, 0, 2f));
        RaycastHit hit;
        photonView.RPC("Punch", PhotonTargets.All,punchHash);
        GetComponent<AudioSource>().PlayOneShot(swing);


        if (Physics.Raycast(shootPos.position, fwd, out hit, 3f))
        {

            if (hit.transform.tag == "Sonic")
            {
                PhotonView target = hit.collider.gameObject.GetComponent<PhotonView>();
                // AllBuffered also delivers the hit to clients that join later, but only the
                // victim's owner changes health, so the damage lands once.
                target.RPC("RecieveDamage", PhotonTargets.AllBuffered, damage, ID);
            }
            if (hit.transform.tag == "Slenderman")
            {
                PhotonView target = hit.collider.gameObject.GetComponent<PhotonView>();
                target.RPC("RecieveDamage", PhotonTargets.AllBuffered, damage, ID);
            }
            if (hit.transform.tag == "Freddy")
            {
                PhotonView target = hit.collider.gameObject.GetComponent<PhotonView>();
                target.RPC("RecieveDamage", PhotonTargets.AllBuffered, damage, ID);
            }
            if (hit.transform.tag == "PH")
            {
                PhotonView target = hit.collider.gameObject.GetComponent<PhotonView>();
                target.RPC("RecieveDamage", PhotonTargets.AllBuffered, damage, ID);
            }
            if (hit.transform.tag == "Jeff")
            {
                PhotonView target = hit.collider.gameObject.GetComponent<PhotonView>();
                target.RPC("RecieveDamage", PhotonTargets.AllBuffered, damage, ID);
            }
            if (hit.transform.tag == "Vincent")
            {
                PhotonView target = hit.collider.gameObject.GetComponent<PhotonView>();
                target.RPC("RecieveDamage", PhotonTargets.AllBuffered, damage, ID);
            }
        }
    }
    [PunRPC]
    public void Block()
    {
        blocking = !blocking;
    }
    [PunRPC]
    public void RecieveDamage(int damage, int ID)
    {
        // Every client receives this RPC, but health changes only where photonView.isMine holds.
        // Blocking cuts any hit to 1: from 100 health with damage 15, a blocked hit leaves 99 and
        // an open one leaves 85.
        if (blocking && photonView.isMine)
        {
            photonView.RPC("BlockHit", PhotonTargets.All, blockHitHash);
            vincentHealth -= 1;
            if (vincentHealth <= 0)
            {
                VincentDie();
            }
        }        
        else
        {
            if (photonView.isMine)
            {
                vincentHealth -= damage;
                redScreen.Fade();
                photonView.RPC("Hit", PhotonTargets.All, hitHash);
            
                if (vincentHealth <= 0)
                {
                    VincentDie();
                }
            }
        }
       
    }
    void VincentDie()
    {
        // The dead prefab spawns only while this object is tagged Vincent, and
        // PhotonNetwork.Destroy removes the object on all clients.
        if (photonView.isMine && gameObject.tag == "Vincent")
        {
            PhotonNetwork.Instantiate("DEADVINCENT", transform.position, transform.rotation, 0);
            PhotonNetwork.Destroy(gameObject);
        }
    }
    void Update()
    {
        // Negative health is shown as 0; death itself is triggered in RecieveDamage.
        if (vincentHealth < 0)
        {
            vincentHealth = 0;
        }      
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            paused = !paused;
        }
        if (paused)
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
            // generalSpeed is overwritten every frame, 0 while blocking and 0.1 otherwise, and
            // below it becomes all three movement speeds.
            generalSpeed = 0;
            vScript.b = true;
        }
        else
        {
            anim.SetBool("isBlocking", false);
            generalSpeed = 0.1f;
            vScript.b = false;
        }

        healthBarTxt.text = vincentHealth.ToString();
        bar.CurrentVal = vincentHealth;

        vScript.forwardSpeed = generalSpeed;
        vScript.backwardSpeed = generalSpeed;
        vScript.sidestepSpeed = generalSpeed;
    }
    public void OnSliderChange(float val)
    {
        vScript.xSensitivity = slider.value;
        vScript.ySensitivity = slider.value;        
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
            bar.Value = currentVal;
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
            bar.MaxValue = maxVal;
        }
    }

    public void Initialize()
    {
        // MaxVal is set first because CurrentVal clamps against maxVal and the bar maps its value
        // against MaxValue.
        MaxVal = maxVal;
        CurrentVal = currentVal;

    }
}
