/*
 * Switches the sprite of every child SpriteRenderer between activeFoot and orginalFoot, and each
 * ChangeImage call flips changeNow, so calls must come in pairs to restore the original look.
 * Renderers are collected once in Awake, so children added later are not affected.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class FootPrints : MonoBehaviour {

    public Sprite activeFoot;
    public Sprite orginalFoot;

    private bool changeNow;

    private SpriteRenderer[] renderer;
    private List<SpriteRenderer> renderers;

    private void Awake()
    {
        renderer = GetComponentsInChildren<SpriteRenderer>();
        renderers = renderer.ToList();
    }

    public void ChangeImage()
    {
        if(!changeNow)
        {
            foreach (SpriteRenderer sr in renderers)
            {
                sr.sprite = activeFoot;
            }
            changeNow = true;
        }
        else
        {
            foreach (SpriteRenderer sr in renderers)
            {
                sr.sprite = orginalFoot;
            }
            changeNow = false;
        }
    }
}
