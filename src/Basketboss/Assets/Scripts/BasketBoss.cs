/*
 * Runs a basketball-themed boss fight. Each frame Update checks the health thresholds, the
 * distance to the player and the stagger meter, then BasketBossAttack counts down a timer and
 * picks a ranged or melee attack by distance and by chance. The attack methods only set
 * parriedAttack, reset the timer and fire Animator triggers. Movement, charging, the thrown ball,
 * the shadow and the parry windows are handled by the other parameterless methods, which flip the
 * shared flags bossAttacking and isCharging that FixedUpdate reads to set velocity.
 * UnsetBossAttacking ends an attack, and parries lower staggerHP until BossStunned freezes the
 * boss for five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BasketBoss : Enemy
{

    [SerializeField]
    public WinScreen winScreen;

    public Animator bossAnim;

    /// <summary>
    /// Same component that Enemy.Awake stores in rb; this class uses bossrb throughout.
    /// </summary>
    Rigidbody2D bossrb;
    Rigidbody2D ballrb;
    BossShadow bossSh;

    [Header("Boss Attack Settings")]
    [SerializeField]
    private BossHealthBar healthBar;
    [SerializeField]
    private StaggerBar staggerBar;
    [SerializeField]
    private float bossAttackTimer;
    [SerializeField]
    private float bossAttackTimerReset;
    [SerializeField]
    private float distanceToPlayer;
    [SerializeField]
    private float chargeSpeed;
    [SerializeField]
    private bool bossAttacking;
    [SerializeField]
    private bool isCharging;

    [SerializeField]
    private GameObject ball;

    private AudioSource basketBossAudio;
    [SerializeField]
    private AudioClip basketBallSound;
    [SerializeField]
    private AudioClip parrySound;

    private bool isDead;
    private bool isStunned;
    public bool enraged;

    /// <summary>
    /// The player's x offset when SetCharge ran, clamped to [-1, 1]; FixedUpdate reads only its
    /// sign.
    /// </summary>
    private float chargeDir;

    protected override void Start()
    {
        bossrb = GetComponent<Rigidbody2D>();
        bossAnim = GetComponent<Animator>();
        healthBar = GetComponentInChildren<BossHealthBar>();
        staggerBar = GetComponentInChildren<StaggerBar>();
        bossSh = GetComponentInChildren<BossShadow>();
        basketBossAudio = GetComponent<AudioSource>();

        // Must run before the assignments below, because Enemy.Start sets hp to 100, speed to 2
        // and the stagger values, and these lines then override hp and maxHp for the boss.
        base.Start();

        bossrb.gravityScale = 4f;
        bossrb.mass = 200f;
        // With a reset of 1, the boss waits about one second between the end of one attack and the
        // next.
        bossAttackTimerReset = 1;
        bossAttackTimer = bossAttackTimerReset;
        chargeSpeed = 10;

		// Enrage triggers at maxHp / 2, so at 250 hp or less here.
		hp = 500;
        maxHp = 500;
        staggerHP = 5;
        isDead = false;

        // Only platforms that are already tagged and present when Start runs are ignored.
        IgnorePlatformCollisions();
	}

	protected override void Awake()
    {
        base.Awake();
    }

    protected override void Update()
    {
        // Order matters here. ParryStun runs before the isStunned check, and StartCoroutine runs
        // BossStunned up to its first yield at once, so the same frame that stagger reaches zero
        // already skips attacking.
        checkHP();
        distanceToPlayer = Vector3.Distance(transform.position, PlayerControls.Instance.transform.position);
        ParryStun();
        healthBar.UpdateHealthBar(hp, maxHp);

        // While stunned, the stagger bar is not refreshed here, which is why BossStunned redraws
        // both bars itself.
        if (isStunned)
        {
            return;
        }
        BasketBossAttack();
        staggerBar.UpdateStagger(staggerHP, maxStaggerHP);
    }

    private void FixedUpdate()
    {
        // Charging replaces the velocity every physics step with a fixed horizontal speed and zero
        // vertical speed, so gravity has no effect during a charge.
        if (isCharging)
        {
            // A chargeDir of exactly 0 (player directly above or below) falls to the else branch
            // and charges toward positive x.
            if(chargeDir < 0)
			{
                bossrb.velocity = new Vector2(chargeSpeed * -1, 0);
            }
            else
			{
                bossrb.velocity = new Vector2(chargeSpeed, 0);
            }
            
            return;
        }
        if(!bossAttacking && !isCharging && !isStunned && !isDead)
		{
            MoveTowards();
		}
	}

    void BasketBallSound()
	{
        basketBossAudio.PlayOneShot(basketBallSound);
	}

	/// <summary>
	/// The x offset is clamped to [-1, 1], so the boss walks at full speed when more than one unit
	/// away and slows inside that range. For example, an offset of 0.5 with speed 2 gives a
	/// velocity of 1. The vertical velocity is kept so gravity still applies.
	/// </summary>
	private void MoveTowards()
    {
        float direction = PlayerControls.Instance.transform.position.x - transform.position.x;
        direction = Mathf.Clamp(direction, -1, 1);
        bossrb.velocity = new Vector2(speed * direction, bossrb.velocity.y);

        // In this class, facingRight true goes with facing negative x; MeleeChargeMove and
        // ThrowBall use the same convention. So the boss flips when moving left while facingRight
        // is false, or when moving right while it is true.
        if (direction < 0 && !facingRight)
        {
            Flip();
        }
        else if (direction > 0 && facingRight)
        {
            Flip();
        }
    }

	private void TrackPlayer()
	{
        float direction = PlayerControls.Instance.transform.position.x - transform.position.x;
        direction = Mathf.Clamp(direction, -1, 1);

        if (direction < 0 && !facingRight)
        {
            Flip();
        }
        else if (direction > 0 && facingRight)
        {
            Flip();
        }
    }

    /// <summary>
    /// Both checks are guarded by flags, so each transition fires its trigger only once even though
    /// checkHP runs every frame.
    /// </summary>
    void checkHP()
    {
        if (hp <= maxHp / 2 && !enraged)
        {
            bossrb.velocity = Vector2.zero;
            enraged = true;
            // Enraged contact damage doubles from the default of 1 set in Enemy.Start.
            enemyDamage = 2;
            bossAnim.SetTrigger("Enrage");
        }

        if (hp <= 0 && !isDead)
        {
            bossrb.velocity = Vector2.zero;
            // Includes the boss's own colliders. Only objects named "GroundCollider" stay enabled,
            // so the body keeps resting on the floor while it can no longer touch the player or be
            // hit.
            foreach(Collider2D col in GetComponentsInChildren<Collider2D>())
			{
                if (col.gameObject.name != "GroundCollider")
                {
                    col.enabled = false;
                }
			}
            isDead = true;
            bossAnim.SetTrigger("isDead");
        }
    }

    private void CallWinScreen()
	{
        winScreen.Setup();
    }

    private void changeMusic()
	{
        PlayerControls.Instance.playerAudio.Stop();
        basketBossAudio.Play();
    }

    /// <summary>
    /// The isStunned guard stops a second BossStunned coroutine from starting while one is already
    /// running.
    /// </summary>
    void ParryStun()
    {
        if (staggerHP <= 0 && !isStunned)
        {
            StartCoroutine(BossStunned());
        }
    }

    IEnumerator BossStunned()
    {
        // Update returns early once isStunned is set, so these calls make the bars show the
        // emptied stagger meter during the stun.
        healthBar.UpdateHealthBar(hp, maxHp);
        staggerBar.UpdateStagger(staggerHP, maxStaggerHP);
        isStunned = true;
        bossrb.velocity = Vector2.zero;
        bossAnim.SetTrigger("isStunned");
        yield return new WaitForSeconds(5f);
        // Stagger refills only after the full five seconds have passed.
        staggerHP = maxStaggerHP;
        bossAnim.SetBool("isWalking", true);
        isStunned = false;
    }

    public override void EnemyHit(float damageTaken)
    {
        base.EnemyHit(damageTaken);
    }

	/// <summary>
	/// Uses a fixed speed of 20 regardless of chargeSpeed. That velocity stays until
	/// MeleeChargeStop or another method changes it.
	/// </summary>
	private void MeleeChargeMove()
	{
        if (facingRight)
        {
            bossrb.velocity = new Vector2(-20, 0);
        }
        else
        {
            bossrb.velocity = new Vector2(20, 0);
        }
    }

    private void MeleeChargeStop()
	{
        bossrb.velocity = Vector2.zero;
    }

    private void BasketBossMeleeChargeAttack()
	{
        bossAnim.SetTrigger("MeleeCharge");
        parriedAttack = ParriableAttacks.MeleeCharge;
        bossAnim.SetBool("isAttacking", true);
        bossAttackTimer = bossAttackTimerReset;
    }

	private void BasketBossDeath()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// IgnoreLayerCollision changes the global layer matrix, so layers 6 and 7 stop colliding for
    /// every object until StopBasketBossEnrageAttack turns it back on. Negative gravity plus an
    /// upward push make the boss rise. Speed doubles here and HideShadow restores it to resetSpeed.
    /// </summary>
    private void BasketBossEnrageAttack()
    {
        Physics2D.IgnoreLayerCollision(6, 7);
        bossAnim.SetBool("isAttacking", true);
        bossrb.gravityScale = -2;
        bossrb.velocity += new Vector2(0, 10);
        speed = speed * 2;
        bossAnim.SetBool("isEnraged", true);
    }

    private void StopBasketBossEnrageAttack()
    {
        
        // Snaps the boss horizontally onto the player while keeping its height. The gravity scale
        // of 5 then pulls it down faster than the 4 set in Start.
        transform.position = new Vector2(PlayerControls.Instance.transform.position.x, transform.position.y);
        bossrb.gravityScale = 5;
        bossAnim.SetBool("isAttacking", false);
        Physics2D.IgnoreLayerCollision(6, 7, false);
        
    }

    private void ShowShadow()
    {
        bossSh.GetComponent<Renderer>().enabled = true;
    }

    private void HideShadow()
	{
        speed = resetSpeed;
        bossSh.GetComponent<Renderer>().enabled = false;
    }

    /// <summary>
    /// The timer decreases whenever no attack can start, including while an attack is running. Each
    /// attack method sets it back to bossAttackTimerReset.
    /// </summary>
    private void BasketBossAttack()
    {
        
        if (bossAttackTimer <= 0 && !bossAttacking)
        {
            
            bossAttacking = true;
            // For example, a player 5 or more units away gets a ranged attack, while one 4.9 units
            // away gets a melee attack.
            if(distanceToPlayer >= 5)
			{
                BasketBossRangeAttack();
            }
            else
			{
                BasketBossMeleeAttack();
            }
        }
        else
        {
            bossAttackTimer -= Time.deltaTime;
        }
    }

    void BasketBossRangeAttack()
    {
        int chance;

        // Random.Range with ints excludes its upper bound. An enraged boss rolls 0, 1 or 2, so
        // only it can reach the special attack branch.
        if (enraged)
        {
            chance = Random.Range(0,3);
        }
		else
		{
            chance = Random.Range(0,2);
		}


        if (chance == 0)
        {
            BasketBossChargeAttack();
        }
        else if (chance == 1)
        {
            BasketBossShootAttack();
        }
        else
        {
            // Unlike the other choices, this branch does not reset the timer or set isAttacking or
            // parriedAttack.
            bossAnim.SetTrigger("SpecialAttack");
        }
    }

    void BasketBossMeleeAttack()
	{
        int chance;

        // Rolls 0 or 1, giving each melee attack an equal chance.
        chance = Random.Range(0,2);

        if(chance == 0)
		{
            BasketBossCrownAttack();
        }
        else
		{
            BasketBossMeleeChargeAttack();
        }
	}

    void BasketBossCrownAttack()
    {
        parriedAttack = ParriableAttacks.Crown;
        bossAttackTimer = bossAttackTimerReset;
        bossAnim.SetBool("isAttacking", true);
        bossAnim.SetTrigger("CrownAttack");
    }

    void BasketBossShootAttack()
    {
        bossrb.velocity = Vector2.zero;
        bossAttackTimer = bossAttackTimerReset;
        bossAnim.SetBool("isAttacking", true);
        bossAnim.SetTrigger("ShootAttack");
    }

    void BasketBossChargeAttack()
    {
        parriedAttack = ParriableAttacks.Charge;
        bossrb.velocity = Vector2.zero;
        bossAttackTimer = bossAttackTimerReset;
        bossAnim.SetBool("isAttacking", true);
        bossAnim.SetTrigger("ChargeAttack");
    }

    /// <summary>
    /// Direction is sampled once at the start of the charge, so the charge does not steer if the
    /// player moves afterwards.
    /// </summary>
    void SetCharge()
	{
        isCharging = true;
        chargeDir = PlayerControls.Instance.transform.position.x - transform.position.x;
        chargeDir = Mathf.Clamp(chargeDir, -1, 1);
    }

    void UnsetCharge()
	{
        isCharging = false;
	}

    void SetBossAttacking()
    {
        bossrb.velocity = Vector2.zero;
        bossAttacking = true;
    }

    /// <summary>
    /// Public so other objects can end an attack. Setting parriedAttack to None here closes the
    /// parry window for whichever attack was running.
    /// </summary>
    public void UnsetBossAttacking()
    {
        bossAttacking = false;
        bossAnim.SetBool("isAttacking", false);
        bossAnim.SetBool("isWalking", true);
        bossrb.velocity = Vector2.zero;
        bossAttackTimer = bossAttackTimerReset;
        parriedAttack = ParriableAttacks.None;
    }

    void StartBallRoutine()
	{
        parriedAttack = ParriableAttacks.Ball;
        StartCoroutine(ThrowBall());
    }

    IEnumerator ThrowBall()
    {
        // Places the spawn point 3 units in front of the boss, using the same facingRight
        // convention as MoveTowards, and 1.5 units up.
        Vector3 spawnOffset;
        if(!facingRight)
		{
            spawnOffset = new Vector3(3f, 1.5f, 0f);
		}
		else
		{
            spawnOffset = new Vector3(-3f, 1.5f, 0f);
		}
        GameObject ballInstance = Instantiate(ball, transform.position + spawnOffset, Quaternion.identity);
        {
            // Scale is set while the ball is parented, so the factor of 2 is applied relative to
            // the boss's scale. SetParent(null) then keeps the world transform and detaches the
            // ball so it no longer follows the boss.
            ballInstance.transform.SetParent(transform);
            ballInstance.transform.localScale = new Vector3(2f, 2f, 2f);
            ballrb = ballInstance.GetComponent<Rigidbody2D>();
            ballInstance.transform.SetParent(null);
            ballrb.gravityScale = 0.5f;
        }
        distanceToPlayer = Vector3.Distance(transform.position, PlayerControls.Instance.transform.position);
       // Near throws (under 10 units) are slow and flat; far ones are faster and higher. At
       // exactly 10 units, no branch runs and the ball's velocity is left unchanged.
       if(distanceToPlayer < 10 && !facingRight)
       {
			ballrb.velocity = new Vector2(3f, 1f);
       }
       else if(distanceToPlayer < 10 && facingRight)
	   {
            ballrb.velocity = new Vector2(-3f, 1f);
       }
       else if(distanceToPlayer > 10 && !facingRight)
	   {
            ballrb.velocity = new Vector2(8f, 3f);
       }
       else if(distanceToPlayer > 10 && facingRight)
	   {
            ballrb.velocity = new Vector2(-8, 3);
       }
        // The ball is removed after three seconds whether or not it hit anything.
        yield return new WaitForSeconds(3.0f);
        Destroy(ballInstance);
    }
    private void BossDeath()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Every branch requires isParriable, which is toggled by SetParryTrue and SetParryFalse. A
    /// successful parry plays the sound, stops the boss and lowers staggerHP by one through
    /// EnemyParryHit. ParriableAttacks.Ball has no branch here, and base.AttackParried is not
    /// called.
    /// </summary>
    public override void AttackParried()
    {
        if (parriedAttack == ParriableAttacks.Crown)
        {
            if (isParriable)
            {
                basketBossAudio.PlayOneShot(parrySound);
                bossAnim.SetTrigger("isParried");
                bossrb.velocity = Vector3.zero;
                EnemyParryHit();
            }
        }

        if (parriedAttack == ParriableAttacks.MeleeCharge)
        {
            if (isParriable)
            {
                basketBossAudio.PlayOneShot(parrySound);
                bossAnim.SetTrigger("isParried");
                bossrb.velocity = Vector3.zero;
                EnemyParryHit();
            }
        }

        if (parriedAttack == ParriableAttacks.Charge)
        {
            if (isParriable)
            {
                basketBossAudio.PlayOneShot(parrySound);
                bossAnim.SetTrigger("isParried");
                bossrb.velocity = Vector3.zero;
                EnemyParryHit();
            }
        }
    }

    /// <summary>
    /// Every boss collider, including those on children, ignores the first Collider2D on each
    /// object tagged "Platform", so the boss passes through platforms.
    /// </summary>
    void IgnorePlatformCollisions()
	{
        Collider2D[] colliders = GetComponentsInChildren<Collider2D>();
        GameObject[] platforms = GameObject.FindGameObjectsWithTag("Platform");

		foreach(GameObject platform in platforms)
		{
            Collider2D platformCol = platform.GetComponent<Collider2D>();
            foreach(Collider2D col in colliders)
			{
                Physics2D.IgnoreCollision(col, platformCol);
			}
		}
	}
}
