// Helpers beyond Kit: 2D Toolkit sprites with a native size, 2D colliders and bodies (the Store uses them too), the
// physics layers, and prefabs that are built once and rebuilt when an engine reset has cleared them.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LevelKit
{
    // Physics layers. Everything else stays on 0.
    public const int ShieldLayer = 8;    // the FocusShield
    public const int NoShieldLayer = 9;  // Walker, Spike, Drainer, Baws: they sit on the Focus and hurt it over time
    public const int BeanLayer = 10;     // cells: solid against the walls, triggers with the player's tools
    public const int WallLayer = 11;     // the four walls
    public const int BouncerLayer = 12;  // WallBouncer bodies: solid against the walls only

    public static void Layers()
    {
        Physics2D.IgnoreLayerCollision(NoShieldLayer, ShieldLayer);
        Physics2D.IgnoreLayerCollision(BeanLayer, BeanLayer);
        Physics2D.IgnoreLayerCollision(BeanLayer, ShieldLayer);
        foreach (int other in new[] { 0, ShieldLayer, NoShieldLayer, BeanLayer, BouncerLayer })
            Physics2D.IgnoreLayerCollision(BouncerLayer, other);
    }

    // A tk2dSprite of the given native size (pixels).
    public static tk2dSprite Sprite2D(GameObject go, float width, float height)
    {
        var sprite = go.AddComponent<tk2dSprite>();
        sprite.size = new Vector2(width, height);
        return sprite;
    }

    public static CircleCollider2D Circle(GameObject go, float radius, bool trigger)
    {
        var c = go.AddComponent<CircleCollider2D>();
        c.radius = radius;
        c.isTrigger = trigger;
        return c;
    }

    public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger)
    {
        var c = go.AddComponent<BoxCollider2D>();
        c.size = new Vector2(width, height);
        c.isTrigger = trigger;
        return c;
    }

    // A body without gravity: kinematic (moved by velocity) or dynamic (also takes forces).
    public static Rigidbody2D Body(GameObject go, bool kinematic)
    {
        var rb = go.AddComponent<Rigidbody2D>();
        rb.isKinematic = kinematic;
        rb.gravityScale = 0f;
        return rb;
    }

    // A round object: a sprite of the given size, a circle collider over it and a body.
    public static GameObject Round(GameObject go, float size, bool trigger, bool kinematic)
    {
        Sprite2D(go, size, size);
        Circle(go, size * 0.5f, trigger);
        Body(go, kinematic);
        return go;
    }

    // A prefab that is only a particle effect.
    public static GameObject ParticlesPrefab(string name)
    {
        var go = Kit.Prefab(name);
        go.AddComponent<ParticleSystem>();
        return go;
    }

    // A child particle effect, optionally inactive.
    public static ParticleSystem Particles(string name, GameObject parent, bool active = true, float x = 0, float y = 0)
    {
        var go = Kit.Particles(name, parent, x, y);
        go.SetActive(active);
        return go.GetComponent<ParticleSystem>();
    }

    static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    // The prefab made by make, built on first use and again after an engine reset destroyed it.
    public static GameObject Cached(string key, Func<GameObject> make)
    {
        GameObject prefab;
        if (!prefabs.TryGetValue(key, out prefab) || prefab == null) prefabs[key] = prefab = make();
        return prefab;
    }
}
