using UnityEngine;

public class ForcePosition : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {

    }
}
