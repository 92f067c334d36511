/*
 * Restores normal game speed by setting the global time scale back to 1.
 */
using UnityEngine;

public class FixTimeScale : MonoBehaviour {

    public void FixIt()
    {
        Time.timeScale = 1;
    }
}
