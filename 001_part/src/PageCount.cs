using UnityEngine;

[System.Serializable]
public class PageCount : MonoBehaviour {
/// <summary>
/// Static, so every pageCollect shares one count of pages picked up.
/// </summary>
public static int PlayCount;
}
