// Stand-in for the Unity engine: only what the scripts and the example call.
using System.Reflection;

namespace UnityEngine;

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => new();
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
}

public record struct Color(float r, float g, float b)
{
    public static readonly Color red = new(1, 0, 0), green = new(0, 1, 0), blue = new(0, 0, 1);
}

public class Transform
{
    public Vector3 position, forward = new(0, 0, 1);
    public Vector3 localPosition { get => position; set => position = value; }
}

public class GameObject
{
    public string tag;
    public Transform transform = new();
    readonly List<Component> components = new();

    public T AddComponent<T>() where T : Component, new()
    {
        components.Add(new T { gameObject = this });
        return (T)components[^1];
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// This stub never calls Start by itself, unlike Unity, so callers send it. Components without
    /// the method are skipped. If none has it, nothing happens here, where Unity by default logs an
    /// error.
    /// </summary>
    public void SendMessage(string methodName) => components.ForEach(component => component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null));
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { }

public class Rigidbody : Component
{
    public Vector3 velocity;
    // One physics step of 0.02 s on a mass of 1.
    public void AddForce(Vector3 force) => velocity += force * 0.02f;
}

public class Material { public Color color; }

public class Renderer : Component { public Material material = new(); }

public class Collider : Component { }

public class SphereCollider : Collider
{
    public float radius = 0.5f;
    public SphereCollider() => Physics.colliders.Add(this);
}

public class Collision { }

public struct RaycastHit { public Collider collider; }

public struct Ray(Vector3 origin, Vector3 direction)
{
    public Vector3 origin = origin, direction = direction * (1 / MathF.Sqrt(Vector3.Dot(direction, direction)));
}

public static class Physics
{
    internal static readonly List<SphereCollider> colliders = new();

    public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
    {
        hit = default;
        foreach (var collider in colliders)
        {
            Vector3 toCentre = collider.transform.position + ray.origin * -1;
            float along = Vector3.Dot(toCentre, ray.direction);
            float enter = along - MathF.Sqrt(collider.radius * collider.radius - Vector3.Dot(toCentre, toCentre) + along * along);
            if (enter >= 0 && enter <= maxDistance)
            {
                maxDistance = enter;
                hit.collider = collider;
            }
        }
        return hit.collider != null;
    }
}

public static class Random
{
    /// <summary>
    /// max itself never comes out here, unlike Unity's float Range, which can return it.
    /// </summary>
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);

    // max is left out, whichever way round the bounds come.
    public static int Range(int min, int max) => min <= max ? System.Random.Shared.Next(min, max) : System.Random.Shared.Next(max + 1, min + 1);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
}

public static class Input
{
    public static readonly Dictionary<string, float> axes = new();
    /// <summary>
    /// An axis that was never set gives 0 here; Unity throws for an axis that is not set up.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}

public static class Mathf { public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max); }
