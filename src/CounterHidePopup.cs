/*
 * Deactivates PopupConexion at the end of each of the first 25 frames after Awake, which undoes
 * any activation during those frames.
 */
using System.Collections;
using UnityEngine;

public class CounterHidePopup : MonoBehaviour
{
    private int _counter;
    public GameObject PopupConexion;
    private void Awake()
    {
        StartCoroutine(Hide());
    }
    private IEnumerator Hide()
    {
        _counter++;
        PopupConexion.SetActive(false);

        yield return new WaitForEndOfFrame(); 
        // _counter reaches 25 on the 25th pass, and that pass starts no further one.
        if (_counter < 25)
        {
             StartCoroutine(Hide());
        }
    }
}
