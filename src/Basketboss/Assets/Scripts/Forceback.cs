/*
 * Trigger zone on a boss child. When the player enters, it deals the boss's contact damage and
 * starts a knockback from the point of this box nearest the player. Unlike Enemy's collision
 * damage, it makes no iframe check.
 */
using UnityEngine;

public class Forceback : MonoBehaviour
{
    private BasketBoss bb;
    private BoxCollider2D collider;

	private void Start()
	{
        bb = GetComponentInParent<BasketBoss>();
        collider = GetComponent<BoxCollider2D>();
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.CompareTag("Player"))
		{
            bb.OnCollide();
            Vector2 origin = PlayerControls.Instance.transform.position;
            Vector2 originInCollider = collider.ClosestPoint(origin);
            StartCoroutine(PlayerControls.Instance.ForceKnockBackOverDistance(originInCollider, 1.5f, 0.1f));
        }
	}
}
