/*
 * Helpers that hide this object or a list of objects and then re-sync FunctionButtonBack, play a
 * sound, or show ObjActive and run its particles on unscaled time.
 */
using UnityEngine;

public class DeactiveObject : MonoBehaviour {

	public GameObject ObjActive;
	
	public GameObject[] ListObjs;
	public bool IsInGame;
	bool PlayParticle;
	void Deactive()
	{
		// Hidden before CheckState so the scan no longer finds this object active.
		gameObject.SetActive(false);
		FunctionButtonBack.Instance.CheckState();
	}
	void DeactiveListGameObject()
	{
		for(int i = 0; i < ListObjs.Length; i++)
		{
			ListObjs[i].SetActive(false);
		}
		if(IsInGame)
		{
			FunctionButtonBack.Instance.CheckStateInGame();
		}
		else
		{
			FunctionButtonBack.Instance.CheckState();
		}
	}
	private void SoundHightScore()
	{
		Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.StarHightScore);
	}
	void ActiveObject()
	{
		ObjActive.SetActive(true);
	}
	void PlayParticleUnscaleTime()
	{
		PlayParticle = true;
		ObjActive.GetComponent<ParticleSystem>().Play();
		ObjActive.GetComponent<ParticleSystem>().Simulate(Time.unscaledDeltaTime, true, true);
	}
	void Update()
	{
		if(!PlayParticle)return;
		// Advancing by unscaled time keeps particles moving while Time.timeScale is 0.
		ObjActive.GetComponent<ParticleSystem>().Simulate(Time.unscaledDeltaTime, true, false);
	}
}
