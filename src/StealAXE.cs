/*
 * A steal mission. From level 3 on, MissionBrief supplies the item list and count. Each completion
 * assigns, activates and subscribes the next item, and the last completion calls MissionSuccess.
 * ScaryNeighbor calls GameOverMessage on a catch to fail the mission.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StealAXE : Mission
{
	public override void Start()
	{
		if (LevelManager.levelNo >= 3)
		{
			this.itemsToPick = FindObjectOfType<MissionBrief>().itemspermission;
			this.totalTasks = this.itemsToPick.Length;
		}
		base.Start();
		this.SetUpHelp(this.helps[this.currentTask]);
		this.itemsToPick[this.currentTask].taskAssigned = true;
		this.itemsToPick[this.currentTask].OnCompletion += this.ShowNextTask;
	}

	public override void ShowNextTask()
	{
		this.totalTasks--;
		if (this.totalTasks == 0)
		{
			this.MissionSuccess();
			return;
		}
		this.currentTask++;
		this.itemsToPick[this.currentTask].taskAssigned = true;
		this.itemsToPick[this.currentTask].gameObject.SetActive(true);
		this.itemsToPick[this.currentTask].OnCompletion += this.ShowNextTask;
	}

	public void GameOverMessage(Transform player)
	{
		this.MissionFailed(player);
	}

	public string[] helps;

	public Item[] itemsToPick;

	private int currentTask;
}
