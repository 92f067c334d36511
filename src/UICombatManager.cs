/*
 * Updates the two-player combat HUD: names, action counters and life bars, plus a floating damage
 * number and a shake when a counter drops. NextRound and FinishBattle pass round and result events
 * to ARManager when one is assigned, and Fade flashes a white overlay.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UICombatManager : MonoBehaviour
{
    public GameObject CharacterTopBar1;
    public GameObject CharacterTopBar2;

    public GameObject DamageText;

    public RectTransform LifePoints1;
    public RectTransform LifePoints2;

    public RawImage fader;

    public Image p1life;
    public Image p2life;
    public Text p1Actios;
    public Text p2Actios;
    public Text p1Name;
    public Text p2Name;

    public ARManager armng;

    public void SetPlayers(int p1Defensa, int p2Defensa, int _p1Actios, int _p2Actios, string _p1Name, string _p2Name)
    {
        p1Actios.text = string.Empty + _p1Actios;
        p2Actios.text = string.Empty + _p2Actios;
        p1Name.text = _p1Name;
        p2Name.text = _p2Name;
        // Bars start full; later values arrive through UpdateLifes.
        p1life.fillAmount = 1.0f;
        p2life.fillAmount = 1.0f;

    }

    public void UpdateLifes(float _p1life, float _p2life)
    {
        // Lives are on a 0 to 100 scale, so 50 fills half a bar.
        p1life.fillAmount = _p1life / 100;
        p2life.fillAmount = _p2life / 100;
    }

    public void Reset()
    {
        p1Actios.text = string.Empty;
        p2Actios.text = string.Empty;
        p1Name.text = string.Empty;
        p2Name.text = string.Empty;
    }

    public void NextRound(int round)
    {
        // With no ARManager assigned, round and finish events are dropped.
        if (armng)
            armng.NextRound(round);
    }
    public void FinishBattle(bool isWiner, bool showGame)
    {
        if (armng)
        {
            Debug.Log("FINISH BATTLE!!!!!!!!");
            armng.FinishBattle(isWiner, showGame);
        }
    }

    /// <summary>
    /// valor is the counter before the hit: valor 10 and damage 4 show -4, shake the bar and leave
    /// 6; valor 3 and damage 5, or 5 and 5, set the counter to 0 with no number or shake. Any
    /// player other than 1 counts as player 2.
    /// </summary>
    public void Actios(int valor, int damage, int player)
    {
        if (valor - damage > 0)
        {
            if (player == 1)
            {
                var nGameObject = (GameObject)Instantiate(DamageText, CharacterTopBar1.transform.position, Quaternion.identity);
                // Parented to the bar, then given LifePoints1's local position and scale, so it
                // sits over the life points inside the bar.
                nGameObject.transform.parent = CharacterTopBar1.transform;
                nGameObject.GetComponent<RectTransform>().localPosition = LifePoints1.localPosition;
                nGameObject.GetComponent<RectTransform>().localScale = LifePoints1.localScale;
                nGameObject.GetComponent<Text>().text = "-" + damage;
                CharacterTopBar1.transform.DOShakePosition(2f, new Vector3(3, 3, 0));
                p1Actios.text = string.Empty + (valor - damage);
            }
            else
            {
                var nGameObject = (GameObject)Instantiate(DamageText, CharacterTopBar2.transform.position, Quaternion.identity);
                nGameObject.transform.parent = CharacterTopBar2.transform;
                nGameObject.GetComponent<RectTransform>().localPosition = LifePoints2.localPosition;
                nGameObject.GetComponent<RectTransform>().localScale = LifePoints2.localScale;
                nGameObject.GetComponent<Text>().text = "-" + damage;
                CharacterTopBar2.transform.DOShakePosition(2f, new Vector3(3, 3, 0));
                p2Actios.text = string.Empty + (valor - damage);
            }
        }
        else
        {
            if (player == 1)
                p1Actios.text = "0";
            else p2Actios.text = "0";
        }
    }

    public void Fade()
    {
        StartCoroutine(MakeFadeAttack());
    }

    public void FadeActive()
    {
        StartCoroutine(MakeFadeActive());
    }

    IEnumerator MakeFadeAttack()
    {
        // The overlay shows white at 60% opacity for 0.1 s and then goes fully transparent.
        fader.color = new Color(1f, 1f, 1f, 0.6f);
        yield return new WaitForSeconds(0.1f);
        fader.color = new Color(1f, 1f, 1f, 0f);
    }

    IEnumerator MakeFadeActive()
    {
        yield return new WaitForSeconds(0.1f);
    }

}
