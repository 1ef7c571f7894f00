// Stand-in for the Unity engine, written from the scripts' calls: not Unity's code.
namespace UnityEngine;

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1f;
    public float mass = 1f;
    public Vector2 position => transform.position;
}

public class Collider2D : Behaviour
{
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1f, 1f);

    public Vector2 ClosestPoint(Vector2 point)
    {
        Vector3 center = transform.position;
        return new Vector2(Mathf.Clamp(point.x, center.x - size.x / 2f, center.x + size.x / 2f),
            Mathf.Clamp(point.y, center.y - size.y / 2f, center.y + size.y / 2f));
    }
}

public class Collision2D
{
    public GameObject gameObject;
}

public static class Physics2D
{
    public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
    {
        Engine.log.Add($"{collider1.gameObject.name} ignores collisions with {collider2.gameObject.name}");
    }

    public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
    {
        Engine.log.Add($"layers {layer1} and {layer2} " + (ignore ? "ignore each other" : "collide"));
    }
}
