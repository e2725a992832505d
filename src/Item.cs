/*
 * Base for pickable task objects. OnPickUpItem marks the item picked, slides itemToMove to a local
 * height of 1.2 over half a second and plays the tick sound. After that clip's length, it
 * deactivates this object and raises OnCompletion, which missions subscribe to.
 */
using UnityEngine;
using UnityEngine.Events;

public abstract class Item : MonoBehaviour 
{
    public GameObject itemToMove;
    public  AudioClip tickSound;
    public  bool picked = false;

    [System.NonSerialized]
    public AudioSource audiosource;
    public UnityAction OnCompletion;

    public bool taskAssigned;

    /// <summary>
    /// Subclasses call base.Start() so that audiosource is set before any pickup plays a sound.
    /// </summary>
    public void Start()
    {
        audiosource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public virtual void OnPickUpItem()
    {
        picked = true;
        LeanTween.moveLocal(itemToMove, new Vector3(0, 1.2f, 0), .5f).setEase(LeanTweenType.easeInSine).setOnComplete(() => { audiosource.PlayOneShot(tickSound); Invoke("Deactivate", tickSound.length); });
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);

        if (OnCompletion != null)
        {
            OnCompletion.Invoke();
        }
    }
}
