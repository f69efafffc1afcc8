/*
 * Static helpers for interpolation, clamping, box tests, collider overlap checks and hierarchy
 * lookups.
 */
using System.Linq;

using UnityEngine;
using Math = System.Math;

class Util
{
    /// <summary>
    /// The size is negative, so min lies above max on every axis and no point tests as inside.
    /// </summary>
    public static Bounds InvalidBounds = new Bounds(Vector3.zero, new Vector3(float.MinValue / 2, float.MinValue / 2, float.MinValue / 2));

    /// <summary>
    /// alpha is not clamped: from 0 to 10 with alpha 1.5 gives 15.
    /// </summary>
    public static float Lerp(float src, float dst, float alpha)
    {
        return src + (dst - src) * alpha;
    }

    public static float Clamp(float val, float min, float max)
    {
        // When min exceeds max the result is min, since Max is applied last.
        return Math.Max(min, Math.Min(max, val));
    }
    public static Vector2 Clamp(Vector2 val, Vector2 min, Vector2 max)
    {
        return new Vector2(Clamp(val.x, min.x, max.x), Clamp(val.y, min.y, max.y));
    }

    public static bool InsideBB(Vector2 point, Vector2 min, Vector2 max)
    {
        // Points on the edges count as inside.
        return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;
    }

    /// <summary>
    /// Places each box, sphere and capsule collider of obj and its children at point and returns
    /// true on the first overlap with mask. Boxes add their center offset at full size; spheres
    /// scale the radius by x scale; capsules run along y, scaled by y scale.
    /// </summary>
    public static bool checkObjectOverlap(GameObject obj, Vector3 point, LayerMask mask)
    {
        var boxColliders = obj.GetComponentsInChildren<BoxCollider>();
        foreach (var boxCollider in boxColliders)
        {
            if (Physics.CheckBox(point + boxCollider.center, boxCollider.size / 2, Quaternion.identity, mask))
            {
                return true;
            }
        }
        var sphereColliders = obj.GetComponentsInChildren<SphereCollider>();
        foreach (var sphereCollider in sphereColliders)
        {
            if (Physics.CheckSphere(point, sphereCollider.radius * sphereCollider.transform.localScale.x, mask))
            {
                return true;
            }
        }
        var capsuleColliders = obj.GetComponentsInChildren<CapsuleCollider>();
        foreach (var capsuleCollider in capsuleColliders)
        {
            Vector3 p0 = point + capsuleCollider.center;
            p0.y -= (capsuleCollider.height / 2) * capsuleCollider.transform.localScale.y;
            Vector3 p1 = point + capsuleCollider.center;
            p1.y += (capsuleCollider.height / 2) * capsuleCollider.transform.localScale.y;
            if (Physics.CheckCapsule(p0, p1, capsuleCollider.radius * capsuleCollider.transform.localScale.x, mask))
            {
                return true;
            }
        }
        return false;
    }
    public static Bounds TranslateBB(Bounds bb, Vector3 offset)
    {
        return new Bounds(bb.center + offset, bb.size);
    }
    /// <summary>
    /// Climbs until the parent is the top object, returning the second level: for A/B/C/D from D,
    /// it returns B.
    /// </summary>
    public static GameObject GetRootObject(GameObject obj)
    {
        var current = obj.transform;
        while (current.parent.parent)
        {
            current = current.parent;
        }
        return current.gameObject;
    }

    /// <summary>
    /// Checks obj itself and every ancestor for the name "Prefabs".
    /// </summary>
    public static bool IsAPrefab(GameObject obj)
    {
        var current = obj.transform;
        while (current)
        {
            if (current.gameObject.name == "Prefabs")
            {
                return true;
            }
            current = current.parent;
        }
        return false;
    }
}
