using UnityEngine;

public class Rewind_Score_Manager : MonoBehaviour {

    //Donc ce script s'occupe du score / temps / succes (pas optimisé)
    //Les info sont sauvegardé dans une static avec un signe pour faire beaucoup de chose sur juste 2 signes voir la doc de Rewind_Sauvegarde_Manager
    //Sur ce script rapide donc on cherche à avoir plus de score donc la valeur finale est 00:00:00 on appuie sur le chrono en fonction de l'info 

    //Le script récupère les infos rapidement en début de partie 
    //Mais atttendra un trigger spécifique pour activer le chrono 

    //On récupère le numero d'obj
    public int Current_Niveau;

    //On active les routine/methode dans le if voir la fin du script 
    public bool Compte_Tps;

    //Succes valeur
    public bool Obj_Full_Cac = true;
    public bool Obj_No_Death = true;
    public bool Obj_Tps;


    //refs + debug
    [HideInInspector]
    public Rewind_Information_Niveau Information_Niv_Man;
    public Rewind_UI_Manager Ui_Manager;

    //score final en centièmes
    public int Scoring;

    //valeurs timer 
    private float Timer;


    // Awake récupère les références
    void Awake()
    {
        //ref
        Compte_Tps = false;
        //on récupère le Numero du niveau 
        Current_Niveau = this.gameObject.GetComponent<Commun_Manager_Niveau>().Numero_Niveau;

        Information_Niv_Man = GameObject.FindGameObjectWithTag("Info_Manager").GetComponent<Rewind_Information_Niveau>();

        Ui_Manager = GameObject.FindGameObjectWithTag("Ui_Manager").GetComponent<Rewind_UI_Manager>();

        
    }

    //Update pour le temps
    void Update()
    {

        if (Compte_Tps)
        {
            Timer += Time.deltaTime;
            //transformer le timer en chrono d'UI
            int Secondes_Totales = (int)Timer;
            int centiemes = (int)((Timer - Secondes_Totales) * 100);
            int secondes = Secondes_Totales % 60;
            int minutes = (Secondes_Totales / 60) % 60;
            string Strimer = string.Format("{0:0}:{1:00}:{2:00}", minutes, secondes, centiemes);
            Ui_Manager.Temps_Compteur(Strimer);
        }

    }

    //Ces fonctions en dessous c'est pour les fonctions appeler par le controlleurs 

    //Qd le joueur a mit un coup de CAC
    public void No_Cac_Joueur()
    {
        if (Obj_Full_Cac == true)
        {
            Obj_Full_Cac = false;
            Ui_Manager.Objectif_Perdu_UI(0); //ok
        }
    }

    //Quand le joueur est mort
    public void Mortas_Joueur()
    {
        if (Obj_No_Death == true)
        {
            Obj_No_Death = false;
            Ui_Manager.Objectif_Perdu_UI(1); //ok
        }

    }

    //si stop alors on stop sinon on reprend le chrono 
    public void Continuer_Timer( bool Stop)
    {
        Compte_Tps = Stop;
    }


    //Sauvegarde via un méthode static 
    public void Sauvegarder_Score()
    {

        //Succes début
        int Value_Cac = 0;
        if (Obj_Full_Cac == true)
        {
            Value_Cac = 1;
        }
        int Value_Death = 0;
        if (Obj_No_Death == true)
        {
            Value_Death = 1;
        }
        int Value_Time = 0;
        if (Obj_Tps == true)
        {
            Value_Time = 1;
        }

        //Conversion timer 
        Timer *= 100;
        Scoring =(int) Timer;
        //Envoi des valeurs sauvegardes 
        Rewind_Sauvegarde_Manager.Sauvegarder_Succes(Current_Niveau, Value_Time, Value_Cac, Value_Death);
        Rewind_Sauvegarde_Manager.Sauvegarde_Timer(Current_Niveau, Scoring);
        Rewind_Sauvegarde_Manager.Save_Niveau_EC(Current_Niveau+1);
        //Envoi information au Info Manager
        Information_Niv_Man.Enregistrement_Score_Niveau(Current_Niveau, Scoring, Obj_Tps, Obj_Full_Cac, Obj_No_Death);

    }

    ////////////////////////////////////////////////////////////////
    /// /// /// ///  /// /// ///// /// /// /// ////// /// /// /// ///
    ////////////////////////////////////////////////////////////////
    //Nom des sauvegarde
    //Current_Niveau, Obj_Tps, Obj_Full_Cac, Obj_No_Death, 

}
