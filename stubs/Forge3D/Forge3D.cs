// Stand-in for Forge3D's effect scripts: the beam's length, a pool that spawns live copies of a prefab,
// and the trajectory prediction that aims a projectile at a moving target.
using UnityEngine;

public class F3DBeam : MonoBehaviour
{
    public float beamLength = 10f;
}

public class F3DPool : MonoBehaviour
{
    public static F3DPool instance;

    void Awake() { instance = this; }

    public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
    {
        GameObject copia = Instantiate(prefab.gameObject, pos, rot);
        if (parent != null) copia.transform.parent = parent;
        return copia.transform;
    }
}

public static class F3DPredictTrajectory
{
    // Where to aim so that a projectile of that speed meets a target moving as it moved since its last
    // position (last frame). With no solution it aims at the target.
    public static Vector3 Predict(Vector3 shooterPos, Vector3 targetPos, Vector3 targetLastPos, float projectileSpeed)
    {
        Vector3 v = (targetPos - targetLastPos) / Time.deltaTime;
        Vector3 d = targetPos - shooterPos;
        float a = Vector3.Dot(v, v) - projectileSpeed * projectileSpeed;
        float b = 2 * Vector3.Dot(d, v);
        float c = Vector3.Dot(d, d);
        float t;
        if (Mathf.Abs(a) < 1e-6f)
        {
            t = Mathf.Abs(b) < 1e-6f ? 0 : -c / b;
        }
        else
        {
            float disc = b * b - 4 * a * c;
            if (disc < 0) return targetPos;
            float raiz = (float)System.Math.Sqrt(disc);
            float t1 = (-b - raiz) / (2 * a), t2 = (-b + raiz) / (2 * a);
            t = t1 > 0 && (t1 < t2 || t2 <= 0) ? t1 : t2;
        }
        return t > 0 ? targetPos + v * t : targetPos;
    }
}
