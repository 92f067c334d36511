/*
 * Waits until the end of the first frame, then activates the assigned NgithGameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActivateNgithDayContorller : MonoBehaviour
{
    public GameObject NgithGameObject;

    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        NgithGameObject.SetActive(true);
    }
}
