using UnityEngine;


public class Rewind_Texte_Manager : MonoBehaviour
{

    //script permetant de gérer le texte d'un gameObject de l'UI selon les langues 


    //On récupère la langue @param = 0 mais peut changer 
    [Header("Langue : 0 Fr / 1 An / 2 De / Etc")]
    public int Langue;

    //Le Separateur pour chaque texte 
    [Header("Delimitateur ")]
    public char Delimitateur;


    //le texte récupérer 
    private string Texte_Demande;


    //on récupère la liste de tt les textes pour chaque langues 
    [Header("Texte Fr")]
    public string Tt_txt_Fr;
    public string[] Texte_Français;


    [Header("Texte Ang")]
    public string Tt_txt_Texte_Ang;
    public string[] Texte_Anglais;

    private void Awake()
    {
        //Envoi les string globaux 
        //On parcours chaque langues pour les remplir
        Texte_Français = Tt_txt_Fr.Split(Delimitateur);
        Texte_Anglais = Tt_txt_Texte_Ang.Split(Delimitateur);

        //On vérifie s'il y a un autre Singleton dedans si oui ba on le détruit 
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }

        //Dont Destroy On Load pour pouvoir le garder entre les scènes
        DontDestroyOnLoad(gameObject);

    }

    //Donne le texte 
    public string Donne_Mon_Texte(int Numero)
    {
        
        //on parcours en fonction de la langue 
        switch (Langue)
        {
            case 0:
                //On récupère le texte demandé avec le numéro 
                Texte_Demande = Texte_Français[Numero];
                break;

            case 1:
                //idem
                Texte_Demande = Texte_Anglais[Numero];
                break;


        }

        //on supprime les espaces au début ou fin 
        //on prend en paramètre un tableau pour éviter de grignotter le à l'intérieur 
        Texte_Demande = Texte_Demande.Trim(new char[] { ' ' });

        //On renvoi le texte 
        return Texte_Demande;


    }

    //peut être utile IDK

    public void Changer_La_Langue()
    {
        if(Langue == 0)
        {
            Langue = 1;
        }
        else
        {
            Langue = 0;
        }
    }
    

}
