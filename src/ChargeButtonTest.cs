/*
 * Times how long a charge is held. StartCharge begins a coroutine that adds frame time and
 * restarts itself after each fixed step while pressed, and StopCharge logs which attack applies
 * and resets.
 */
using System.Collections;
using UnityEngine;

public class ChargeButtonTest : MonoBehaviour
{
    public float SecondsToCharge = 2f;
    private float _timePassed;
    private bool _pressed;

    public void StartCharge()
    {
        _pressed = true;
        StartCoroutine(StartTimer());
    }

    IEnumerator StartTimer()
    {
        _timePassed += Time.deltaTime;
        Debug.Log("Time Passed: " + _timePassed.ToString("0.00"));
        yield return new WaitForFixedUpdate();
        if (_pressed)
        {
            StartCoroutine(StartTimer());
        }
    }

    public void StopCharge()
    {
        // With SecondsToCharge at 2, holding for 2.5 seconds logs the charged attack.
        Debug.Log(_timePassed >= SecondsToCharge ? "Do Charged Attack" : "Do Normal Attack");
        _pressed = false;
        _timePassed = 0;
    }
   
}
