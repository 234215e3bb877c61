// Stand-in for the Unity engine (Object, GameObject, components, Transform, coroutines, attributes), not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string nom;
        //Detruit a la fin de la frame : compare alors egal a null, comme dans Unity
        internal bool detruit;

        public virtual string name { get => nom; set => nom = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool a_nul = (object)a == null || a.detruit;
            bool b_nul = (object)b == null || b.detruit;
            return a_nul || b_nul ? a_nul && b_nul : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object obj ? this == obj : o == null && detruit;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static void Destroy(Object obj, float t = 0) => Moteur.Detruire(obj, t);

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            go.transform.Racine().gameObject.garde = true;
        }

        public static Object[] FindObjectsOfType(Type type) => Moteur.Trouver(type).ToArray();

        public static T[] FindObjectsOfType<T>() where T : Object => Moteur.Trouver(typeof(T)).Cast<T>().ToArray();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Moteur.Copier(original, position, rotation);
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool actif = true, garde;
        internal readonly List<Component> composants = new List<Component>();

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attacher(transform);
            Moteur.Objets.Add(this);
        }

        internal void Attacher(Component c)
        {
            c.go = this;
            composants.Add(c);
        }

        public bool activeSelf => actif;

        public bool activeInHierarchy => actif && !detruit && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating sends no OnDisable here, unlike Unity, which sends it to each enabled
        /// behaviour of the object and of its active children.
        /// </summary>
        public void SetActive(bool value)
        {
            bool avant = activeInHierarchy;
            actif = value;
            if (!avant && activeInHierarchy && !Moteur.En_Construction)
            {
                Moteur.Eveiller(this);
            }
        }

        public T GetComponent<T>() => composants.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => composants.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Moteur.Initialiser_Champs(c);
            Attacher(c);
            if (!Moteur.En_Construction && activeInHierarchy)
            {
                Moteur.Eveiller(c);
            }
            return c;
        }

        /// <summary>
        /// Any tag string is accepted and gives null when no active object carries it, unlike
        /// Unity, which throws for a tag not defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Moteur.Objets.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go.name; set => go.name = value; }

        public T GetComponent<T>() => go.GetComponent<T>();

        /// <summary>
        /// MemberwiseClone shares reference fields such as lists and arrays between the original
        /// and the copy, unlike Unity's Instantiate, which copies serialized collections so each
        /// copy has its own.
        /// </summary>
        internal Component Cloner() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        bool actif = true;

        public bool enabled
        {
            get => actif;
            // Turning enabled off sends no OnDisable here, unlike Unity, which calls it on an
            // awake behaviour of an active object.
            set
            {
                bool avant = actif;
                actif = value;
                if (!avant && value && this is MonoBehaviour mb && mb.eveille && go.activeInHierarchy)
                {
                    Moteur.Message(mb, "OnEnable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool eveille, demarre;

        public Coroutine StartCoroutine(IEnumerator routine) => Moteur.Demarrer_Coroutine(this, routine, null);

        public Coroutine StartCoroutine(string methodName) => Moteur.Demarrer_Coroutine(this, (IEnumerator)Moteur.Methode(GetType(), methodName).Invoke(this, null), methodName);

        public void StopCoroutine(IEnumerator routine) => Moteur.Coroutines.RemoveAll(c => c.proprietaire == this && c.routine == routine);

        public void StopCoroutine(string methodName) => Moteur.Coroutines.RemoveAll(c => c.proprietaire == this && c.nom == methodName);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Moteur.Appels.Add(new Appel_Differe { proprietaire = this, nom = methodName, quand = Moteur.Temps + time, repetition = repeatRate });

        public void CancelInvoke(string methodName) => Moteur.Appels.RemoveAll(a => a.proprietaire == this && a.nom == methodName);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour proprietaire;
        internal IEnumerator routine;
        internal string nom;
        internal int frame_attente;
        internal double reprise;
    }

    class Appel_Differe
    {
        internal MonoBehaviour proprietaire;
        internal string nom;
        internal double quand;
        internal float repetition;
    }

    public class WaitForSeconds
    {
        internal readonly float secondes;

        public WaitForSeconds(float seconds) { secondes = seconds; }
    }

    public class Transform : Component
    {
        Vector3 position_locale;
        Quaternion rotation_locale = Quaternion.identity;
        Transform parent_;
        internal readonly List<Transform> enfants = new List<Transform>();

        /// <summary>
        /// Writing localScale leaves hasChanged as it is, unlike Unity, which sets it on a scale
        /// change too.
        /// </summary>
        public Vector3 localScale = Vector3.one;
        public bool hasChanged;

        //Les enfants suivent la position et la rotation de leur parent (l'echelle n'est pas propagee)
        public Transform parent
        {
            get => parent_;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                Poser_Parent(value);
                position = p;
                rotation = r;
            }
        }

        internal void Poser_Parent(Transform p)
        {
            parent_?.enfants.Remove(this);
            parent_ = p;
            p?.enfants.Add(this);
        }

        internal Transform Racine() => parent_ == null ? this : parent_.Racine();

        public Vector3 localPosition
        {
            get => position_locale;
            set { position_locale = value; hasChanged = true; }
        }

        public Vector3 position
        {
            get => parent_ == null ? position_locale : parent_.position + parent_.rotation * position_locale;
            set => localPosition = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * (value - parent_.position);
        }

        public Quaternion rotation
        {
            get => parent_ == null ? rotation_locale : parent_.rotation * rotation_locale;
            set { rotation_locale = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; hasChanged = true; }
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));

        public void Rotate(Vector3 eulers)
        {
            rotation_locale = rotation_locale * Quaternion.Euler(eulers);
            hasChanged = true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height = 8) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }
}
