// Stands in for the tutorial's photo gallery widget: only the photo list the tutorial fills.
using UnityEngine;

public class UniflowGallery : MonoBehaviour
{
    public Texture2D[] photoList = new Texture2D[4];
}
