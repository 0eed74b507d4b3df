/*
 * Ends a pause by hiding this object, restoring normal time, unpausing the battle, and then
 * calling the player's Save_Me.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Revice : MonoBehaviour
{
	public void Revival()
	{
		gameObject.SetActive (false);
		Time.timeScale = 1;
		BattleManager.Instance.IsPause = false;
		PlayerController.Instance.Save_Me ();
	}

	void PlaySoundExplosion()
	{
		Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.Explosion);
	}
}
