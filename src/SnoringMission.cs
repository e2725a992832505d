/*
 * Runs a chain of pick-up tasks. Each item's OnCompletion calls ShowNextTask, which counts down
 * totalTasks and advances the help text. It then assigns, highlights and subscribes the next item,
 * and at zero it wakes the SleepingNeighbor instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SnoringMission : Mission
{
	public override void Start()
	{
		base.Start();
		this.HelpNeeded();
		this.itemsToPick[this.currentTask].taskAssigned = true;
		this.itemsToPick[this.currentTask].OnCompletion += this.ShowNextTask;
	}

	private void Update()
	{
	}

	public override void ShowNextTask()
	{
		this.totalTasks--;
		// Keeps totalHelps a valid index, so later tasks reuse the last help.
		if (this.totalHelps < this.helps.Length - 1)
		{
			this.totalHelps++;
		}
		if (this.totalTasks == 0)
		{
			this.PlayAnimation();
			return;
		}
		this.currentTask++;
		this.guider.gameObject.SetActive(false);
		this.itemsToPick[this.currentTask].taskAssigned = true;
		((DropedItem)this.itemsToPick[this.currentTask]).Activate_Effect();
		this.HelpNeeded();
		this.itemsToPick[this.currentTask].OnCompletion += this.ShowNextTask;
	}

	private void HelpNeeded()
	{
		this.SetUpHelp(this.helps[this.totalHelps]);
	}

	private void PlayAnimation()
	{
		FindObjectOfType<SleepingNeighbor>().PlayAnimation();
	}

	public string[] helps;

	public Item[] itemsToPick;

	private int currentTask;

	private int totalHelps;

	public Transform guider;
}
