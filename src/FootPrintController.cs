/*
 * Cycles through footprints without end: each one is switched to its active sprite, held for delay
 * seconds and switched back, and then the index advances, wrapping from the last entry to the
 * first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FootPrintController : MonoBehaviour {

    public FootPrints [] footprints;
    public float delay;
    private int currentFoot;

	// Use this for initialization
	void Start ()
    {
        StartCoroutine(ChangeImages());
	}

    private IEnumerator ChangeImages()
    {
        while (true)
        {
            footprints[currentFoot].ChangeImage();
            yield return new WaitForSeconds(delay);
            footprints[currentFoot].ChangeImage();
            if (currentFoot == footprints.Length - 1)
            {
                currentFoot = 0;
            }
            else
            {
                currentFoot++;
            }
        }
    }
}
