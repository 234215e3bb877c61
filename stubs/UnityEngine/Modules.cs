// Stand-in for the Unity engine's modules (AI, Audio, SceneManagement, UI, EventSystems), not the engine.
using UnityEngine;

namespace UnityEngine.AI
{
    //Va en ligne droite, sur le plan du sol, vers sa destination
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination { get; set; }
        public bool pathPending => false;
        Vector3 vitesse;

        public Vector3 velocity => enabled ? vitesse : Vector3.zero;

        public float remainingDistance => Vers_Destination().magnitude;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        Vector3 Vers_Destination() => new Vector3(destination.x - transform.position.x, 0, destination.z - transform.position.z);

        internal void Avancer(float dt)
        {
            Vector3 reste = Vers_Destination();
            if (!enabled || reste.magnitude < 1e-4f || speed <= 0 || dt <= 0)
            {
                vitesse = Vector3.zero;
                return;
            }
            vitesse = reste.normalized * speed;
            transform.position += reste.magnitude <= speed * dt ? reste : vitesse * dt;
            transform.rotation = Quaternion.LookRotation(reste);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    //Une scene est construite en code par l'hote, qui l'enregistre sous son nom (Moteur.Enregistrer_Scene)
    public static class SceneManager
    {
        //A la fin de la frame
        public static void LoadScene(string sceneName) => Moteur.Scene_A_Charger = sceneName;

        public static Scene GetActiveScene() => new Scene { name = Moteur.Scene_Active };
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject { get; private set; }

        void OnEnable() => current = this;

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }
}
