/*
 * Types out a UI Text's starting content one character at a time. Start stores the text, clears it
 * and runs TypeText, which appends each character, plays Sound at the main camera when one is set,
 * and then pauses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class AutoType : MonoBehaviour
{
    public AudioClip Sound;
    [Range(0, 0.05f)]
    public float MinDelay = 0.025f;
    [Range(0.051f, 0.2f)]
    public float MaxDelay = 0.1f;
    private string _message;
    private Text _text;

    void Start()
    {
        _text = GetComponent<Text>();
        _message = _text.text;
        _text.text = string.Empty;
        StartCoroutine(TypeText());
    }
    IEnumerator TypeText()
    {
        foreach (var letter in _message)
        {
            _text.text += letter;
            if (Sound)
            {
                AudioSource.PlayClipAtPoint(Sound, Camera.main.transform.position);
            }
            yield return 0;
            // Each character waits one frame plus a random delay; with the default values that
            // delay is between 0.025 and 0.1 seconds.
            yield return new WaitForSeconds(Random.Range(MinDelay, MaxDelay));
        }
    }
}
