/*
 * Component with an empty Start; attaching it has no effect.
 */
using UnityEngine;

public class ParticlesTiming : MonoBehaviour {

    void Start () {
        
    }
}
