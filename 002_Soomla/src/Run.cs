/*
 * A UI button for running. While the pointer is held, Update sends Run every frame and plays a
 * throttled run sound, unless the controller's b flag is set; otherwise it sends NotRun.
 */
using UnityEngine;
using UnityEngine.EventSystems;
                             
public class Run : Photon.MonoBehaviour,  IPointerDownHandler, IPointerUpHandler {

	private bool buttonHeld;
	public PlayerController myPC;


    public AudioSource Audiosound;
    public AudioClip run;

    public float fireRate;
    private float nextFireTime;


    public void OnPointerDown(PointerEventData eventData){

		buttonHeld = true;
	}

	public void OnPointerUp(PointerEventData eventData){

		buttonHeld = false;    
	}

	// Update is called once per frame
	void Update () {

		// Sonix sets b while blocking, which forces NotRun even with the button held.
		if (buttonHeld && !myPC.b)
        {
            myPC.SendMessageUpwards ("Run");
            FireRate();
        }
        else
        {
            myPC.SendMessageUpwards("NotRun");
        }
	}
	private void PlaySound()
    {
        Audiosound.clip = run;
        Audiosound.Play();
    }
    public void FireRate()
    {
        // After a gap longer than fireRate, nextFireTime moves to one frame ago so the sound plays
        // at once; with fireRate 0.5 and a play at 10.0, the next play comes after 10.5.
        if ((Time.time - fireRate) > nextFireTime)
        {
            nextFireTime = (Time.time - Time.deltaTime);
        }
        if (Time.time > nextFireTime)
        {
            PlaySound();
            nextFireTime = Time.time + fireRate;
        }
    }
}
