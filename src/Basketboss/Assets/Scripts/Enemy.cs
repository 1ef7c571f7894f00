/*
 * Base class for the boss and its hitboxes. It holds hp, speed, damage and stagger stats, applies
 * hits with a red flash, and deals contact damage to the player while touching. It also tracks
 * facing by mirroring the x scale and keeps a parry-window flag together with the attack a parry
 * would answer. Subclasses override Start, EnemyHit and AttackParried to change stats or forward
 * calls to the boss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour
{
	//Script
	[SerializeField]
	protected PlayerControls player;

	protected Rigidbody2D rb;
	protected SpriteRenderer sr;

	protected BasketBoss bb;

	//Stats
	[Space(5)]
	[Header("Enemy Basic Stats")]
	[SerializeField]
	protected float hp;
	[SerializeField]
	protected float maxHp;
	[SerializeField]
	protected float speed;
	[SerializeField]
	protected int enemyDamage;

	[SerializeField]
	protected float staggerHP;
	[SerializeField]
	protected float maxStaggerHP;

	protected float resetSpeed;

	bool isFlashing;
	public bool isParriable;

	protected bool facingRight;

	protected ParriableAttacks parriedAttack;

	protected virtual void Awake()
	{
		rb = GetComponent<Rigidbody2D>();
		sr = GetComponent<SpriteRenderer>();
		player = PlayerControls.Instance;
		bb = GetComponent<BasketBoss>();
	}

	protected virtual void Start()
	{
		maxStaggerHP = 5f;
		// Subclasses that override Start must call base.Start before setting their own values, or
		// these defaults overwrite them.
		staggerHP = maxStaggerHP;
		hp = 100;
		maxHp = hp;
		enemyDamage = 1;
		speed = 2f;
		// Stored so that a temporarily changed speed can be restored later.
		resetSpeed = speed;
		isFlashing = false;

		parriedAttack = ParriableAttacks.None;
	}

	protected virtual void Update() { }

	public virtual void EnemyHit(float damageTaken)
	{
		hp -= damageTaken;

		// A hit during a running flash still lowers hp but does not restart the flash.
		if (!isFlashing)
		{
			StartCoroutine(FlashColor());
		}
	}

	IEnumerator FlashColor()
	{
		isFlashing = true;

		float duration = 0.5f;
		float elapsed = 0f;

		while (elapsed < duration)
		{
			// PingPong on Time.time * 10 swings t from 0 to 1 and back every 0.2 seconds, so the
			// sprite blinks about two and a half times during the 0.5-second flash.
			float t = Mathf.PingPong(Time.time * 10f, 1f);
			sr.material.color = Color.Lerp(Color.white, Color.red, t);

			elapsed += Time.deltaTime;
			yield return null;
		}

		sr.material.color = Color.white;
		isFlashing = false;

	}

	public virtual void EnemyParryHit()
	{
		staggerHP--;
	}


	private void OnCollisionStay2D(Collision2D collision)
	{
		// Runs every physics step while touching, so damage repeats unless the player has iframes.
		if (collision.gameObject.CompareTag("Player") && PlayerControls.Instance.playerState.iframeSource == IframeSource.None)
		{
			OnCollide();
		}
	}

	public virtual void OnCollide()
	{
		PlayerControls.Instance.TakeDamage(enemyDamage);
	}

	protected virtual void Flip()
	{
		facingRight = !facingRight;

		Vector3 scale = transform.localScale;
		scale.x *= -1;
		transform.localScale = scale;
	}

	public virtual void AttackParried()
	{
		if (parriedAttack == ParriableAttacks.Ball)
		{
			if (isParriable)
			{
				// Destroy is deferred to the end of the frame, so the next line still runs.
				Destroy(gameObject);
				parriedAttack = ParriableAttacks.None;
			}
		}

	}

	public virtual void SetParryTrue()
	{
        isParriable = true;
	}

	public virtual void SetParryFalse()
	{
		isParriable = false;
	}
}
