/*
 * When a Player-tagged collider enters this trigger, MinusLife is sent upward from that collider's
 * Night1 component.
 */
using UnityEngine;

public class FreddyChase : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            col.GetComponent<Night1>().SendMessageUpwards("MinusLife");
        }
    }
}
