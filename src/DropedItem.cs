/*
 * Item variant whose pickup slides the carried object to its local origin over half a second, then
 * plays the tick sound, hides the effect object and raises OnCompletion straight away. On level 4
 * the axe replaces the carried object, and Activate_Effect shows the effect object.
 */
using UnityEngine;

public class DropedItem : Item
{
    public AudioClip fireextingui;
    public GameObject effect;
    public GameObject axe;


    // Use this for initialization
    void Start()
    {
        base.Start();

        if (LevelManager.levelNo == 4)
        {
            itemToMove = axe;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public override void OnPickUpItem()
    {
        picked = true;
        itemToMove.gameObject.SetActive(true);
        LeanTween.moveLocal(itemToMove, new Vector3(0, 0, 0), .5f).setEase(LeanTweenType.easeInSine).setOnComplete(() => { audiosource.PlayOneShot(tickSound);effect.gameObject.SetActive(false); Deactivate(); });
    }

    public void Activate_Effect()
    {
        effect.gameObject.SetActive(true);

    }

    public void Deactivate()
    {
        if (OnCompletion != null)
        {
            OnCompletion.Invoke();
        }
    }
}
