/*
 * The first time the player enters the trigger, plays the lift-closing animation and stops and
 * saves the score timer. After Temps_Attente_Anim seconds, it asks the level manager to launch the
 * next level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Temporaire_Fin_Niveau : MonoBehaviour
{

    public Animator Anim_Ascenseur;

    public Commun_Manager_Niveau Manager_Niveau;

    public float Temps_Attente_Anim = 5;

    //la fin ne se lance qu'une fois
    bool Fin_Lancee = false;

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player" && Fin_Lancee == false)
        {
            Fin_Lancee = true;
            Anim_Ascenseur.Play("Fermeture_Ascenseur");
            StartCoroutine(Lancement_Fin_Niveau());
        }
    }

    IEnumerator Lancement_Fin_Niveau()
    {
        Manager_Niveau.GetComponent<Rewind_Score_Manager>().Continuer_Timer(false);
        Manager_Niveau.GetComponent<Rewind_Score_Manager>().Sauvegarder_Score();

        // The timer is stopped and the score saved before the wait, so the time spent in the
        // animation is not counted.
        yield return new WaitForSeconds(Temps_Attente_Anim);

        Manager_Niveau.Lancement_Niveau_Suivant();
    }

}
