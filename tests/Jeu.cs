using System.IO;
using System.Linq;
using Rewired;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

//Les tests partagent le monde du moteur : chacun part d'un monde neuf, d'une scene de l'exemple et de son propre fichier de sauvegardes
static class Jeu
{
    public static Player Manette => ReInput.players.GetPlayer(0);

    public static void Charger(string scene, ControllerType controleur = ControllerType.Joystick, string sauvegardes = "")
    {
        Moteur.Reinitialiser();
        PlayerPrefs.Fichier = Path.Combine(System.AppContext.BaseDirectory, "PlayerPrefs_Test.txt");
        File.WriteAllText(PlayerPrefs.Fichier, sauvegardes);
        Player.Dernier_Controleur = new Controller { type = controleur };
        Scenes_Jeu.Enregistrer();
        Moteur.Charger_Scene(scene);
    }

    //Un niveau, apres son demarrage
    public static Rewind_Controle_Personnage Niveau(string scene, ControllerType controleur = ControllerType.Joystick)
    {
        Charger(scene, controleur);
        Moteur.Frames(101);
        return Composant<Rewind_Controle_Personnage>("Joueur");
    }

    public static GameObject Objet(string nom) => Moteur.Objets.FirstOrDefault(o => o.name == nom);

    public static T Composant<T>(string nom) => Objet(nom).GetComponent<T>();

    public static string Texte(string nom) => Composant<TMPro.TMP_Text>(nom).text;

    public static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    public static GameObject Selection => UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;

    public static int Nombre(string nom) => Moteur.Objets.Count(o => o.name == nom);

    public static bool A_Joue(string son) => Composant<AudioSource>("Bruitage").Sons_Joues.Exists(c => c.name == son);

    //Ce que fait un bouton : "Classe.Methode" et sa valeur
    public static void Cliquer(string cible, string valeur = null) => Hote.Cliquer(cible, valeur);

    public static void Frames(int nombre) => Moteur.Frames(nombre);

    public static void Appuyer(string bouton, int frames = 1)
    {
        Manette.Appuyer(bouton);
        Moteur.Frames(frames);
        Manette.Relacher(bouton);
    }

    //Tue un ennemi au corps a corps, de pres
    public static void Tuer(string nom)
    {
        Face_A(nom, 2.5f);
        Appuyer("CAC", 31);
    }

    //Le joueur pose a distance de l'objet, du cote (dx, dz), le regard tourne vers lui
    public static void Face_A(string nom, float distance, float dx = 0, float dz = -1)
    {
        Vector3 cote = new Vector3(dx, 0, dz).normalized;
        Objet("Joueur").transform.position = Objet(nom).transform.position + cote * distance;
        Manette.Regler_Axe("Regard_Horizontal", -cote.x);
        Manette.Regler_Axe("Regard_Vertical", -cote.z);
        Moteur.Frames(1);
    }
}
