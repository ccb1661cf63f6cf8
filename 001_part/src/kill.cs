/*
 * Defines a component whose Start and Update methods do nothing.
 */
using UnityEngine;

[System.Serializable]
public class kill : MonoBehaviour {
public void Start () {

}

public void Update () {

}
}
