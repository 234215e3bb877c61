/*
 * Runs the start of a level. Awake finds the player, sound, UI and level managers by tag. It then
 * disables player control and pausing, tells the UI the game has not begun, starts the level's
 * music and launches Commencer_Partie. That coroutine plays the intro animation and waits
 * Temps_Demarrage seconds. It then hides the image, restores the UI, pausing, player control and
 * the score timer, and finally destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Rewired;

public class Temporaire_Debut_Niveau : MonoBehaviour
{
    [Header("A remplir")]
    public GameObject Anim_Image;

    [Header("Ne pas remplir")]
    public Rewind_Sound_Manager Sound_Manager;
    public Rewind_UI_Manager Ui_Manager;
    public Rewind_Controle_Personnage Script_Joueur;
    public Commun_Manager_Niveau Niv_Manager;

    [SerializeField] private int playerID = 0;
    [SerializeField] private Player Input_player;


    public float Temps_Demarrage = 2;
    bool Acommencer = false;

    void Awake()
    {
        Script_Joueur = GameObject.FindGameObjectWithTag("Player").GetComponent<Rewind_Controle_Personnage>();
        Sound_Manager = GameObject.FindGameObjectWithTag("Sound_Manager").GetComponent<Rewind_Sound_Manager>();
        Ui_Manager = GameObject.FindGameObjectWithTag("Ui_Manager").GetComponent<Rewind_UI_Manager>();
        Niv_Manager = GameObject.FindGameObjectWithTag("Niveau_Manager").GetComponent<Commun_Manager_Niveau>();

        Input_player = ReInput.players.GetPlayer(playerID);

        // With the player script disabled, its Update does not run until the coroutine enables it
        // again.
        Script_Joueur.enabled = false;
        Ui_Manager.Commencer_Partie(false);
        Ui_Manager.GetComponent<Pause_Menu>().Pause_Possible = false;

        Sound_Manager.Demarrer_Musique(Niv_Manager.Numero_Musique);

        StartCoroutine(Commencer_Partie());
    }

    // Update is called once per frame
    void Update()
    {

    }

    public IEnumerator Commencer_Partie()
    {
        Anim_Image.GetComponent<Animator>().Play("Anim_Avant_Debut");
        Sound_Manager.Ascenseur_Son(false);

        

        // With the default of 2, control returns two seconds after Awake. WaitForSeconds uses
        // scaled time, so the time scale affects this delay.
        yield return new WaitForSeconds(Temps_Demarrage);
        Anim_Image.SetActive(false);
        Ui_Manager.Commencer_Partie(true);
        Ui_Manager.GetComponent<Pause_Menu>().Pause_Possible = true;

        Script_Joueur.enabled = true;
        Niv_Manager.GetComponent<Rewind_Score_Manager>().Continuer_Timer(true);

        // Destroying this object last removes the starter once everything has been handed back, so
        // the sequence runs only once for this instance.
        Destroy(gameObject);
    }
}
