/*
 * Checks single rules of the scripts by setting values or calling methods directly, then stepping
 * with Play.Line or Engine.Frame. Each test starts from the newly built scene that SceneTest gives
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerRules : SceneTest
{
    [Fact]
    public void TakeDamageKeepsTwoOrTakesOneNearDeath()
    {
        Play.Line("1");
        var player = ForestArea.Player.GetComponent<PlayerScript>();
        UI.HP = 6;
        // From 6, hits of 2 should leave 4 and then 2; a hit of 4 on 2 hearts should leave 1, not
        // 0.
        player.TakeDamage(2);
        Assert.Equal(4, UI.HP);
        player.TakeDamage(2);
        Assert.Equal(2, UI.HP);
        player.TakeDamage(4);
        Assert.Equal(1, UI.HP);
    }

    [Fact]
    public void AHitGivesOneSecondWithoutDamage()
    {
        Play.Line("1");
        ForestArea.Player.transform.position = new Vector3(-4, -4, 0);
        Play.Line("1");
        Assert.Equal(2, UI.HP);
        var damager = Find("Damager").GetComponent<CircleCollider2D>();
        // Engine sends OnTriggerEnter2D only when a pair starts touching. Switching the Damager
        // off for a frame ends the contact, and switching it back on starts a new one.
        void TouchAgain()
        {
            damager.enabled = false;
            Play.Line("1");
            damager.enabled = true;
            Play.Line("1");
        }
        TouchAgain();
        Assert.Equal(2, UI.HP);
        // 60 frames make one second, after which the same touch is expected to hurt again.
        Play.Line("60");
        TouchAgain();
        Assert.Equal(1, UI.HP);
    }

    [Fact]
    public void WithoutMPNeitherShotNorDashHappens()
    {
        UI.MP = 0;
        Play.Line("1 Fire1");
        Play.Line("5 Fire2");
        Assert.Null(Find("Projectile"));
        Assert.Equal(0, At("Player").y);
    }
}

public class ShotRules : SceneTest
{
    [Fact]
    public void FourFeathersShootWithPowerOneAndFiveWithTwo()
    {
        Play.Line("1 Horizontal=1");
        var bee = Find("Bee").GetComponent<EnemyScript>();
        bee.HP = 5;
        // With 4 feathers the shot should take 1 HP from 5; with 5 feathers it should take 2 more.
        UI.feathers = 4;
        Play.Line("1 Fire1");
        Play.Line("40");
        Assert.Equal(4, bee.HP);
        UI.feathers = 5;
        Play.Line("1 Fire1");
        Play.Line("40");
        Assert.Equal(2, bee.HP);
    }

    [Theory]
    [InlineData(0, 1, 0.04f, 270)]
    [InlineData(0, -1, 0.1f, 90)]
    [InlineData(1, 0, 0.06f, 180)]
    [InlineData(-1, 0, 0.06f, 0)]
    [InlineData(0.7071f, 0.7071f, 0.04f, 225)]
    [InlineData(0.7071f, -0.7071f, 0.1f, 135)]
    [InlineData(-0.7071f, 0.7071f, 0.04f, 315)]
    [InlineData(-0.7071f, -0.7071f, 0.1f, 45)]
    public void AShotArmsAfterItsDelayWithItsSpriteTurned(float x, float y, float delay, float angle)
    {
        // The copy is placed at (0, 9), clear of other colliders. Frames of delay - 0.005 s and
        // then 0.01 s put the two checks just before and just after the delay.
        var shot = (GameObject)Object.Instantiate(ForestArea.Player.GetComponent<PlayerScript>().Projectile, new Vector3(0, 9, 0), Quaternion.identity);
        shot.GetComponent<Projectile>().SetDirection(x, y, 1);
        Assert.Equal(angle, shot.GetComponent<Projectile>().sprite.transform.rotation.eulerAngles.z);
        Engine.Frame(delay - 0.005f);
        Assert.False(shot.GetComponent<CircleCollider2D>().enabled);
        Engine.Frame(0.01f);
        Assert.True(shot.GetComponent<CircleCollider2D>().enabled);
    }
}

public class EnemyRules : SceneTest
{
    [Fact]
    public void TheBeeAimsAtThePlayerWithin70Degrees()
    {
        Play.Line("1");
        var bee = Find("Bee").GetComponent<BeehaviourGetit>();
        // The needle original was taken out of Engine.objects, so only the three fired copies are
        // found, in firing order. A player nearly straight above or below is expected to give 290
        // and 70, while (5, -4) gives 45.
        foreach (var at in new[] { new Vector3(8.9f, 3, 0), new Vector3(8.9f, -3, 0), new Vector3(5, -4, 0) })
        {
            ForestArea.Player.transform.position = at;
            bee.NeedleFire();
        }
        var angles = Engine.objects.Where(o => o.name == "Needle").Select(o => o.transform.rotation.eulerAngles.z);
        Assert.Equal(new[] { 290f, 70f, 45f }, angles.Select(a => System.MathF.Round(a, 3)));
    }

    [Fact]
    public void EnemyHPStopsAtZeroAndChanceZeroDropsNothing()
    {
        Play.Line("1");
        var bee = Find("Bee").GetComponent<EnemyScript>();
        bee.chance = 0;
        bee.TakeDamage(5);
        Assert.Equal(0, bee.HP);
        Play.Line("1");
        Assert.Null(Find("Bee"));
        // With chance 0, the only Managem left is the one ForestArea placed below the player.
        Assert.Single(Engine.objects, o => o.name == "Managem");
    }
}

public class UIRules : SceneTest
{
    [Fact]
    public void AHeartPieceAddsAHeartAndASegmentAndRaisesTheMPCap()
    {
        Play.Line("1");
        GameObject last = UI.MPdisplay[1];
        UI.IncreaseMaxHP();
        // The new segment goes in before the last one, which moves to index 2 and is expected to
        // be empty while the new one is full.
        Assert.Same(last, UI.MPdisplay[2]);
        Assert.Equal(1, UI.MPdisplay[1].GetComponent<heartMP>().fill);
        Assert.Equal(0, last.GetComponent<heartMP>().fill);
        Play.Line("1");
        Assert.True(UI.HPdisplay[3].GetComponent<heartHP>().on);
        Play.Line("301");
        Assert.Equal(3, UI.MP);
        // A second 301 frames should leave MP at the new maximum of 3, with no exception printed
        // from UIScript.Update.
        Play.Line("301");
        Assert.Equal(3, UI.MP);
        Assert.DoesNotContain("UIScript.Update", console.ToString());
    }

    [Fact]
    public void AnMPSegmentApproachesItsFillWithoutOvershooting()
    {
        var segment = UI.MPdisplay[0].GetComponent<heartMP>();
        var fades = new List<float>();
        foreach (float fill in new[] { 0.35f, 0.35f, 0.35f, 0, 0, 0 })
        {
            segment.fill = fill;
            Engine.Frame(0.1f);
            fades.Add(System.MathF.Round(segment.GetFade(), 4));
        }
        // The fade should approach each fill in shrinking steps and land exactly on 0.35 and on 0.
        Assert.Equal(new[] { 0.2f, 0.3f, 0.35f, 0.15f, 0.05f, 0 }, fades);
    }
}
