/*
 * Base for missions. It holds the remaining task count, which subclasses decrement in
 * ShowNextTask, and routes help, success and failure to UIManager. MissionFailed disables the
 * first-person controller and moves this object to playerOffset from the target while keeping its
 * own height. It then turns the camera toward the target, disables controls, plays the game-over
 * sound and opens the failure dialog after 3 seconds.
 */
using UnityEngine;

public abstract class Mission : MonoBehaviour
{
    public int totalTasks;
    private UnityStandardAssets.Characters.FirstPerson.FirstPersonController fc;

    private  float playerOffset = 2.5f;


    // Use this for initialization
    public virtual void Start ()
    {
        // The controller is looked up on this same GameObject, so Start must run before
        // MissionFailed.
        fc = GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
	} 

	// Update is called once per frame
	void Update ()
    {
		
	}

    public abstract void ShowNextTask();

    public void MissionFailed(Transform target)
    {
        fc.enabled = false;
        
        // If heights match and this object is 10 units away, it ends 2.5 units from the target.
        // The y component is then replaced so that adding the target position restores this
        // object's own height.
        Vector3 vectorToPlayer =( transform.position - target.transform.position).normalized * playerOffset;
        vectorToPlayer.y = transform.position.y - target.transform.position.y;
        transform.position = vectorToPlayer+ target.transform.position;

        Vector3 newRot = target.position - fc.transform.position;
        fc.m_Camera.transform.rotation = Quaternion.LookRotation(newRot);
        
        UIManager.Instance.DisableControls();
        UIManager.Instance.GameOverSound();
        UIManager.Instance.Invoke("GameFailedDialog", 3.0f);
    }

    public void MissionSuccess()
    {
       UIManager.Instance.GameCompleteDialog();
    }

    public void SetUpHelp(string help)
    {
        UIManager.Instance.ShowMissionHelp(help);
    }
}
