/*
 * Switches between two weapon holders by the base-layer state of anim. parents[1] replaces
 * parents[0] past halfway through "ataqueBrutal", and parents[0] returns past 70% of
 * "ataqueBrutal_enfundar". Any other state except "ataqueBrutal_ataque" shows parents[0], and
 * Start hides parents[1].
 */
using UnityEngine;

public class Weapons : MonoBehaviour 
{
	public GameObject[] parents;
	
	public Animator anim;
	public Animator weaponAnim;
	// Use this for initialization
	void Start ()
	{
		if(parents.Length>0)
		{
			parents[1].SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(parents.Length==0)
			return;
		if(anim.GetCurrentAnimatorStateInfo(0).nameHash==Animator.StringToHash("Layer1.ataqueBrutal"))
		{
			if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime>0.5f)
			{
				parents[0].SetActive(false);
				parents[1].SetActive(true);
			}
		}
		else if(anim.GetCurrentAnimatorStateInfo(0).nameHash==Animator.StringToHash("Layer1.ataqueBrutal_enfundar"))
		{
			if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime>0.7f)
			{
				parents[0].SetActive(true);
				parents[1].SetActive(false);
			}
		}
		else if(anim.GetCurrentAnimatorStateInfo(0).nameHash!=Animator.StringToHash("Layer1.ataqueBrutal_ataque"))
		{
			parents[0].SetActive(true);
			parents[1].SetActive(false);		
		}
	}
	public void ResetAllWeapons()
	{
		if(parents.Length>0)
		{
			parents[0].SetActive(true);
			parents[1].SetActive(false);
		}
	}
	
}
