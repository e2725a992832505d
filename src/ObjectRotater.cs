/*
 * Spins the object every frame by twice axis degrees per second.
 */
using UnityEngine;

public class ObjectRotater : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		base.transform.Rotate(this.axis * 2f * Time.deltaTime);
	}

	public Vector3 axis;
}
