// A test for each thing the game offers, then the rules they rest on, each on the example's "Game" scene driven as the
// start drives it. The engine's state is static: the tests stay in this one class, which xunit runs one at a time.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    static readonly string[] attacks = { "ChargeAttack", "CrownAttack", "MeleeCharge", "ShootAttack", "SpecialAttack" };

    public GameTests()
    {
        Time.timeScale = 1f;
        Program.Start();
    }

    // Runs the commands; returns what the last one printed.
    static string Run(params string[] commands) => commands.Select(Program.Run).ToArray().Last();

    static string[] Attacks(string output) => output.Split('\n').Select(l => l.Replace("Boss animates ", "")).Where(attacks.Contains).ToArray();

    static Transform Of(string name) => GameObject.Find(name).transform;

    static Rigidbody2D Body(string name) => Of(name).GetComponent<Rigidbody2D>();

    static void Place(string name, float x, float y = 0f) => Of(name).position = new Vector3(x, y, 0f);

    [Fact]
    public void StartMakesPlayerHeartsAndBossAndIgnoresPlatforms()
    {
        string output = Program.Start();
        Assert.Contains("HP 6/6 | hearts full full full | boss 1.00 | stagger 1.00 | Player", output);
        Assert.Equal(5, output.Split('\n').Count(l => l.EndsWith(" ignores collisions with Platform")));
    }

    [Fact]
    public void BossChasesAndFacesThePlayer()
    {
        Run("wait 0.5");
        Assert.Equal(6.96, Of("Boss").position.x, 2);
        Assert.Equal(-1f, Of("Boss").localScale.x);
    }

    [Fact]
    public void BossAttacksOnItsTimerAndNotAgainUntilUnset()
    {
        Assert.Single(Attacks(Run("wait 1.1")));
        Assert.Empty(Attacks(Run("wait 2")));
        Assert.Single(Attacks(Run("Boss UnsetBossAttacking", "wait 1.1")));
        Run("Boss UnsetBossAttacking", "Boss SetBossAttacking");
        Assert.Empty(Attacks(Run("wait 2")));
        Assert.Equal(Vector2.zero, Body("Boss").velocity);
    }

    [Fact]
    public void ChargeAndMeleeChargeDash()
    {
        Run("Boss SetCharge");
        Assert.Equal(-10f, Body("Boss").velocity.x);
        Run("Boss UnsetCharge");
        Assert.Equal(-2f, Body("Boss").velocity.x);
        Run("Boss SetBossAttacking", "Boss MeleeChargeMove");
        Assert.Equal(-20f, Body("Boss").velocity.x);
        Run("Boss MeleeChargeStop");
        Assert.Equal(Vector2.zero, Body("Boss").velocity);
    }

    [Fact]
    public void ShootThrowsABallByDistanceGoneAfterThreeSeconds()
    {
        Assert.Contains("Boss plays bounce", Run("Boss BasketBallSound"));
        Run("Boss StartBallRoutine");
        Assert.Equal(new Vector2(-3f, 1f), Body("Ball").velocity);
        Assert.Equal(Of("Boss").position.x - 3.02, Of("Ball").position.x, 2);
        Run("wait 2.9");
        Assert.NotNull(GameObject.Find("Ball"));
        Run("wait 0.2");
        Assert.Null(GameObject.Find("Ball"));
        Place("Player", -30f);
        Run("Boss StartBallRoutine");
        Assert.Equal(new Vector2(-8f, 3f), Body("Ball").velocity);
    }

    [Fact]
    public void HitTakesHealthAndFlashesRed()
    {
        Assert.Contains("boss 0.90", Run("HitBox EnemyHit 50"));
        Assert.True(Of("Boss").GetComponent<SpriteRenderer>().material.color.g < 1f);
        Run("wait 0.6");
        Assert.Equal(Color.white, Of("Boss").GetComponent<SpriteRenderer>().material.color);
    }

    [Fact]
    public void EnrageOnceAtHalfHealthThenRisesAndComesDown()
    {
        Assert.Contains("Boss animates Enrage", Run("HitBox EnemyHit 250"));
        Assert.Equal(Vector2.zero, Body("Boss").velocity);
        Assert.DoesNotContain("Enrage", Run("HitBox EnemyHit 10"));
        Assert.Contains("HP 4/6", Run("Boss OnCollisionStay2D Player"));
        Assert.Contains("layers 6 and 7 ignore each other", Run("Boss BasketBossEnrageAttack"));
        Rigidbody2D body = Body("Boss");
        Assert.Equal((-2f, -4f, 10f), (body.gravityScale, body.velocity.x, body.velocity.y));
        Assert.Contains("layers 6 and 7 collide", Run("Boss StopBasketBossEnrageAttack"));
        Assert.Equal((5f, 0f), (body.gravityScale, Of("Boss").position.x));
        Assert.Contains("| Shadow", Run("Boss ShowShadow"));
        Place("Player", -10f);
        Assert.DoesNotContain("| Shadow", Run("Boss HideShadow"));
        Assert.Equal(-2f, body.velocity.x);
    }

    [Fact]
    public void DeathKeepsOnlyTheGroundColliderThenTheWinScreenLeadsToTheTitle()
    {
        Assert.Contains("Boss animates isDead", Run("HitBox EnemyHit 500"));
        Collider2D[] colliders = Of("Boss").GetComponentsInChildren<Collider2D>();
        Assert.Equal(new[] { "GroundCollider" }, colliders.Where(c => c.enabled).Select(c => c.gameObject.name));
        Assert.Equal(5, colliders.Length);
        Run("wait 0.5");
        Assert.Equal(Vector2.zero, Body("Boss").velocity);
        Assert.Contains("screens WinScreen", Run("Boss CallWinScreen"));
        Run("Boss BasketBossDeath");
        Assert.Null(GameObject.Find("Boss"));
        Assert.Null(GameObject.Find("GroundCollider"));
        Assert.Contains("load scene Title", Run("key Return"));
        Assert.Empty(Engine.objects);
    }

    [Fact]
    public void StunAtNoStaggerHoldsOffAttacksForFiveSeconds()
    {
        Run("Boss BasketBossCrownAttack", "Boss SetParryTrue");
        Assert.Contains("Boss animates isStunned", Run(Enumerable.Repeat("Boss AttackParried", 5).ToArray()));
        string output = Run("wait 4.9");
        Assert.Empty(Attacks(output));
        Assert.Contains("stagger 0.00", output);
        Assert.Equal(Vector2.zero, Body("Boss").velocity);
        Assert.Contains("stagger 1.00", Run("wait 0.2"));
        Assert.Equal(-2f, Body("Boss").velocity.x);
    }

    [Fact]
    public void ContactDamageOnlyForThePlayerAndNotDuringInvincibility()
    {
        Assert.Contains("HP 5/6 | hearts full full half", Run("Boss OnCollisionStay2D Player"));
        Assert.Contains("HP 5/6", Run("Boss OnCollisionStay2D Player"));
        Assert.Contains("HP 5/6", Run("wait 1.1", "Boss OnCollisionStay2D Platform"));
        Assert.Contains("HP 4/6 | hearts full full empty", Run("Boss OnCollisionStay2D Player"));
    }

    [Fact]
    public void ForcebackDamagesAndPushesThePlayer()
    {
        string output = Run("Forceback OnTriggerEnter2D Player", "wait 0.2");
        Assert.Contains("HP 5/6", output);
        Assert.Contains("Player (-1.50, 0.00)", output);
    }

    [Fact]
    public void GameOverStopsTimeAndRReloadsTheGame()
    {
        Assert.Contains("HP 0/6 | hearts empty empty empty", Run(Enumerable.Repeat("Forceback OnTriggerEnter2D Player", 6).ToArray()));
        float stopped = Time.time;
        Assert.Contains("screens GameOverScreen", Run("wait 1"));
        Assert.Equal(stopped, Time.time);
        Assert.Contains("load scene Game", Run("key R"));
        Assert.Contains("HP 6/6 | hearts full full full", Run("wait 0.1"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void EscapeQuitsTheFight()
    {
        Assert.Contains("quit", Run("key Escape"));
    }

    [Fact]
    public void ChangeMusicSwapsThePlayersMusicForTheBosss()
    {
        Assert.Contains("Player plays stage music", Program.Start());
        Assert.Contains("Player stops stage music\nBoss plays boss music", Run("Boss changeMusic"));
    }

    [Fact]
    public void ShadowStaysUnderTheRisingBossShrinkingToItsMaximumHeight()
    {
        foreach (float height in new[] { 5f, 9f })
        {
            Place("Boss", 8f, height);
            Run("wait 0.02");
            Assert.Equal(0.1f, Of("Shadow").localScale.x, 3);
        }
        Place("Boss", 8f);
        Run("Boss BasketBossEnrageAttack", "wait 0.3");
        Vector3 boss = Of("Boss").position;
        Transform shadow = Of("Shadow");
        Assert.Equal((boss.x, 0f), (shadow.position.x, shadow.position.y));
        Assert.Equal(1f - 0.9f * boss.y / 5f, shadow.localScale.x, 3);
    }

    [Fact]
    public void CameraFollowsThePlayerSmoothly()
    {
        Place("Player", 10f);
        Run("wait 0.2");
        Assert.InRange(Of("Camera").position.x, 0.1f, 9f);
        Run("wait 5");
        Assert.Equal(10f, Of("Camera").position.x, 1);
    }

    [Fact]
    public void EffectIsRemovedOnceItsAnimationHasPlayed()
    {
        Run("wait 0.4");
        Assert.NotNull(GameObject.Find("Effect"));
        Run("wait 0.2");
        Assert.Null(GameObject.Find("Effect"));
    }

    [Fact]
    public void AttackChoiceFollowsDistanceAndEnrage()
    {
        Assert.Equal(new[] { "ChargeAttack", "ShootAttack" }, Choices(20f));
        Assert.Equal(new[] { "CrownAttack", "MeleeCharge" }, Choices(2f));
        Run("HitBox EnemyHit 250");
        Assert.Equal(new[] { "ChargeAttack", "ShootAttack", "SpecialAttack" }, Choices(20f));
    }

    // The attacks seen over 40 rounds, the player put that far from the boss before each.
    static IEnumerable<string> Choices(float distance)
    {
        SortedSet<string> seen = new SortedSet<string>();
        for (int round = 0; round < 40; round++)
        {
            Place("Player", Of("Boss").position.x - distance);
            seen.UnionWith(Attacks(Run("wait 1.1")));
            Run("Boss UnsetBossAttacking");
        }
        return seen;
    }

    [Fact]
    public void ParryInItsWindowStaggersCrownMeleeChargeAndChargeOnly()
    {
        Assert.Contains("stagger 1.00", Run("Boss BasketBossChargeAttack", "ChargeHitbox AttackParried"));
        string output = Run("Boss SetParryTrue", "ChargeHitbox AttackParried");
        Assert.Contains("Boss plays parry\nBoss animates isParried", output);
        Assert.Contains("stagger 0.80", output);
        Assert.Contains("stagger 0.60", Run("Boss BasketBossCrownAttack", "Boss AttackParried"));
        Assert.Contains("stagger 0.40", Run("Boss BasketBossMeleeChargeAttack", "Boss AttackParried"));
        Assert.Contains("stagger 0.40", Run("Boss StartBallRoutine", "Boss AttackParried"));
        Assert.Contains("stagger 0.40", Run("Boss UnsetBossAttacking", "Boss AttackParried"));
        Assert.Contains("stagger 0.40", Run("Boss BasketBossCrownAttack", "Boss SetParryFalse", "Boss AttackParried"));
    }

    [Fact]
    public void HeartsForAnOddMaximumEndInAHalfHeart()
    {
        PlayerControls.Instance.playerMaxHP = 5;
        PlayerControls.Instance.playerHP = 5;
        Assert.Contains("hearts full full half |", Run("Hearts CreateHearts"));
    }
}
