using UnityEngine;

/// <summary>
/// Class to load a level
/// </summary>
static class LoadLevel
{
    /// <summary>
    /// Name of the level to load
    /// </summary>
    public static string SceneName;

    /// <summary>
    /// Load a level by name
    /// </summary>
    /// <param name="SceneName">Name of the scene to load</param>
    public static void Load(string SceneName)
    {
        // The comparison is exact and case-sensitive, so only "Battles3d" sets the flag.
        if (SceneName == "Battles3d")
        {
            Debug.Log("<color=white>Accesing to Battles 3D</color>");
            PPref.Batallas3D = true;
        }
        Debug.Log("<color=yellow> LEVEL TO LOAD: " + SceneName + "</color>");
        // Stored statically because the Loading scene reads it after this scene is unloaded.
        LoadLevel.SceneName = SceneName;
        Application.LoadLevel("Loading");
        
    }
}
