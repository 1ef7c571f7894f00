/*
 * Passes damage taken by this child hitbox on to the parent BasketBoss, so hits lower the boss's
 * own hp.
 */
using UnityEngine;

public class BossHitBox : Enemy
{
    protected override void Start()
    {
        base.Start();
        bb = GetComponentInParent<BasketBoss>();
    }

    public override void EnemyHit(float damageTaken)
    {
        bb.EnemyHit(damageTaken);
    }
}
