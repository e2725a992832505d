/*
 * Wakes the sleeper: sets WakeUP, stops its sound, and schedules the game-complete dialog after
 * the current animator state's length.
 */
using UnityEngine;

public class SleepingNeighbor : MonoBehaviour
{
	private void Start()
	{
		this.animator = base.GetComponent<Animator>();
	}

	public void PlayAnimation()
	{
		this.animator.SetBool("WakeUP", true);
		base.GetComponent<AudioSource>().Stop();
		UIManager.Instance.Invoke("GameCompleteDialog", this.animator.GetCurrentAnimatorStateInfo(0).length);
	}

	private Animator animator;
}
