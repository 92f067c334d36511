using UnityEngine;

public class MainMenuManager : MonoBehaviour
{
    public GameObject BGBlack;

    // Use this for initialization
    void Awake()
    {
    }

    public void ViewVideo()
    {
        Debug.Log("TODO: Video");
    }

    public void GotoWorld()
    {
        Music.VolumeDown();
        // Loads directly and skips the Loading scene, unlike the other buttons.
        Application.LoadLevel("Battles");
    }

    public void GotoVillains()
    {
        LoadLevel.Load("VillainsTeam");
    }

    public void GotoRanking()
    {
        LoadLevel.Load("Ranking");
    }

    /// <summary>
    /// Go to the menu of the Prirera Team
    /// </summary>
    public void GotoPrireraTeam()
    {
        LoadLevel.Load("PrireraTeam");
    }

    /// <summary>
    /// Go to the Tutorial
    /// </summary>
    public void GotoTutorial()
    {
        LoadLevel.Load("Tutorial2");
    }

}
