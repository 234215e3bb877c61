using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;

public class Commun_Manager_Niveau : MonoBehaviour
{
    /// Ce script est un Manager complexe puisqu'il s'occupe pratiquement de tout les retours et les fins de niveaux, il s'occupe aussi de savoir quand c'est la fin du niveau et quand on échoue

    //Des variables
    //pour niveaux
    [Header("A completer ")]
    //le niveau suivant à lancer 
    public string Niveau_Suivant;
    //le numéro du niveau actuelle 
    public int Numero_Niveau;

    //on récupère le gameObject de fin de niveau, que l'on va activer à la fin 
    public GameObject Temp_Fin_Niveau;
    //on récupère l'animator par un méthode pull pour la porte de l'ascenseur
    public Animator Anim_Ascenseur;

    //Ui
    //le texte de la fin du niveau 
    public int Txt_Fin_Gagne;
    //le texte en cas de Game Over
    public int Txt_Fin_Perdu;

    //la musique en cours d'écoute 
    public int Numero_Musique;

    [Space, Header("Ne pas remplir")]
    //les ref 

    //Sounds Manager 
    public Rewind_Sound_Manager Sound_Manager;
    //Ui_Manager 
    public Rewind_UI_Manager Ui_Manager;
    //Time_Manager
    public Rewind_Time_Manager Time_Manager;

    //Info_Manager
    public Rewind_Information_Niveau Information_Niv_Man;

    //récupère le Joueur
    public GameObject Joueur;

    //pour sauvegarder et les séquences vidéos 

    //le nom du niveau 
    public string Nom_Niveau;
    //le nombre d'enemie restants
    public int Nombre_Ennemie;

    // pour l'affichage 
    [HideInInspector]
    //savoir si c'est une victoire ou une défaite
    public bool Victoire_Oui;
    [HideInInspector]
    public bool Defaite_Oui;

    //Partie Input
    [SerializeField]
    private int playerID = 0;

    [SerializeField]
    private Rewired.Player Input_player;

    //Fonction d'awake
    private void Awake()
    {

        //Récupère le nom de la scène 
        Nom_Niveau  = SceneManager.GetActiveScene().name;

        //on cherche les gameObject avec un Tag déterminer
        Joueur = GameObject.FindGameObjectWithTag("Player");
        Nombre_Ennemie = FindObjectsOfType(typeof(Rewind_Ai_Ennemie)).Length;
        Sound_Manager = GameObject.FindGameObjectWithTag("Sound_Manager").GetComponent<Rewind_Sound_Manager>();
        Ui_Manager = GameObject.FindGameObjectWithTag("Ui_Manager").GetComponent<Rewind_UI_Manager>();

        Time_Manager = GameObject.FindGameObjectWithTag("Time_Manager").GetComponent<Rewind_Time_Manager>();

        Input_player = ReInput.players.GetPlayer(playerID);

        Information_Niv_Man = GameObject.FindGameObjectWithTag("Info_Manager").GetComponent<Rewind_Information_Niveau>();

    }

    //Update
    public void Update()
    {
        //si on perd on active la possibilité de relancer le niveau avec le bouton action
        if ( Defaite_Oui == true && Input_player.GetButtonDown("Commencer"))
        {
            SceneManager.LoadScene(Nom_Niveau);
        }

    }

    //Fonction pour compter le nombre d'ennemie restants 
    public void Ennemie_En_Moins()
    {//si il reste plus d'ennemi Victoire 


        //On retire 1 claque
        Nombre_Ennemie--;

        //on met à jour l'UI
        Ui_Manager.Modifier_Texte(Nombre_Ennemie, 4);

        //on vérifie qu'il reste pas d'ennemi
        if (Nombre_Ennemie == 0)
        {
            Victoire_Oui = true;
            Victoire();
        }
    }


    //A la fin du niveau appeler par le script d'ennemi
    //Active un objet qui dirige au stage suivant 
    private void Victoire()
    {
        //on ouvre l'ascenseur 
        //on lance un son d'ouverture 
        Sound_Manager.Ascenseur_Son(true);

        //on lance l'animation de porte 
        Anim_Ascenseur.Play("Ouverture_Ascenseur");

        //on active l'objet de fin  
        Temp_Fin_Niveau.SetActive(true);
        
        //On affiche le ui de fin de niveau
        Ui_Manager.Modifier_Texte(Txt_Fin_Gagne, 0);
    }


    //En cas de Game Over appeler par le CONTROLLEUR de personnage
    public void Defaite()
    {
        //on affiche le ui de fin en cas de game over
        Ui_Manager.Modifier_Texte(Txt_Fin_Perdu, 0);
       //on signale qu'on a perdu 
        Defaite_Oui = true;
    }

    //Fonction pour le bouton du menu principal en cas de victoire
    public void Retour_Menu()
    {
        //pour les sons 
        Debug.Log("TM :" + Time_Manager);
        Time_Manager.Changement_Timing(1);
        Sound_Manager.Stopper_Tout_Son();

        //on change de niveau
        SceneManager.LoadScene("Menu_Rk");

    }

    //Passe au niveau suivant
    public void Lancement_Niveau_Suivant()
    {
        //on enregistre la sauvegarde et on charge le niveau de la transition 
        Information_Niv_Man.Niveau_A_Lancer(Niveau_Suivant);

        SceneManager.LoadScene("Niveau_Transition");
    }

    //Relancer le niveau actuel
    public void Relancer_Niveau()
    {
        //enregistrer le nom du niveau en cours
        Scene _Scene = SceneManager.GetActiveScene();

        //relancer le niveau 
        Debug.Log("TM :" + Time_Manager);
        Time_Manager.Changement_Timing(1);
        Sound_Manager.Stopper_Tout_Son();

        SceneManager.LoadScene(_Scene.name);
    }
}
