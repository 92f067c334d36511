/*
 * Swaps the active states of object pairs while the Animator's base-layer state carries a matching
 * tag. Each Update starts a coroutine for every idle entry whose tag matches; the coroutine shows
 * one object and hides the other, holds that, restores them, then stays locked briefly. OnEnable
 * resets all entries to hidden/shown defaults.
 */
using UnityEngine;
using System;
using System.Collections;

[RequireComponent(typeof(Animator))]
public class ShowHideAnimatedObjects : MonoBehaviour
{	
	public SetupClass[] Setup;	
	private Animator _animator;
	
	private void Start()
	{		
		_animator = GetComponent<Animator>();
	}
	
	private void Update()
	{
		foreach(SetupClass _el in Setup)
		{		
			if(_el.Activated)
			{
				continue;
			}
			if (_animator.GetCurrentAnimatorStateInfo(0).IsTag(_el.AnimationTag))
			{	
				float _time;
				if(_el.ShowInNextAnimation)
				{
					// Holds the swap for the rest of this clip plus the extra time, e.g. a 2 s
					// state with TimeToShowAgain 1 gives 3 s.
					_time = _animator.GetCurrentAnimatorStateInfo(0).length + _el.TimeToShowAgain;
				}else
				{
					_time = _el.TimeToShowAgain;
				}
				StartCoroutine(_el.Change(_time));
			}
		}
	}
	
	private void OnEnable()
	{
		for(int i = 0; i < Setup.Length; ++i)
		{
			// Clears the lock so matching tags can start the swap again after re-enabling.
			Setup[i].Activated = false;
			if(Setup[i].ToShow != null)
			{
				Setup[i].ToShow.SetActive(false);
			}			
			if(Setup[i].ToHide != null)
			{
				Setup[i].ToHide.SetActive(true);
			}
		}
	}
	
	[Serializable]
	public class SetupClass
	{
		public string 	AnimationTag;
		public GameObject	ToHide;
		public GameObject 	ToShow;
		public float 	TimeToShowAgain = 1.0f;
		public float	DelayTime;
		public bool 	ShowInNextAnimation;
		[HideInInspector]
		public bool		Activated;
		
		public IEnumerator Change(float time)
		{
			// Set before the first yield, so the next frame's Update skips this entry instead of
			// starting duplicate coroutines.
			Activated = true;	

			yield return new WaitForSeconds(DelayTime);
			if(ToShow != null)
			{
				ToShow.SetActive(true);
			}
			if(ToHide != null)
			{
				ToHide.SetActive(false);
			}
			yield return new WaitForSeconds(time);
			if(ToShow != null)
			{
				ToShow.SetActive(false);
			}
			if(ToHide != null)
			{
				ToHide.SetActive(true);            
			}
			// Keeps the entry locked one more second, so a still-matching state does not
			// immediately restart it.
			yield return new WaitForSeconds(1.0f);
			Activated = false;
		}
	}
}
