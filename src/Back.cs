/*
 * Loads the scene named in LevelDestination when BackTo runs.
 */
using UnityEngine;

public class Back : MonoBehaviour
{
    public string LevelDestination;

    public void BackTo(){
        Application.LoadLevel(LevelDestination);
    }
}
