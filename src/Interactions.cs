/*
 * Each frame casts a ray of raydistance along this object's forward direction. On hitting a Door,
 * or an assigned and unpicked PickAble item, it stores a lambda for that object's action and
 * passes it to UIManager to show the matching control. founditem latches after the first hit, so
 * the prompt is offered once. When the ray hits nothing, the action is cleared, the UI handlers
 * are called with false, and all cached references are reset.
 */
using UnityEngine;
using UnityEngine.Events;

public class Interactions : MonoBehaviour{

	RaycastHit hit;
	float raydistance = 2;
    bool founditem = false;

    Simpleitem simpleItem = null;
    AnimatedItem animatedItem = null;
    DropedItem dropedItem = null;
    DoorState doorstate = null;

    UnityAction currentAction;


    // Use this for initialization
    void Start()
    {
        founditem = false;
    }

    // Update is called once per frame
    void Update()
    {
        CheckThingsNearby();
    }

    void CheckThingsNearby()
    {
        if (Physics.Raycast(transform.position, transform.forward, out hit, raydistance))
        {
            // While founditem is set, every hit is ignored, even if the ray moves straight from
            // one object to another without a miss in between.
            if (hit.collider.gameObject.tag == "Door" && !founditem)
            {
                 doorstate = hit.collider.GetComponent<DoorState>();
                founditem = true;
                // The lambda reads the doorstate field when it is invoked, not when it is created.
                currentAction = () => doorstate.PerformDoorAction();
                UIManager.Instance.Door_function_Handler(currentAction, true);
            }

            if (hit.collider.gameObject.tag == "PickAble" && !founditem)
            {
                
                // Items without an assigned task return early without setting founditem, so they
                // are checked again every frame.
                if(!hit.collider.GetComponent<Item>().taskAssigned)
                {
                    return;
                }

                simpleItem = hit.collider.GetComponent<Item>() as Simpleitem;
                animatedItem = hit.collider.GetComponent<Item>() as AnimatedItem;
                dropedItem = hit.collider.GetComponent<Item>() as DropedItem;


                if(simpleItem!=null)
                {
                    if(simpleItem.picked)
                    {
                        return;
                    }

                    founditem = true;
                    currentAction = () => simpleItem.OnPickUpItem();
                    UIManager.Instance.Pickable_function_Handler(currentAction, true);
                }

                if (animatedItem != null)
                {
                    if (animatedItem.picked)
                    {
                        return;
                    }
                    
                    founditem = true;
                    currentAction = () => animatedItem.OnPickUpItem();
                    UIManager.Instance.Pickable_function_Handler(currentAction, true);
                }

                if (dropedItem != null)
                {
                    if (dropedItem.picked)
                    {
                        return;
                    }

                    founditem = true;
                    currentAction = () => dropedItem.OnPickUpItem();
                    UIManager.Instance.Pickable_function_Handler(currentAction, true);
                }
            }
        }
        else
        {
            // A miss clears the state even if nothing was found. Each hide call is sent only when
            // a reference of that kind was cached.
            founditem = false;
            currentAction = null;

            if(doorstate!=null)
            {
                UIManager.Instance.Door_function_Handler(currentAction, false);
            }

            if(simpleItem!=null || animatedItem != null || dropedItem!=null)
            {
                UIManager.Instance.Pickable_function_Handler(currentAction, false);
            }

            doorstate = null;
            simpleItem = null;
            animatedItem = null;
            dropedItem = null;
        }
    }


}
