using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TutorialPopupScan : MonoBehaviour {

	public Button B;

	public GameObject Popup;

	/// <summary>
	/// B is kept non-interactable while the popup is open. A hide still pending is dropped.
	/// </summary>
	public void Show()
	{
		StopAllCoroutines();
		B.interactable = false;
		Popup.SetActive(true);
	}

	public void Hide()
	{
		StartCoroutine(HideCoroutine());
	}

	/// <summary>
	/// The popup stays up for 0.6 s after Hide, and only then does B work again.
	/// </summary>
	IEnumerator HideCoroutine()
	{
		yield return new WaitForSeconds(0.6f);
		B.interactable = true;
		Popup.SetActive(false);
	}
}
