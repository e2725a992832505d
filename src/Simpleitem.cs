/*
 * An Item whose Start and pick-up just defer to the base Item.
 */
using UnityEngine;

public class Simpleitem : Item
{
	private void Start()
	{
		base.Start();
	}

	private void Update()
	{
	}

	public override void OnPickUpItem()
	{
		base.OnPickUpItem();
	}
}
