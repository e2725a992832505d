/*
 * Runs a sequential mission in which the entries of itemsToPick are unlocked one at a time, each
 * paired by index with a guider object and a help message shown through the base SetUpHelp. Start
 * assigns the first item and subscribes ShowNextTask to its OnCompletion. Each completion
 * decrements totalTasks and advances the help text. It then either assigns and subscribes to the
 * next item or, when the count reaches zero, gives the current item's neighborInteractablePos to
 * the ScaryNeighbor as its final target.
 */
using UnityEngine;

public class CampFire : Mission
{

	public string[] helps;
	public Item[] itemsToPick;
    private int currentTask  = 0;
    int totalHelps = 0;

    public Transform animationCamera;
    public Transform neighborCamera;

    public Transform [] guiders;


	public override void Start () {
        base.Start();

        HelpNeeded();
        itemsToPick[currentTask].taskAssigned = true;
        itemsToPick[currentTask].OnCompletion += ShowNextTask;
	}

	public override void ShowNextTask()
	{
        totalTasks--;
        // totalHelps indexes helps and advances once per completed task, up to the last entry.
        if(totalHelps < helps.Length - 1)
        {
            totalHelps++;
        }
		if (totalTasks == 0)
		{
            HelpNeeded();
            guiders[currentTask].gameObject.SetActive(false);
            PlayAnimation();
			return;
		}
        
        guiders[currentTask].gameObject.SetActive(false);
        currentTask++;
        guiders[currentTask].gameObject.SetActive(true);
        itemsToPick[currentTask].taskAssigned = true;
        HelpNeeded();

        itemsToPick[currentTask].OnCompletion += ShowNextTask;
	}

    private void HelpNeeded()
    {
        SetUpHelp(helps[totalHelps]);
    }

    private void PlayAnimation()
    {
        ScaryNeighbor sn = FindObjectOfType<ScaryNeighbor>();
        // The item for the last task must be an AnimatedItem, because the neighbor position is
        // read from it without a null check.
        AnimatedItem ai = itemsToPick[currentTask] as AnimatedItem;
        sn.SetfinalTarget(ai.neighborInteractablePos);
        
    }

    public void DoRecation()
    {
        animationCamera.gameObject.SetActive(true);
        neighborCamera.gameObject.SetActive(false);
    }


    public void GameOverMessage(Transform player)
    {
        neighborCamera.gameObject.SetActive(false);
        UIManager.Instance.DisableCanvas();
        MissionFailed(player);
    }
    
}
