/*
 * Hero team menu: Start loads the cards, shows the Ac card's defense plus boost, and makes a
 * character button clickable for each card whose block value is 0. The SelCh buttons show the same
 * sum for the card at their index, and the Goto methods change scene through the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrireraTeamMenuManager : MonoBehaviour
{
    DBCards db;
    public Text tActimeter;
    public Button[] butChrs;


    // Use this for initialization
    void Start()
    {
        db = new DBCards();
        // Assumes the card exists and butChrs holds a button for every hero card.
        Card acCard = db.LoadBuenosCardByName("Ac");

        tActimeter.text = string.Empty + (acCard.defensa + acCard.getBoost());

        for (int i = 0; i < db.buenos_cartas.Count; i++)
        {
            Debug.Log(db.buenos_cartas[i].getBlock());
            // Only enables buttons; those with a non-zero block keep the interactable state the
            // scene gave them.
            if (db.buenos_cartas[i].getBlock() == 0)
            {
                butChrs[i].interactable = true;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void GotoUnlock()
    {
        LoadLevel.Load("ScanCard");
    }

    public void GotoBootle()
    {
        LoadLevel.Load("ScanBottle");
    }

    public void GotoBack()
    {
        LoadLevel.Load("Menu");
    }

    /// <summary>
    /// SelCh1 to SelCh6 map to indices 0 to 5, the same order as butChrs in Start.
    /// </summary>
    public void SelCh1()
    {
        UpdateCharacter(0);
    }

    public void SelCh2()
    {
        UpdateCharacter(1);
    }

    public void SelCh3()
    {
        UpdateCharacter(2);
    }

    public void SelCh4()
    {
        UpdateCharacter(3);
    }

    public void SelCh5()
    {
        UpdateCharacter(4);
    }

    public void SelCh6()
    {
        UpdateCharacter(5);
    }

    private void UpdateCharacter(int index)
    {
        // Same sum as Start: for example defensa 40 and boost 5 show 45.
        tActimeter.text = string.Empty + (db.buenos_cartas[index].defensa + db.buenos_cartas[index].getBoost());
    }

}
