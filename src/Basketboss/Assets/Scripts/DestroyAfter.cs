/*
 * Destroys its object once the animation state playing on layer 0 at Start has run for its length.
 */
using UnityEngine;

public class DestroyAfter : MonoBehaviour
{
	void Start()
	{
		Destroy(gameObject, GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
	}
}
