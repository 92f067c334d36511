/*
 * Component with a public RunVideo method whose body does nothing.
 */
using UnityEngine;

public class PlayVideo : MonoBehaviour {


	public void RunVideo()
	{
	}
	
}
