/*
 * Plays ForestArea through Play.Line and checks one feature per test. SceneTest's constructor
 * redirects the console and rebuilds the scene, so every test starts with the player at the
 * origin. Each test can also search the printed "sound:" and "particles:" lines. Tests run one at
 * a time because Engine, Input and Console are static and shared. Find sees only objects in
 * Engine.objects that are active in their hierarchy, so it returns null for a removed or hidden
 * object, and At and State then throw.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts ForestArea as example/ does and plays it by typed lines; the console is kept.
/// </summary>
public abstract class SceneTest
{
    protected readonly StringWriter console = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(console);
        Play.Start();
    }

    protected static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    protected static UIScript UI => ForestArea.UI.GetComponent<UIScript>();
    protected static Vector3 At(string name) => Find(name).transform.position;
    protected static string State(string name) => Find(name).GetComponent<Animator>().state;
}

public class JobTests : SceneTest
{
    [Fact]
    public void Walk()
    {
        Play.Line("30 Horizontal=1 Vertical=1");
        // 30 frames are 0.5 s at speed 3, which is 1.5 units, spread over the diagonal at 0.7071
        // per axis.
        Assert.Equal(1.5f * 0.7071f, At("Player").x, 3);
        Assert.Equal(1.5f * 0.7071f, At("Player").y, 3);
        Assert.Equal("Walk_Right", State("Player"));
        Play.Line("1 Vertical=-1");
        Assert.Equal("Walk_Down", State("Player"));
        Play.Line("1");
        Assert.Equal("Idle", State("Player"));
    }

    [Fact]
    public void Shoot()
    {
        Play.Line("1 Fire1");
        Assert.Equal(1, UI.MP);
        Play.Line("10 Horizontal=1");
        Assert.Equal(0, At("Player").x);
        // The shot flies up at speed 15, so 10 frames make 15 × 10 / 60 = 2.5.
        Assert.Equal(15 * 10 / 60f, At("Projectile").y, 3);
        Play.Line("40");
        Assert.Null(Find("Projectile"));
    }

    [Fact]
    public void Dash()
    {
        Play.Line("5 Fire2");
        Assert.Equal(1, UI.MP);
        Assert.True(At("Player").y > 1.4f);
        Assert.Contains("particles: TeleportParticles", console.ToString());
    }

    [Fact]
    public void GetHurt()
    {
        // 85 frames down-left walk toward the rock at (-4, -4); the test expects one heart lost
        // and then a blinking sprite.
        Play.Line("85 Horizontal=-1 Vertical=-1");
        Assert.Equal(2, UI.HP);
        Assert.Contains("sound: hurt", console.ToString());
        var alphas = Enumerable.Range(0, 6).Select(i =>
        {
            Play.Line("1");
            return Find("Player").GetComponent<SpriteRenderer>().color.a;
        }).ToList();
        Assert.Contains(0f, alphas);
        Assert.Contains(1f, alphas);
        Assert.False(UI.HPdisplay[2].GetComponent<heartHP>().on);
    }

    [Fact]
    public void DieAndRestart()
    {
        // 70 frames right end at x 3.5, which is 5.5 from the bee and inside its range of 6.
        // Standing there 220 frames is expected to bring HP to 0, and while dead the player must
        // not move.
        Play.Line("70 Horizontal=1");
        Play.Line("220");
        Assert.Equal(0, UI.HP);
        Assert.Contains("sound: death", console.ToString());
        float x = At("Player").x;
        Play.Line("120 Horizontal=1");
        Assert.Equal("Dead", State("Player"));
        Assert.Equal(x, At("Player").x);
        Assert.True(UI.Fader.GetComponent<SpriteRenderer>().color.a > 0.5f);
        // 80 more frames are expected to reload the scene, restoring HP and the starting position.
        Play.Line("80");
        Assert.Equal(3, UI.HP);
        Assert.Equal(0, At("Player").x);
    }

    [Fact]
    public void HeartPiece()
    {
        // 30 frames left cover 1.5 units, past x -1.3, where the player's 0.4 circle meets the
        // heart piece's 0.3.
        Play.Line("30 Horizontal=-1");
        Assert.Null(Find("HeartPiece"));
        Assert.Equal((4, 4), (UI.HP, UI.maxHP));
        Assert.Equal((4, 3), (UI.HPdisplay.Count, UI.MPdisplay.Count));
        Assert.Contains("sound: heart", console.ToString());
        Assert.Contains("particles: HealthPickupParticles", console.ToString());
    }

    [Fact]
    public void Feather()
    {
        Play.Line("30 Horizontal=1");
        Assert.Null(Find("Feather"));
        Assert.Equal(1, UI.feathers);
        Assert.Equal(3.7f, At("UIFeather").y, 3);
        Assert.Contains("sound: feather", console.ToString());
        UI.GetFeather();
        GameObject second = Engine.objects.Last();
        Assert.Equal(-1, second.transform.localScale.x);
        Assert.Equal(3.7f - 0.325f, second.transform.position.y, 3);
    }

    [Fact]
    public void ManaGem()
    {
        Play.Line("1 Fire1");
        Play.Line("30");
        // A shot first drops MP to 1, so that touching the gem at y -2 shows as a rise back to 2.
        Play.Line("30 Vertical=-1");
        Assert.Null(Find("Managem"));
        Assert.Equal(2, UI.MP);
    }

    [Fact]
    public void MPRecharge()
    {
        Play.Line("1 Fire1");
        // 1 + 149 frames are 2.5 s, and the empty segment is then expected to be half full; firing
        // again spends the full segment and empties the partial one.
        Play.Line("149");
        Assert.Equal(0.5f, UI.MPdisplay[1].GetComponent<heartMP>().fill, 2);
        Play.Line("2 Fire1");
        Assert.Equal(0, UI.MP);
        Assert.Equal(0, UI.MPdisplay[1].GetComponent<heartMP>().fill);
        Play.Line("155");
        Assert.Equal(1, UI.MP);
    }

    [Fact]
    public void Areas()
    {
        Play.Line("1");
        Assert.Null(Find("Flower"));
        // 60 frames up reach y 3; contact with the Area starts above y 2.6, and the flower in
        // Glade is then expected to float upward.
        Play.Line("60 Vertical=1");
        float y = At("Flower").y;
        Play.Line("10");
        Assert.True(At("Flower").y > y);
        Play.Line("40 Vertical=-1");
        Assert.Null(Find("Glade"));
    }

    [Fact]
    public void EnemyDamageAndDrop()
    {
        Play.Line("1 Horizontal=1");
        Play.Line("1 Fire1");
        // At speed 15 a shot covers 10 units in 40 frames, enough to reach the bee at x 9.
        Play.Line("40");
        Assert.Equal(1, Find("Bee").GetComponent<EnemyScript>().HP);
        Assert.Null(Find("Projectile"));
        Play.Line("1 Fire1");
        Play.Line("40");
        Assert.Null(Find("Bee"));
        Assert.Contains(Engine.objects, o => o.name == "Managem" && o.transform.position.x == 9);
    }

    [Fact]
    public void Bee()
    {
        Play.Line("70 Horizontal=1");
        Assert.Equal("LoadingAttack", State("Bee"));
        Play.Line("40");
        GameObject needle = Find("Needle");
        Assert.Equal(1, needle.GetComponent<DamagerScript>().Power);
        float x = needle.transform.position.x;
        Play.Line("6");
        // The needle is expected to move 1 unit in 6 frames toward the player: left here, and
        // right once the player is placed at x 12.
        Assert.Equal(x - 1, needle.transform.position.x, 3);
        Play.Line("60 Horizontal=-1");
        Assert.Equal("Bee_Idle", State("Bee"));
        ForestArea.Player.transform.position = new Vector3(12, 0, 0);
        Play.Line("40");
        x = Find("Needle").transform.position.x;
        Play.Line("6");
        Assert.Equal(x + 1, Find("Needle").transform.position.x, 3);
    }

    [Fact]
    public void Rock()
    {
        Play.Line("78 Horizontal=-1 Vertical=-1");
        Assert.Equal("RockAttack", State("Rock"));
        Assert.Contains("sound: growl", console.ToString());
        Assert.Equal(1.3f, Find("Damager").transform.localScale.x);
        Play.Line("61");
        Assert.Equal(0.6f, Find("Damager").transform.localScale.x);
    }

    [Fact]
    public void Camera()
    {
        Play.Line("30 Horizontal=1");
        float camera = At("Camera").x, player = At("Player").x;
        Play.Line("1");
        // The camera closes 2 × deltaTime of the gap each frame, which is 2/60 here.
        Assert.Equal(camera + (player - camera) * 2 / 60, At("Camera").x, 4);
        Assert.Equal(-500, At("Camera").z);
    }

    [Fact]
    public void Depth()
    {
        Play.Line("20 Vertical=1");
        // z is expected to be y / 10, so the tree at y 3 gets 0.3.
        Assert.Equal(0.3f, At("Tree").z, 4);
        Assert.Equal(At("Player").y / 10, At("Player").z, 4);
    }

    [Fact]
    public void GemFloat()
    {
        var heights = Enumerable.Range(0, 110).Select(i =>
        {
            Play.Line("1");
            return At("Managem").y + 2;
        }).ToList();
        Assert.InRange(heights.Max(), 0.15f, 0.17f);
        // Heights are measured from the gem's start at y -2; they should peak between 0.15 and
        // 0.17 and be back near 0 after 110 frames.
        Assert.InRange(heights.Last(), -0.003f, 0.003f);
    }
}
