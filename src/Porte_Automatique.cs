/*
 * Opens and closes a door by playing Animator states. A Mechant entering the trigger opens the
 * door if it is closed. A Player entering only cancels a pending automatic close. When either
 * leaves, Fermeture_Auto_Porte plays the closing animation after ten seconds, and FA_EC marks that
 * this timer is running so it can be restarted. Coroutines are started and stopped by name,
 * because the string form of StopCoroutine only stops coroutines started with a string.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Rewired; 

public class Porte_Automatique : MonoBehaviour
{
    [Header("A completer")]
    public Animator Animation_Porte;

    public bool Ouverte_ = false;
    public bool En_Cours_Action_ = false;

    bool FA_EC = false;

    public float Tps_Porte =0.14f;

    [SerializeField] private int playerID = 0;
    [SerializeField] private Player Input_player;

    void Awake()
    {
        Input_player = ReInput.players.GetPlayer(playerID);
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            if(FA_EC == true)
            {
                StopCoroutine("Fermeture_Auto_Porte");
            }
        }

        if(other.tag == "Mechant")
        {
            if (FA_EC == true)
            {
                StopCoroutine("Fermeture_Auto_Porte");
            }

            if (Ouverte_ == false)
            {
                // Calls this class's parameterless StopCoroutine, which stops all three door
                // coroutines and clears En_Cours_Action_ before the opening starts.
                StopCoroutine();
                StartCoroutine("Ouverture_Porte");
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            // Stopping and then starting resets the ten-second wait instead of running a second
            // timer.
            if (FA_EC == true)
            {
                StopCoroutine("Fermeture_Auto_Porte");
                StartCoroutine("Fermeture_Auto_Porte");
            }
            else
            {
                StartCoroutine("Fermeture_Auto_Porte");
            }
        }

        if (other.tag == "Mechant")
        {
            // An enemy leaving only schedules a close if the door is currently marked open.
            if (Ouverte_ == true)
            {
                if (FA_EC == true)
                {
                    StopCoroutine("Fermeture_Auto_Porte");
                    StartCoroutine("Fermeture_Auto_Porte");
                }
                else
                {
                    StartCoroutine("Fermeture_Auto_Porte");
                }
            }
        }
    }

    public void En_Cours_Rewind()
    {
        StopCoroutine();
        // Disables this same component, and Reprise_Post_Rewind does not enable it again.
        gameObject.GetComponent<Porte_Automatique>().enabled = false;
    }

    public void Reprise_Post_Rewind()
    {
        if (Ouverte_ == true)
        {
            Animation_Porte.Play("Ouverture_Porte_Auto");
        }
        else
        {
            Animation_Porte.Play("Fermeture_Porte_Auto");
        }
    }

    /// <summary>
    /// Stops each door coroutine by name and clears En_Cours_Action_, but does not reset FA_EC.
    /// </summary>
    public void StopCoroutine()
    {
        StopCoroutine("Ouverture_Porte");
        StopCoroutine("Fermeture_Porte");
        StopCoroutine("Fermeture_Auto_Porte");
        En_Cours_Action_ = false;
    }


    public IEnumerator Ouverture_Porte()
    {
        Ouverte_ = true;
        Animation_Porte.Play("Ouverture_Porte_Auto");

        yield return new WaitForSeconds(Tps_Porte);

        En_Cours_Action_ = false;
    }

    public IEnumerator Fermeture_Porte()
    {
        Ouverte_ = false;
        Animation_Porte.Play("Fermeture_Porte_Auto");

        yield return new WaitForSeconds(Tps_Porte);

        En_Cours_Action_ = false;
    }

    public IEnumerator Fermeture_Auto_Porte()
    {
        FA_EC = true;
        // Ouverte_ is cleared only after the extra Tps_Porte wait, so an exit during that window
        // still sees the door as open.
        yield return new WaitForSeconds(10);
        Animation_Porte.Play("Fermeture_Porte_Auto");

        yield return new WaitForSeconds(Tps_Porte);
        Ouverte_ = false;
        FA_EC = false;
    }
}
