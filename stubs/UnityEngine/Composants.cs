// Stand-in for the Unity engine (animator, audio, renderers, camera, input, time, saves, log), not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string Etat = "";
        public readonly Dictionary<string, bool> Booleens = new Dictionary<string, bool>();

        public void Play(string stateName) => Etat = stateName;

        public void SetBool(string name, bool value) => Booleens[name] = value;

        /// <summary>
        /// This stub ignores layerIndex, so every layer reports the one state last given to Play.
        /// Unity keeps a separate state for each layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(Etat);
    }

    public struct AnimatorStateInfo
    {
        readonly string etat;

        internal AnimatorStateInfo(string etat) { this.etat = etat; }

        public bool IsName(string name) => etat == name;
    }

    //Un son blanc : un nom, rien d'autre
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool isPlaying { get; private set; }
        //Les sons ponctuels joues, le dernier a la fin
        public readonly List<AudioClip> Sons_Joues = new List<AudioClip>();

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => Sons_Joues.Add(clip);
    }

    public class AudioLowPassFilter : Behaviour { }

    public class Material : Object
    {
        public Vector2 mainTextureScale;
    }

    //Une image blanche : une taille, rien d'autre
    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();
        public string sortingLayerName = "Default";
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public readonly Vector3[] Points = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => Points[index] = position;
    }

    //Une vue de dessus sur un ecran de Largeur x Hauteur pixels, Pixels_Par_Unite pixels par unite autour de la camera
    public class Camera : Behaviour
    {
        public const int Largeur = 1920, Hauteur = 1080, Pixels_Par_Unite = 40;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        /// <summary>
        /// This stub assumes a camera looking straight down, with a fixed number of pixels per
        /// unit, and ignores the camera's rotation and projection. Unity projects through the
        /// camera's own matrices.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(Largeur / 2 + (position.x - p.x) * Pixels_Par_Unite, Hauteur / 2 + (position.z - p.z) * Pixels_Par_Unite, p.y - position.y);
        }
    }

    public static class Input
    {
        //Donnee par l'hote
        public static Vector3 mousePosition;
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static bool visible = true;
        public static Texture2D Image;

        /// <summary>
        /// This stub ignores the hotspot and the cursor mode; Unity uses the hotspot as the click
        /// point.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => Image = texture;
    }

    public static class RenderSettings
    {
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f);
    }

    public static class Application
    {
        //Quit termine la boucle de l'hote
        public static bool Quitte;
        public static bool isEditor => false;
        public static bool isPlaying => true;

        public static void Quit() => Quitte = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount;

        public static float deltaTime => Moteur.Duree_Frame * timeScale;
    }

    //Les sauvegardes, dans un fichier texte du dossier courant : une ligne cle=valeur
    public static class PlayerPrefs
    {
        public static string Fichier = "PlayerPrefs.txt";

        static Dictionary<string, int> Valeurs() => File.Exists(Fichier)
            ? File.ReadAllLines(Fichier).Select(l => l.Split('=')).ToDictionary(l => l[0], l => int.Parse(l[1]))
            : new Dictionary<string, int>();

        static void Ecrire(Dictionary<string, int> valeurs) => File.WriteAllLines(Fichier, valeurs.Select(v => v.Key + "=" + v.Value));

        public static bool HasKey(string key) => Valeurs().ContainsKey(key);

        public static int GetInt(string key) => Valeurs().TryGetValue(key, out int v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> valeurs = Valeurs();
            valeurs[key] = value;
            Ecrire(valeurs);
        }

        public static void DeleteAll() => Ecrire(new Dictionary<string, int>());
    }
}
