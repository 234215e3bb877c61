// Stand-in for the Unity engine (physics: sphere colliders, rigidbodies, queries, trigger messages), not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    //Tous les colliders sont des spheres
    public class Collider : Behaviour
    {
        public bool isTrigger;

        internal virtual float Rayon => 0;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float Rayon => radius;
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    //La vitesse deplace le corps a chaque pas fixe, sauf sur les axes geles ; pas de reponse aux collisions
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;

        /// <summary>
        /// No gravity is applied here, unlike Unity, where a new Rigidbody falls by default.
        /// </summary>
        internal void Avancer(float dt)
        {
            Vector3 d = velocity * dt;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) { d.x = 0; }
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) { d.y = 0; }
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) { d.z = 0; }
            transform.position += d;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;

        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> Paires = new HashSet<(Collider, Collider)>();

        //Les colliders permis des objets actifs ; une requete touche aussi les triggers, comme dans Unity
        static List<Collider> Colliders() => Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = RaycastAll(new Ray(origin, direction), float.PositiveInfinity).FirstOrDefault();
            return hitInfo.collider != null;
        }

        //Un rayon ne touche pas un collider qui contient son origine
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            var touches = new List<RaycastHit>();
            if (ray.direction == Vector3.zero) { return touches.ToArray(); }
            foreach (Collider c in Colliders())
            {
                Vector3 oc = ray.origin - c.transform.position;
                float r = c.Rayon, b = Vector3.Dot(oc, ray.direction), k = Vector3.Dot(oc, oc) - r * r;
                if (k <= 0 || b * b - k < 0) { continue; }
                float t = -b - (float)Math.Sqrt(b * b - k);
                if (t >= 0 && t <= maxDistance)
                {
                    touches.Add(new RaycastHit { collider = c, distance = t, point = ray.origin + ray.direction * t });
                }
            }
            // Hits come sorted by distance here, whereas Unity gives RaycastAll results in no
            // guaranteed order.
            return touches.OrderBy(h => h.distance).ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Colliders().Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.Rayon)
                .OrderBy(c => Vector3.Distance(c.transform.position, position)).ToArray();

        //Une sphere lancee jusqu'a maxDistance ; ce qu'elle touche des le depart est a la distance 0
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance)
        {
            Vector3 d = direction.normalized;
            var touches = new List<RaycastHit>();
            foreach (Collider c in Colliders())
            {
                Vector3 oc = origin - c.transform.position;
                float r = radius + c.Rayon, b = Vector3.Dot(oc, d), k = Vector3.Dot(oc, oc) - r * r;
                if (k <= 0)
                {
                    touches.Add(new RaycastHit { collider = c, distance = 0, point = Vector3.zero });
                    continue;
                }
                if (b * b - k < 0) { continue; }
                float t = -b - (float)Math.Sqrt(b * b - k);
                if (t >= 0 && t <= maxDistance)
                {
                    Vector3 centre = origin + d * t;
                    touches.Add(new RaycastHit { collider = c, distance = t, point = centre + (c.transform.position - centre).normalized * radius });
                }
            }
            return touches.OrderBy(h => h.distance).ToArray();
        }

        //Un pas fixe : les corps avancent, puis les messages des triggers qui commencent, durent ou cessent de se toucher
        internal static void Pas_Fixe(float dt)
        {
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>()) { rb.Avancer(dt); }
            List<Collider> colliders = Colliders();
            var actuelles = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // A pair counts as soon as one collider is a trigger, with no Rigidbody
                    // needed, unlike Unity, which sends trigger messages only when at least one of
                    // the two has a Rigidbody; pairs of non-trigger colliders get no OnCollision
                    // messages here.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject
                        && Vector3.Distance(a.transform.position, b.transform.position) <= a.Rayon + b.Rayon)
                    {
                        actuelles.Add((a, b));
                    }
                }
            }
            foreach (var p in actuelles.ToList()) { Prevenir(p, Paires.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter"); }
            foreach (var p in Paires.Where(p => !actuelles.Contains(p)).ToList()) { Prevenir(p, "OnTriggerExit"); }
            Paires.Clear();
            Paires.UnionWith(actuelles);
        }

        //Comme Unity, les comportements desactives recoivent aussi ces messages
        static void Prevenir((Collider a, Collider b) p, string message)
        {
            foreach (var (ici, autre) in new[] { (p.a, p.b), (p.b, p.a) })
            {
                if (!ici.gameObject.activeInHierarchy) { continue; }
                foreach (MonoBehaviour mb in ici.gameObject.composants.OfType<MonoBehaviour>().ToList())
                {
                    Moteur.Message(mb, message, autre);
                }
            }
        }
    }
}
