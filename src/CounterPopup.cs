/*
 * Fifty seconds after Start, shows PopUp unless Figthing is set. Nothing happens if Informed was
 * already set when the coroutine began.
 */
using System.Collections;
using UnityEngine;

public class CounterPopup : MonoBehaviour
{
    public GameObject PopUp;
    public GameObject DetectionErrorPopup;

    [HideInInspector] public bool Figthing;
    [HideInInspector] public bool Informed;
	// Use this for initialization
    private void Start()
	{
	    StartCoroutine("CallPopup"); 
	}
	
    public IEnumerator CallPopup()
    {
        // Informed is checked only here, so setting it through StartCounterAgain during the wait
        // does not stop the popup.
        if(Informed) yield break;
        Debug.Log("START!");
        yield return new WaitForSeconds(50);

        if (!Figthing)
        {
            PopUp.SetActive(true);
        }
        Debug.Log("END!");
    }

    public void StartCounterAgain()
    {
        Informed = true;
    }
}
