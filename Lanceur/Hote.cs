/*
 * Drives the game from text. Main registers the coded scenes and loads a first one. It then passes
 * each line of standard input to Executer until input ends or the application quits. Executer maps
 * a command word to one of four kinds of action: a call on Moteur, a simulated input on player 0,
 * a reflective click through Cliquer, or a text dump through Montrer and Montrer_Objet. Montrer
 * describes each component with Etat. Montrer_Objet prints public field values with Valeur, which
 * recurses into collections. Malformed commands are reported and the loop keeps reading.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

//L'hote d'exemple fait la part d'Unity : il construit les scenes, fait tourner les frames et prend les commandes tapees
public static class Hote
{
    public static void Main(string[] args)
    {
        // Scenes must be registered before the first Charger_Scene, which looks them up by name.
        Scenes_Jeu.Enregistrer();
        // The first argument names the starting scene; without one the main menu is loaded.
        Moteur.Charger_Scene(args.Length > 0 ? args[0] : "Menu_Rk");
        string ligne;
        // Application.Quitte is tested before the next read, so a "quit" command ends the loop
        // right after it runs.
        while (!Application.Quitte && (ligne = Console.ReadLine()) != null)
        {
            try
            {
                // The exception filter below covers the usual ways a command line fails. "frames"
                // with no count throws IndexOutOfRangeException, "frames x" throws
                // FormatException, and an unknown controller name throws ArgumentException from
                // Enum.Parse. Other exception types still propagate out of Main.
                Executer(ligne);
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
            {
                Console.Error.WriteLine("Commande mal formee : " + ligne);
            }
        }
    }

    public static void Executer(string ligne)
    {
        // RemoveEmptyEntries lets several spaces act as one separator and turns a blank line into
        // an empty array.
        string[] mots = ligne.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (mots.Length == 0) { return; }
        Player joueur = ReInput.players.GetPlayer(0);
        switch (mots[0])
        {
            case "frames": Moteur.Frames(int.Parse(mots[1])); break;
            case "press": joueur.Appuyer(mots[1]); break;
            case "release": joueur.Relacher(mots[1]); break;
            // Floats are parsed with the invariant culture, so "0.5" reads the same whatever the
            // machine's locale.
            case "axis": joueur.Regler_Axe(mots[1], float.Parse(mots[2], CultureInfo.InvariantCulture)); break;
            case "controller": Player.Dernier_Controleur = new Controller { type = Enum.Parse<ControllerType>(mots[1]) }; break;
            case "mouse": Input.mousePosition = new Vector3(float.Parse(mots[1], CultureInfo.InvariantCulture), float.Parse(mots[2], CultureInfo.InvariantCulture), 0); break;
            // Every word after the target is rejoined with single spaces into one value. For
            // example, "click A.B x y" gives target "A.B" and value "x y".
            case "click": Cliquer(mots[1], mots.Length > 2 ? string.Join(" ", mots.Skip(2)) : null); break;
            case "scene": Moteur.Charger_Scene(mots[1]); break;
            case "quit": Application.Quit(); break;
            case "show":
                if (mots.Length > 1) { Montrer_Objet(mots[1]); }
                else { Montrer(); }
                break;
            default: Console.Error.WriteLine("Commande inconnue : " + mots[0]); break;
        }
    }

    //Ce que fait un bouton, un slider ou une case : la methode publique du premier composant actif de cette classe
    public static void Cliquer(string cible, string valeur)
    {
        // The target has the form "Type.Method".
        string[] parties = cible.Split('.');
        // GetType is given the bare class name and searched in the assembly that holds
        // Menu_Principal.
        Type type = typeof(Menu_Principal).Assembly.GetType(parties[0]);
        // When several components of the type exist, the first one returned by FindObjectsOfType
        // is used.
        Object composant = type == null ? null : Object.FindObjectsOfType(type).FirstOrDefault();
        // Overloads are not told apart: the first public method with the matching name is chosen.
        MethodInfo methode = type?.GetMethods().FirstOrDefault(m => m.Name == parties[1]);
        if (composant == null || methode == null)
        {
            Console.Error.WriteLine("Rien a cliquer : " + cible);
            return;
        }
        ParameterInfo[] parametres = methode.GetParameters();
        try
        {
            // Only a first parameter is filled, by converting the value string to its type with
            // the invariant culture; a parameterless method is invoked with null arguments.
            methode.Invoke(composant, parametres.Length == 0 ? null : new[] { Convert.ChangeType(valeur, parametres[0].ParameterType, CultureInfo.InvariantCulture) });
        }
        catch (TargetInvocationException e)
        {
            // An exception thrown inside the invoked method arrives wrapped; its inner exception
            // is printed and the command loop continues.
            Console.Error.WriteLine(e.InnerException);
        }
    }

    //L'ecran en texte : la scene, puis chaque objet actif avec ce qu'un joueur en voit
    public static void Montrer()
    {
        // EventSystem.current can be null in a scene without one, so the selection then prints as
        // "-".
        GameObject selection = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + " | timeScale " + Time.timeScale + " | selection " + (selection != null ? selection.name : "-")
            + " | curseur " + (Cursor.visible ? "visible" : "cache") + " | lumiere " + RenderSettings.ambientLight + " | vibration " + ReInput.players.GetPlayer(0).Vibration);
        // Only objects active in the hierarchy that carry more than their Transform are listed.
        // The list is copied with ToList before the loop.
        foreach (GameObject o in Moteur.Objets.Where(o => o.activeInHierarchy && o.GetComponents<Component>().Length > 1).ToList())
        {
            Vector3 angles = o.transform.eulerAngles;
            // Rotation is printed only when it differs from zero, which keeps most lines short.
            Console.WriteLine("  " + o.name + " " + o.transform.position + (angles == Vector3.zero ? "" : " rot " + angles)
                + string.Concat(o.GetComponents<Component>().Select(Etat)));
        }
    }

    static string Etat(Component c)
    {
        // Case order matters because the first matching type wins. LineRenderer must come before
        // Renderer, which it derives from. MonoBehaviour comes last, so game scripts are shown
        // only when they are disabled.
        switch (c)
        {
            // Newlines in the text are replaced by " | " so each object stays on one output line.
            case TMP_Text t: return t.enabled ? " texte \"" + t.text.Replace("\n", " | ") + "\"" : " texte cache";
            case Image i: return i.enabled ? " image" : " image cachee";
            case Slider s: return " slider " + s.value;
            case AudioSource a:
                string sons = a.Sons_Joues.Count > 0 ? " a joue [" + string.Join(", ", a.Sons_Joues.Select(clip => clip.name)) + "]" : "";
                // The played-sounds list is cleared once it is printed, so each "show" reports
                // only the sounds played since the previous one.
                a.Sons_Joues.Clear();
                // This reads the AudioLowPassFilter on the same object; Scenes_Jeu.Source adds one
                // beside every AudioSource it creates.
                return " son " + (a.isPlaying ? a.clip.name : "arrete") + " volume " + a.volume + sons + (c.GetComponent<AudioLowPassFilter>().enabled ? " filtre" : "");
            case Animator an: return " anim " + an.Etat + string.Concat(an.Booleens.Where(b => b.Value).Select(b => " " + b.Key));
            // Two points are read, so the line renderer is expected to hold at least two.
            case LineRenderer l: return " rayon " + l.Points[0] + " -> " + l.Points[1];
            case Renderer r: return r.enabled ? "" : " invisible";
            case Collider col: return col.enabled ? "" : " collider off";
            case MonoBehaviour mb: return mb.enabled ? "" : " (" + mb.GetType().Name + " off)";
            default: return "";
        }
    }

    //Les champs publics des composants d'un objet, comme l'inspecteur les montre
    public static void Montrer_Objet(string nom)
    {
        // OrderBy on the inverted active flag puts active objects first (false sorts before true).
        // When names repeat, an active object is therefore found before an inactive one.
        GameObject o = Moteur.Objets.OrderBy(x => !x.activeInHierarchy).FirstOrDefault(x => x.name == nom);
        if (o == null)
        {
            Console.Error.WriteLine("Pas d'objet " + nom);
            return;
        }
        Console.WriteLine(o.name + " (tag " + o.tag + ", " + (o.activeInHierarchy ? "actif" : "inactif") + ") position " + o.transform.position + " rotation " + o.transform.eulerAngles);
        foreach (Component c in o.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            Console.WriteLine("  " + c.GetType().Name);
            // Fields marked HideInInspector are skipped, matching what the Unity inspector lists.
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetCustomAttribute<HideInInspector>() == null))
            {
                Console.WriteLine("    " + f.Name + " = " + Valeur(f.GetValue(c)));
            }
        }
    }

    static string Valeur(object v)
    {
        // Unity's overloaded != makes a destroyed object compare equal to null, so it prints as
        // "None" rather than its name.
        if (v is Object o) { return o != null ? o.name : "None"; }
        // Strings are excluded because a string is itself an IEnumerable of characters.
        if (v is IEnumerable liste && !(v is string))
        {
            object[] elements = liste.Cast<object>().ToArray();
            // Long lists of plain values are summarised by their count; for example, a ten-int
            // array prints "[10 elements]" while {6, 10, 15} prints in full. Lists of Unity
            // objects always print every name. An empty list fails the length test before
            // elements[0] is read and prints "[]".
            return elements.Length > 8 && !(elements[0] is Object) ? "[" + elements.Length + " elements]" : "[" + string.Join(", ", elements.Select(Valeur)) + "]";
        }
        return v == null ? "None" : Convert.ToString(v, CultureInfo.InvariantCulture);
    }
}
