using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class Rewind_Time_Manager : MonoBehaviour
{
    //Pas de mixeur dispo en Prototype

    //Début Script 

    //pour savoir si le timing change
    private float Current_TimeScale;

    //pour savoir si on le fait Ralentirr 
    public void Pause_Temps()
    {
        //Récupérer la vitesse actuelle 
        Current_TimeScale = Time.timeScale;
        //0 equals stop 
        Time.timeScale = 0;

    }

    //Pour reprendre 
    public void Reprendre_Temps()
    {
        //Remet le temps 
        Time.timeScale = Current_TimeScale;
        Time.fixedDeltaTime = Time.timeScale * 0.02f;


    }

    //CAS DU CUT / DU CHANGEMENT HORS MODE POUVOIR
    
    //Pour changer le cours du temps 
    public void Changement_Timing(float Timing)
    {
        //si ya un ralentissement en route on le kill 
        if(En_Cours_Ralentissement == true)
        {
            //oui c'est une condition dans une condition je vous emmerde
            if(Ennemie_Ralentissement == true)
            {
                StopCoroutine(Detection_Ralentissement);
            }
            else
            {
                StopCoroutine(Ralentissement_Times);
            }

        }
        //on applique le changement
        Time.timeScale = Timing;
        Time.fixedDeltaTime = Time.timeScale * 0.02f;

    }

    //  POUVOIR 


    //Condition
    private  bool Ennemie_Ralentissement=true;

    //Ralentissement en appel de pouvoir grace à une coroutine 
    public void Ralentissement_Pouvoir(float Changement, float Temps_Changement, GameObject Joueur)
    {
        //un ralentissement de detection en route s'arrete, le pouvoir prend sa place
        Stopper_Ralentissement_Ennemi();
        //en cour d'effet on met true
        En_Cours_Ralentissement = true;
        Ennemie_Ralentissement = false;

        //lancement de la couritine
        Ralentissement_Times = Ralentissement_P(Changement, Temps_Changement, Joueur);
        StartCoroutine(Ralentissement_Times);




    }
    private IEnumerator Ralentissement_Times;
    //On gère l'effet ralentir avec une couritine et on appelle la fonction du joueur à la fin 
    IEnumerator Ralentissement_P(float Changement, float Temps_Changement, GameObject Joueur)
    {
        //changement réel du temps 
        Time.timeScale = Changement;
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
        //attend le temps du pouvoir 
        yield return new WaitForSeconds(Temps_Changement);
        //apupelle le script du joueurr pour mettre fin au pouvoir 
        Time.timeScale = 1;
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
        Joueur.GetComponent<Rewind_Controle_Personnage>().Fin_Pouvoir_Ralentissement();
        En_Cours_Ralentissement = false;


    }

    //Enlever le ralentissemnt si on est en cours de route pour éviter les bugs 
    public void Stopper_Ralentissement()
    {
        if (En_Cours_Ralentissement == true && Ennemie_Ralentissement == false)
        {
            En_Cours_Ralentissement = false;
            StopCoroutine(Ralentissement_Times);
            Time.timeScale = 1;
            Time.fixedDeltaTime = Time.timeScale * 0.02f;

        }
    }


    //RALENTISSEMENT POUR ENNEMI 


    //Variables
    private bool En_Cours_Ralentissement;
    private IEnumerator Detection_Ralentissement;



    //Ralentissement à la détection du joueur etc , à la mort 
    public void Ralentissement_Detection(float Changement, float Temps)
    {
        //si il y a pas déjà un ralentissement on part
        if (En_Cours_Ralentissement == false)
        {
            //changement des bool 
            En_Cours_Ralentissement = true;
            Ennemie_Ralentissement = true;
            //on effectue le ralentissement 
            Detection_Ralentissement = Ralentissement_En(Changement, Temps);
            StartCoroutine(Detection_Ralentissement);

        }
    }

    //On gère l'effet ralentir avec une couritine 
    IEnumerator Ralentissement_En(float Changement, float Temps)
    {
        //changement réel du temps 
        Time.timeScale = Changement;
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
        //attend le temps du ralentissement 
        yield return new WaitForSeconds(Temps);

        Time.timeScale = 1;
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
        En_Cours_Ralentissement = false;

    }

    //Enlever le ralentissemnt si on est en cours de route pour éviter les bugs 
    public void Stopper_Ralentissement_Ennemi()
    {
        if (En_Cours_Ralentissement == true && Ennemie_Ralentissement == true)
        {
            En_Cours_Ralentissement = false;
            StopCoroutine(Detection_Ralentissement);
            Time.timeScale = 1;
            Time.fixedDeltaTime = Time.timeScale * 0.02f;

        }
    }



}
