/*
 * Builds the ForestArea scene from GameObjects and components, for Engine.Load to run on every
 * load or reload. It builds three originals first: the shot, the needle and the mana gem. Each is
 * taken out of Engine.objects with Engine.Remove, so it is never stepped or collided and serves
 * only as a source for Object.Instantiate. The UI, the player, the bee and the rock keep
 * references to these originals. The UI is built before the player, which is handed it, and both
 * are kept in static fields for Play and the tests.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the scene ForestArea in code, wired the way the scripts expect. The player starts at the
/// origin: the feather lies right, the heart piece left, the mana gem below, the Area above, the bee
/// further right and the rock down-left.
/// </summary>
public static class ForestArea
{
    public static GameObject Player, UI;

    /// <summary>
    /// Every object made here joins Engine.objects through the GameObject constructor, and x and y
    /// are relative to the parent when one is given.
    /// </summary>
    static GameObject Make(string name, float x, float y, string tag = "Untagged", GameObject parent = null)
    {
        var go = new GameObject(name, parent) { tag = tag };
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static CircleCollider2D Circle(GameObject go, float radius, bool trigger)
    {
        var c = go.AddComponent<CircleCollider2D>();
        c.radius = radius;
        c.isTrigger = trigger;
        return c;
    }

    static GameObject Display<T>(string name, float y, GameObject parent) where T : Component, new()
    {
        GameObject go = Make(name, -6.5f, y, "Untagged", parent);
        go.AddComponent<T>();
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    /// <summary>
    /// chance is handed straight to EnemyScript: the bee gets 100, and the EnemyDamageAndDrop test
    /// expects its gem on every kill.
    /// </summary>
    static void Enemy(GameObject go, int hp, int strength, GameObject drop, int chance)
    {
        var e = go.AddComponent<EnemyScript>();
        e.HP = e.maxHP = hp;
        e.Strength = strength;
        e.Managem = drop;
        e.chance = chance;
    }

    public static void Build()
    {
        GameObject projectile = Make("Projectile", 0, 0);
        var shot = projectile.AddComponent<Projectile>();
        shot.speed = 15;
        shot.sprite = Make("ProjectileSprite", 0, 0, "Untagged", projectile);
        // The shot's solid collider starts off; the ShotRules theory expects it to switch on only
        // after a delay that depends on the direction fired.
        Circle(projectile, 0.1f, false).enabled = false;
        Engine.Remove(projectile);

        GameObject needle = Make("Needle", 0, 0, "EnemyProjectile");
        needle.AddComponent<NeedleScript>();
        needle.AddComponent<DamagerScript>();
        var needleBox = needle.AddComponent<BoxCollider2D>();
        needleBox.size = new Vector2(0.6f, 0.2f);
        needleBox.enabled = false;
        Engine.Remove(needle);

        GameObject gem = Make("Managem", 0, 0, "Charge");
        gem.AddComponent<GemFloat>();
        Circle(gem, 0.3f, true);
        Engine.Remove(gem);

        UI = Make("UI", 0, 0);
        var ui = UI.AddComponent<UIScript>();
        ui.HP = ui.maxHP = 3;
        ui.MP = 2;
        ui.Fader = Make("Fader", 0, 0, "Untagged", UI);
        ui.Fader.AddComponent<SpriteRenderer>();
        ui.HPdisplay = new List<GameObject>();
        ui.MPdisplay = new List<GameObject>();
        // Icon i sits at y 2.8 - 0.53i, so the three hearts are at 2.8, 2.27 and 1.74; the MP
        // segments use the same heights in their own list and start full.
        for (int i = 0; i < 3; i++)
            ui.HPdisplay.Add(Display<heartHP>("HPHeart", 2.8f - 0.53f * i, UI));
        for (int i = 0; i < 2; i++)
        {
            ui.MPdisplay.Add(Display<heartMP>("MPSegment", 2.8f - 0.53f * i, UI));
            ui.MPdisplay[i].GetComponent<heartMP>().fill = 1;
        }
        // These three are held by the UI script but kept out of Engine.objects, so they are
        // neither stepped nor listed by Play.Status.
        ui.heartPiece = Engine.Remove(Display<heartHP>("HPHeart", 0, null));
        ui.tailOBJ = Engine.Remove(Display<heartMP>("MPSegment", 0, null));
        ui.UIFeather = Engine.Remove(Make("UIFeather", 0, 0));

        Player = Make("Player", 0, 0, "Player");
        var player = Player.AddComponent<PlayerScript>();
        player.speed = 3;
        player.UI = UI;
        player.Projectile = projectile;
        player.ps_HealthPickup = Make("HealthPickupParticles", 0, 0, "Untagged", Player).AddComponent<ParticleSystem>();
        player.ps_Teleport = Make("TeleportParticles", 0, 0, "Untagged", Player).AddComponent<ParticleSystem>();
        // Each clip's name is what PlayOneShot prints, as in "sound: hurt", which the tests look
        // for.
        player.audioClips = new[] { new AudioClip("heart"), new AudioClip("feather"), new AudioClip("death"), new AudioClip("hurt") };
        Player.AddComponent<Rigidbody2D>();
        Player.AddComponent<Animator>();
        Player.AddComponent<AudioSource>();
        Player.AddComponent<SpriteRenderer>();
        // A solid radius of 0.4 against a 0.3 trigger makes contact once the centres are closer
        // than 0.7, so the heart piece at x -2 is reached past x -1.3.
        Circle(Player, 0.4f, false);
        Player.AddComponent<DynamicDepth>();

        Make("Camera", 0, 0).AddComponent<FollowPlayer>().player = Player;

        Circle(Make("HeartPiece", -2, 0, "HPbonus"), 0.3f, true);
        Circle(Make("Feather", 2, 0, "Feather"), 0.3f, true);
        Object.Instantiate(gem, new Vector3(0, -2, 0), Quaternion.identity);

        GameObject bee = Make("Bee", 9, 0, "Enemy");
        var beehaviour = bee.AddComponent<BeehaviourGetit>();
        beehaviour.Player = Player;
        // With ActiveDistance 6, the bee at x 9 is in range of a player at x 3.5, which 70 frames
        // of walking right reach.
        beehaviour.ActiveDistance = 6;
        beehaviour.needle = needle;
        Enemy(bee, 2, 1, gem, 100);
        // LoadingAttack lasts 1.2 s and then becomes Bee_Idle, sending NeedleFire to the bee's
        // scripts 0.6 s in, which is 36 frames at 60 per second.
        bee.AddComponent<Animator>().AddState("LoadingAttack", 1.2f, "Bee_Idle", "NeedleFire", 0.6f);
        Circle(bee, 0.5f, false);

        GameObject rock = Make("Rock", -4, -4, "Enemy");
        var rockEnemy = rock.AddComponent<RockEnemy>();
        Enemy(rock, 3, 1, gem, 50);
        rock.AddComponent<Animator>();
        rock.AddComponent<AudioSource>();
        rockEnemy.growlAudio = new AudioClip("growl");
        Circle(rock, 1.5f, true);
        Circle(rock, 0.5f, false);
        rockEnemy.Damager = Make("Damager", 0, 0, "EnemyProjectile", rock);
        // The Damager's circle of radius 1 is scaled by 0.6, so it reaches 0.6 from the rock's
        // centre until its scale changes.
        rockEnemy.Damager.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        rockEnemy.Damager.AddComponent<DamagerScript>().Power = 2;
        Circle(rockEnemy.Damager, 1, true);

        // The box is 3 by 2 around (0, 4), so its lower edge is y 3, and a player walking straight
        // up touches it above y 2.6.
        GameObject area = Make("Area", 0, 4, "Area");
        var areaBox = area.AddComponent<BoxCollider2D>();
        areaBox.size = new Vector2(3, 2);
        areaBox.isTrigger = true;
        var loadUnload = area.AddComponent<LoadUnload>();
        loadUnload.Area = Make("Glade", 0, 4);
        Make("Flower", 1.2f, 0.5f, "Untagged", loadUnload.Area).AddComponent<GemFloat>();

        Make("Tree", -3, 3).AddComponent<DepthSort>();
    }
}
