using UnityEngine;
using UnityEngine.SceneManagement;


//Avant tout pour comprendre les sauvegardes il faut comprendre qu'ils sauvegardent avec des chiffres 
//Et on a droit à une valeur max de 2 000 000 000
//Donc parfois on fait 2 sauvegardes en 1 pour économiser 

//Tout ce script est dans une classe static afin d'être partout sans avoir besoin de le référencé 
public static class Rewind_Sauvegarde_Manager 
{

    //2 chiffres par backup donc n'as pas besoins de verif 
    
    //Sauvegarder le niveau en cour -> donc le dernier niveau fait 
    public static void Save_Niveau_EC(int NumeroLvl)
    {
        //verif pour savoir si c'est la bonne sauvegarde 
        //si le joueur rejoue un chapitre déjà fini -> pas de baklave *squeeze*
        if (PlayerPrefs.HasKey("Niveau_En_Cour"))
        {
            int Dernier_Lvl = PlayerPrefs.GetInt("Niveau_En_Cour");
           if(NumeroLvl < Dernier_Lvl)
            {
                NumeroLvl = Dernier_Lvl;
            }
            //si c'est une meilleur valeur que sauvegardé alors on sauvegarde 
        }

        //Sauvegarde du niveau 
        PlayerPrefs.SetInt("Niveau_En_Cour", NumeroLvl);
    }

    //charger le dernier niveau fini 
    public static int Charger_Niveau_EC()
    {
        //si la sauvegarde existe on la charge si elle existe pas on met 0 
        if (PlayerPrefs.HasKey("Niveau_En_Cour"))
        {
            return PlayerPrefs.GetInt("Niveau_En_Cour");
        }
        else
        {
            return 0;
        }

    }



    //5 chiffres par backup donc 20 000 000 possibilité (donc ok jusqu'a 200 000 niveau sérieux quand tu fais ton jeu ya des limites fait pas le con c'est au cas)


    //Sauvegarde du score d'un niveau donné 
    //si nouveau score meilleur sauvegarde -> sinon pas changement
    public static void  Sauvegarde_Timer( int Num_Lvl, int Time)
    {

        //Données 

        //Nom de la sauvegarde
        string Nom_Sauvegarde = "Timer_Niveau_" + Num_Lvl;

        //Si elle existe on récupère et on vérifie avec un calcul 

        if (PlayerPrefs.HasKey(Nom_Sauvegarde))
        {
            //On prend le score actuel 
            int actuelScore = PlayerPrefs.GetInt(Nom_Sauvegarde);

            //On prend les valeurs 
            int Partie_Niveau = actuelScore / 100000 * 100000;
            int Temp = actuelScore - Partie_Niveau;
            //Calcul 
            if (Temp < Time)
            {
                Time=Temp;
            }

        }
        else
        {
            Debug.Log("Sauvegarde premier score  pas besoin de verification");
        }


        //On sauvegarde avec le nouveau calcul/Nom
        int Sauvegarde = (100 + Num_Lvl) *100000 + Time;
        PlayerPrefs.SetInt(Nom_Sauvegarde,Sauvegarde);
    }


    //SuccesSauvegardez sous une méthode similaire que les temps mais cette fois ci en 7 chiffres 

