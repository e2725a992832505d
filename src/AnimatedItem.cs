/*
 * Item variant whose pickup first shows its carried object, then slides it to a local height of
 * 1.2 over half a second, plays the tick and extinguisher sounds and the first particle effect,
 * and finishes once the extinguisher clip has played.
 */
using UnityEngine;


public class AnimatedItem : Item
{
    public ParticleSystem firsteffect;
    public ParticleSystem endEffect;
    /// <summary>
    /// Handed to ScaryNeighbor as its final target when this item completes a CampFire mission's
    /// last task.
    /// </summary>
    public Transform neighborInteractablePos;

    public AudioClip fireextingui;


	// Use this for initialization
	void Start ()
    {
        base.Start();	
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    public override void OnPickUpItem()
    {
        picked = true;
        itemToMove.gameObject.SetActive(true);
        LeanTween.moveLocal(itemToMove, new Vector3(0,1.2f,0), .5f).setEase(LeanTweenType.easeInSine).setOnComplete(() => { audiosource.PlayOneShot(tickSound); audiosource.PlayOneShot(fireextingui); firsteffect.Play(); Invoke("Deactivate", fireextingui.length); });
    }

    /// <summary>
    /// Unlike the base version, this keeps the item's own object active and only hides the carried
    /// object and stops the end effect before raising OnCompletion.
    /// </summary>
    public void Deactivate()
    {
        itemToMove.gameObject.SetActive(false);
        endEffect.Stop();
        if (OnCompletion != null)
        {
            OnCompletion.Invoke();
        }
    }

}
