using UnityEngine;

//Classe permet de sauvegarder des informations entre les niveaux
//Globalement ce manager as peu d'utilité, il permet surtout de sauvegarder des informations pour un niveau intermédiaire 

public class Rewind_Information_Niveau : MonoBehaviour
{
    //Infos transition_space/Info_Niveau/Niveau_Suivant= le niveau suivant
    public string Niveau_Suivant;
    [Space, Header("Score etc")]
    //Le numéro du niveau finis
    public int Numero_Niveau = 0;
    //le temps fait pour finir le niveau
    public int Timer_Niveau = 0;
    //on enregistre pour savoir si le jouer à finis en temps et/ou pas 
    public bool Reussit_Tps = false;
    public bool Reussit_Cac = true;
    public bool Reussit_Mort = true;

    //rien que pour être en dehors des scènes 
    private void Awake()
    {
        //On vérifie s'il y a un autre Singleton dedans si oui ba on le détruit 
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }

        //Dont Destroy On Load pour pouvoir le garder entre les scènes
        DontDestroyOnLoad(gameObject);

    }

    //Enregistrement du niveau a lancer suivant
    public void Niveau_A_Lancer(string Nom_Niv)
    {
        Niveau_Suivant = Nom_Niv;
    }

    //Enregistrement du score du niveau fini
    public void Enregistrement_Score_Niveau(int Lvl, int Timer, bool Tps, bool Cac, bool Mort)
    {
        Numero_Niveau = Lvl;
        Timer_Niveau = Timer;
        Reussit_Tps = Tps;
        Reussit_Cac = Cac;
        Reussit_Mort = Mort;
    }

    //Supprimer tout les données enregistré
    public void Supprimer_Toute_Data()
    {
        Rewind_Sauvegarde_Manager.Supprimer_Toute_Donnee();
    }

}
