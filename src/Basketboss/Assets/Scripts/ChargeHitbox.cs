/*
 * Forwards parries on this child object to the parent BasketBoss. Start skips base.Start, so
 * Enemy's default stats are never set here.
 */
using UnityEngine;

public class ChargeHitbox : Enemy
{
	protected override void Start()
	{
        bb = GetComponentInParent<BasketBoss>();
	}

	public override void AttackParried()
	{
        if(bb != null)
		{
            bb.AttackParried();
		}
	}
}
