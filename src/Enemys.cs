/*
 * Plays enemyTexture as a flipbook on enemyMaterial, moving forward enemySpeed frames per second
 * and wrapping back to the first texture.
 */
using UnityEngine;

public class Enemys : MonoBehaviour {
	public Texture[] enemyTexture;
	public float textureCount = 0;
	public float enemySpeed = 20;
	public Material enemyMaterial;
	public bool isTrue = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The reset happens before indexing so the rounded index stays in range: with four
		// textures, any value above 3 restarts at frame 0.
		if(textureCount > enemyTexture.Length - 1){
			textureCount = 0;
		}
		enemyMaterial.mainTexture = enemyTexture[Mathf.RoundToInt(textureCount)];
		textureCount += enemySpeed * Time.deltaTime;
		if(textureCount > enemyTexture.Length){
			textureCount = 0;
		}
	}

	void OnBecameVisible () {
		isTrue = true;
	}
}
