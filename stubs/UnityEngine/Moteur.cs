// Stand-in for the Unity engine (the world, the life cycle and the frame loop), not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    //Ce que l'hote appelle : le monde des objets, la frame de 0.02 s et les scenes
    public static class Moteur
    {
        public const float Duree_Frame = 0.02f;

        public static readonly List<GameObject> Objets = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<Appel_Differe> Appels = new List<Appel_Differe>();
        static readonly List<(Object obj, double quand)> A_Detruire = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> Methodes = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        public static bool En_Construction { get; private set; }
        internal static double Temps;
        static double Reserve_Fixe;
        internal static string Scene_Active = "", Scene_A_Charger;

        public static void Enregistrer_Scene(string nom, Action constructeur) => Scenes[nom] = constructeur;

        //Vide le monde : chaque test repart d'un monde neuf
        public static void Reinitialiser()
        {
            foreach (GameObject o in Objets) { Marquer_Detruit(o); }
            Objets.Clear();
            Coroutines.Clear();
            Appels.Clear();
            A_Detruire.Clear();
            Physics.Paires.Clear();
            DG.Tweening.DOTween.Sequences.Clear();
            Rewired.ReInput.Reinitialiser();
            Temps = Reserve_Fixe = 0;
            Random.Generateur = new System.Random(0);
            Time.frameCount = 0;
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            Application.Quitte = false;
            Scene_A_Charger = null;
        }

        //Construit une scene : les champs sont remplis avant Awake, puis Awake et OnEnable dans l'ordre de creation
        public static void Charger_Scene(string nom)
        {
            if (!Scenes.TryGetValue(nom, out Action constructeur))
            {
                Console.Error.WriteLine("Scene inconnue : " + nom);
                return;
            }
            foreach (GameObject o in Objets.Where(o => !o.transform.Racine().gameObject.garde).ToList())
            {
                Retirer(o);
            }
            A_Detruire.RemoveAll(d => d.obj == null);
            Physics.Paires.Clear();
            Scene_Active = nom;
            int debut = Objets.Count;
            En_Construction = true;
            try { constructeur(); }
            finally { En_Construction = false; }
            foreach (GameObject o in Objets.Skip(debut).ToList())
            {
                foreach (MonoBehaviour mb in o.composants.OfType<MonoBehaviour>().Where(m => !m.eveille).ToList())
                {
                    Eveiller(mb);
                }
            }
        }

        public static void Frames(int nombre)
        {
            for (int i = 0; i < nombre && !Application.Quitte; i++) { Frame(); }
        }

        public static void Frame()
        {
            Time.frameCount++;
            // Every frame advances the clock by the fixed 0.02 s times timeScale, unlike Unity,
            // where the frame time follows the real time each frame took.
            Temps += Duree_Frame * Time.timeScale;
            foreach (MonoBehaviour mb in Comportements().Where(m => !m.demarre))
            {
                mb.demarre = true;
                Message(mb, "Start");
            }
            Reserve_Fixe += Duree_Frame * Time.timeScale;
            while (Time.fixedDeltaTime > 0 && Reserve_Fixe >= Time.fixedDeltaTime - 1e-6)
            {
                Reserve_Fixe -= Time.fixedDeltaTime;
                foreach (MonoBehaviour mb in Comportements()) { Message(mb, "FixedUpdate"); }
                Physics.Pas_Fixe(Time.fixedDeltaTime);
            }
            foreach (MonoBehaviour mb in Comportements()) { Message(mb, "Update"); }
            foreach (AI.NavMeshAgent agent in Actifs().SelectMany(o => o.composants.OfType<AI.NavMeshAgent>()).ToList())
            {
                agent.Avancer(Time.deltaTime);
            }
            DG.Tweening.DOTween.Avancer(Time.deltaTime);
            Avancer_Coroutines();
            Avancer_Appels();
            foreach (var d in A_Detruire.Where(d => Temps >= d.quand - 1e-6).ToList())
            {
                A_Detruire.Remove(d);
                if (d.obj is GameObject go) { Retirer(go); }
                else if (d.obj is Component c) { c.gameObject.composants.Remove(c); Marquer_Detruit(c); }
            }
            if (Scene_A_Charger != null)
            {
                string nom = Scene_A_Charger;
                Scene_A_Charger = null;
                Charger_Scene(nom);
            }
        }

        static IEnumerable<GameObject> Actifs() => Objets.Where(o => o.activeInHierarchy).ToList();

        //Les comportements actifs et permis, dans l'ordre de creation
        static List<MonoBehaviour> Comportements() => Actifs().SelectMany(o => o.composants.OfType<MonoBehaviour>()).Where(m => m.enabled).ToList();

        internal static IEnumerable<Component> Trouver(Type type) => Actifs().SelectMany(o => o.composants).Where(type.IsInstanceOfType);

        //Awake puis OnEnable des composants d'un objet et de ses enfants actifs
        internal static void Eveiller(GameObject o)
        {
            Eveiller_Objet(o);
            foreach (Transform t in o.transform.enfants.ToList())
            {
                if (t.gameObject.activeInHierarchy) { Eveiller(t.gameObject); }
            }
        }

        static void Eveiller_Objet(GameObject o)
        {
            foreach (MonoBehaviour mb in o.composants.OfType<MonoBehaviour>().ToList())
            {
                Eveiller(mb);
            }
        }

        internal static void Eveiller(Component c)
        {
            if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy)
            {
                if (!mb.eveille)
                {
                    mb.eveille = true;
                    Message(mb, "Awake");
                }
                if (mb.enabled) { Message(mb, "OnEnable"); }
            }
        }

        internal static MethodInfo Methode(Type type, string nom)
        {
            if (!Methodes.TryGetValue((type, nom), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == nom && x.GetParameters().Length <= 1);
                }
                Methodes[(type, nom)] = m;
            }
            return m;
        }

        //Comme Unity, un message est trouve par son nom quel que soit son acces ; une exception est dite et la frame continue
        internal static void Message(Component c, string nom, object argument = null)
        {
            MethodInfo m = Methode(c.GetType(), nom);
            if (m == null) { return; }
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        //Les champs serialises nuls de type string, tableau ou List<T> commencent vides
        internal static void Initialiser_Champs(Component c)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(c) != null) { continue; }
                    if (f.FieldType == typeof(string)) { f.SetValue(c, ""); }
                    else if (f.FieldType.IsArray) { f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0)); }
                    else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) { f.SetValue(c, Activator.CreateInstance(f.FieldType)); }
                }
            }
        }

        //Copie active d'un objet, de ses enfants et de leurs composants ; les references vers l'original vont a la copie
        internal static GameObject Copier(GameObject original, Vector3 position, Quaternion rotation)
        {
            var table = new Dictionary<Object, Object>();
            GameObject copie = Copier_Objet(original, table);
            copie.name = original.name + "(Clone)";
            copie.actif = true;
            copie.transform.position = position;
            copie.transform.rotation = rotation;
            foreach (Component c in table.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is Object o && table.TryGetValue(o, out Object nouveau)) { f.SetValue(c, nouveau); }
                    }
                }
            }
            if (!En_Construction) { Eveiller(copie); }
            return copie;
        }

        static GameObject Copier_Objet(GameObject original, Dictionary<Object, Object> table)
        {
            GameObject copie = new GameObject(original.name) { tag = original.tag, actif = original.actif };
            table[original] = copie;
            table[original.transform] = copie.transform;
            copie.transform.localPosition = original.transform.localPosition;
            copie.transform.rotation = original.transform.rotation;
            copie.transform.localScale = original.transform.localScale;
            foreach (Component c in original.composants.Where(c => !(c is Transform)))
            {
                Component clone = c.Cloner();
                if (clone is MonoBehaviour mb) { mb.eveille = mb.demarre = false; }
                copie.Attacher(clone);
                table[c] = clone;
            }
            foreach (Transform enfant in original.transform.enfants)
            {
                GameObject e = Copier_Objet(enfant.gameObject, table);
                e.transform.Poser_Parent(copie.transform);
                e.transform.localPosition = enfant.localPosition;
            }
            return copie;
        }

        internal static void Detruire(Object obj, float t)
        {
            if (obj != null) { A_Detruire.Add((obj, Temps + t)); }
        }

        /// <summary>
        /// A removed object, whether destroyed or unloaded with a scene, gets no OnDisable or
        /// OnDestroy message here, unlike Unity, which sends both to its behaviours.
        /// </summary>
        static void Retirer(GameObject o)
        {
            foreach (Transform enfant in o.transform.enfants.ToList()) { Retirer(enfant.gameObject); }
            o.transform.Poser_Parent(null);
            Objets.Remove(o);
            Marquer_Detruit(o);
        }

        static void Marquer_Detruit(Object o)
        {
            o.detruit = true;
            if (o is GameObject go) { go.composants.ForEach(c => c.detruit = true); }
        }

        /// <summary>
        /// There is no check on the owner here: Unity refuses to start a coroutine whose object is
        /// inactive and logs an error, while this stub starts it and runs its first step.
        /// </summary>
        internal static Coroutine Demarrer_Coroutine(MonoBehaviour mb, IEnumerator routine, string nom)
        {
            var co = new Coroutine { proprietaire = mb, routine = routine, nom = nom };
            Coroutines.Add(co);
            Avancer(co);
            return co;
        }

        //Une coroutine s'arrete avec son objet, pas quand son comportement est desactive
        static void Avancer_Coroutines()
        {
            // A coroutine stops here only when its object stops being active, so destroying just
            // its behaviour leaves it running, unlike Unity, which stops the coroutines of a
            // destroyed behaviour.
            foreach (Coroutine co in Coroutines.ToList())
            {
                if (!Coroutines.Contains(co)) { continue; }
                if (!co.proprietaire.gameObject.activeInHierarchy) { Coroutines.Remove(co); }
                else if (Time.frameCount > co.frame_attente && Temps >= co.reprise - 1e-6) { Avancer(co); }
            }
        }

        static void Avancer(Coroutine co)
        {
            bool suite;
            try { suite = co.routine.MoveNext(); }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                suite = false;
            }
            if (!suite)
            {
                Coroutines.Remove(co);
                return;
            }
            co.frame_attente = Time.frameCount;
            // Any yielded value other than WaitForSeconds resumes on the next frame, including a
            // nested IEnumerator or Coroutine, unlike Unity, which waits for the nested routine to
            // finish.
            co.reprise = co.routine.Current is WaitForSeconds w ? Temps + w.secondes : 0;
        }

        static void Avancer_Appels()
        {
            foreach (Appel_Differe a in Appels.ToList())
            {
                if (!Appels.Contains(a) || Temps < a.quand - 1e-6) { continue; }
                if (a.proprietaire == null) { Appels.Remove(a); continue; }
                if (a.repetition > 0) { a.quand += a.repetition; }
                else { Appels.Remove(a); }
                Message(a.proprietaire, a.nom);
            }
        }
    }
}