    //Sauvegarder succes niveau ( X Pour valider , X pour pas valider)
    public static void Sauvegarder_Succes(int Num_Lvl, int Tps, int Cac, int Death)
    {
        string Nom_Sauvegarde = "Succes_Niveau_" + Num_Lvl;

        if (PlayerPrefs.HasKey(Nom_Sauvegarde))
        {
            //On prend le score actuel 
            int actuelScore = PlayerPrefs.GetInt(Nom_Sauvegarde);

            //death
            int Num_Death = actuelScore / 10 * 10;
            int Temp_Death = actuelScore - Num_Death;

            if (Temp_Death == 1)
            {
                Death = Temp_Death;
            }

            //Cac

            int Num_Cac = actuelScore / 100 * 100;
            int Temp_Cac = (actuelScore - Num_Cac) / 10;

            if (Temp_Cac == 1)
            {
               Cac = Temp_Cac;
            }

            //Tps
            int Num_Tps = actuelScore / 1000 * 1000;
            int Temp_Tps = (actuelScore - Num_Tps) / 100;

            if (Temp_Tps == 1)
            {
                Tps = Temp_Tps;
            }
        }
        else
        {
            Debug.Log("Sauvegarde premier succes  pas besoin de verification");
        }

        //On sauvegarde avec le nouveau calcul/Valeur/Nom  
        int Sauvegardeintelligente = (100 + Num_Lvl) * 10000 + Tps * 100 + Cac * 10 + Death;
        PlayerPrefs.SetInt(Nom_Sauvegarde, Sauvegardeintelligente);


        //SAUVEGARDE : Pour pas se faire chier 
        //Dernier chiffre : Mort=1 True >> No mort=0 False
        //Avant-Dernier chiffre : Cac = 1 True >> No Cac =0 False 
        //3eme chiffre : Temps = 1 True >> No Temps = 0 False
        // 4eme/5eme chiffre : Numéro du niveau ( pour éviter de tout 0 les - 10 000 )
        // 2 premier chiffre : sert à rien juste pour creuz 

        //Exemple : 21 (1 est équivalent à 0 pour complété) = pas de cac mais sans mort 
        //EX CASSE TETE DE L'ENFER : 147537

    }


    //Charger le score d'un niveau donné 
    public static int Charger_Timer(int Num_Lvl)
    {
        //Nom sauvegarde 

        string Nom_Sauvegarde = "Timer_Niveau_" + Num_Lvl;

        if (PlayerPrefs.HasKey(Nom_Sauvegarde))
        {

            //On récupère la sauvegarde
            int actuelScore = PlayerPrefs.GetInt(Nom_Sauvegarde);

            int Partie_Niveau = actuelScore / 100000 * 100000;
            int Temp = actuelScore-Partie_Niveau;
            //on renvoie la valeur gagné 
            return Temp;

        }
        else
        {
            //pas de sauvegarde 
            return 0;
        }

    }


    //Charger succes du niveau et sa valeur de temps si (100,1)=validé (100,0)=pas ok 

    //charger succes ( réussit la mssion si stratégie etc)
    public static bool Charger_Succes_Mort(int Num_Lvl)
    {
        //Nom sauvegarde succes 
        string Nom_Sauvegarde = "Succes_Niveau_" + Num_Lvl;

        //Si existe on récupère la valeur 
        if (PlayerPrefs.HasKey(Nom_Sauvegarde))
        {
            int actuelScore = PlayerPrefs.GetInt(Nom_Sauvegarde);
            int Num_Death = actuelScore / 10 * 10;
            int Temp_Death = actuelScore - Num_Death;
            if (Temp_Death == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            Debug.Log("No info mort  " + Num_Lvl);
            return false;
        }

    }

    //charger succes ( réussit la mssion si stratégie etc)
    public static bool Charger_Succes_Cac(int Num_Lvl)
    {
        //Nom sauvegarde succes 
        string Nom_Sauvegarde = "Succes_Niveau_" + Num_Lvl;

        //Si existe on récupère la valeur 
        if (PlayerPrefs.HasKey(Nom_Sauvegarde))
        {
            int actuelScore = PlayerPrefs.GetInt(Nom_Sauvegarde);
            int Num_Cac = actuelScore / 100 * 100;
            int Temp_Cac = (actuelScore - Num_Cac) / 10;
            if (Temp_Cac == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            Debug.Log("No info CAC " + Num_Lvl);
            return false;
        }

    }

    //charger succes( réussit niveau temps 1=validé 0 )
    public static bool Charger_Succes_Temps(int Num_Lvl)
    {
        //Nom sauvegarde succes 
        string Nom_Sauvegarde = "Succes_Niveau_" + Num_Lvl;

        //Si existe on récupère la valeur 
        if (PlayerPrefs.HasKey(Nom_Sauvegarde))
        {
            int actuelScore = PlayerPrefs.GetInt(Nom_Sauvegarde);
            int Num_Tps = actuelScore / 1000 * 1000;
            int Temp_Tps = (actuelScore - Num_Tps) / 100;
            if (Temp_Tps == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            Debug.Log("No info Temps " + Num_Lvl);
            return false;
        }

    }




    //Supprime tout mais alors le tout 
    public static void Supprimer_Toute_Donnee()
    {
        //supprime toute les sauvegarde
        PlayerPrefs.DeleteAll();

        //on reset la scène 
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
