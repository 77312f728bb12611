/*
 * Applies one inspector-set friction value to both static and dynamic friction of this object's
 * collider material at startup.
 */
using UnityEngine;

public class ColliderFriction : MonoBehaviour
{
	public float frictionValue;

	void Start()
	{
		// Applied only once in Start, so later changes to frictionValue are not picked up.
		GetComponent<Collider>().material.staticFriction = frictionValue;
		GetComponent<Collider>().material.staticFriction2 = frictionValue;
		GetComponent<Collider>().material.dynamicFriction = frictionValue;
		GetComponent<Collider>().material.dynamicFriction2 = frictionValue;
	}
}
