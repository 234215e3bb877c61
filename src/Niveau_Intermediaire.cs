/*
 * Runs the between-levels screen. Awake starts music track Numero_Zik, gets the sound, info and
 * text managers by tag, copies the next scene name, hides the cursor, records whether a gamepad
 * was last used and starts the score display. Affichage_Score reveals the title, the medals and
 * the saved best time in half-second steps, then shows and selects the start button. Lancement_Jeu
 * hides the menu and runs Lancement_Game, which sets the Animator flag and plays sounds before
 * loading the next level. Retour_Menu loads the main menu instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using TMPro;
using Rewired;

public class Niveau_Intermediaire : MonoBehaviour
{
    [Header("A remplir")]
    public int Numero_Zik;

    public GameObject Menu_Princ;
    public GameObject Commencer_Niv;
    public Animator Los_Animator;
    public float Temps_Anim_Lancement;

    public TextMeshProUGUI Texte_Intermediaire;
    public int Num_Texte;
    public GameObject[] MedaillesWin; // pour afficher le score
    public GameObject[] MedaillesWinSave;
    public TextMeshProUGUI Texte_Timer;
    public GameObject New_Best;

    [Header("Ne pas remplir")]
    public Rewind_Sound_Manager Sound_Manager;
    public Rewind_UI_Manager Ui_Manager;
    public Commun_Manager_Niveau Niv_Manager;
    public Rewind_Information_Niveau Information_Niv_Man;
    public Rewind_Texte_Manager Txt_Manager;

    public string Niveau_Suivante;
    public bool Manette;
    public bool Fin_Intro;

        [SerializeField]
    private int playerID;
    [SerializeField]
    private Player Input_player;

    private void Awake()
    {
        #region Sound Manager

        // dans le sound manager demander en param le numero de la zik du niveau ou et a lancer
        Sound_Manager = GameObject.FindGameObjectWithTag("Sound_Manager").GetComponent<Rewind_Sound_Manager>();

        Sound_Manager.Demarrer_Musique(Numero_Zik);

        #endregion

        Information_Niv_Man= GameObject.FindGameObjectWithTag("Info_Manager").GetComponent<Rewind_Information_Niveau>();
        Txt_Manager = GameObject.FindGameObjectWithTag("Texte_Manager").GetComponent<Rewind_Texte_Manager>();


        // The scene name is copied now, so Lancement_Game loads whatever the info manager held
        // when this screen opened.
        Niveau_Suivante = Information_Niv_Man.Niveau_Suivant;

        Input_player = ReInput.players.GetPlayer(playerID);
        Controller Last_Controller = Input_player.controllers.GetLastActiveController();
        Cursor.visible = false;
        // With no last active controller, Manette keeps its serialized value.
        if (Last_Controller != null)
        {
            switch (Last_Controller.type)
            {
                case ControllerType.Joystick:
                    Manette = true;
                    break;

                case ControllerType.Keyboard:
                    Manette = false;
                    break;
                case ControllerType.Mouse:

                    Manette = false;
                    break;
            }
        }
        StartCoroutine(Affichage_Score());
    }

    IEnumerator Affichage_Score()
    {
         // The title is text entry Num_Texte, then a space, then the level number; level 3 ends in
         // " 3".
         Texte_Intermediaire.text = Txt_Manager.Donne_Mon_Texte(Num_Texte) + " " + Information_Niv_Man.Numero_Niveau;
        int Num_Lvl = Information_Niv_Man.Numero_Niveau;
        bool No_Death_Save = Rewind_Sauvegarde_Manager.Charger_Succes_Mort(Num_Lvl);
        bool No_Shoot_Save = Rewind_Sauvegarde_Manager.Charger_Succes_Cac(Num_Lvl);
        bool No_Death_Info = Information_Niv_Man.Reussit_Mort;
        bool No_Shoot_Info = Information_Niv_Man.Reussit_Cac;

        yield return new WaitForSeconds(0.5f);

        // Index 0 is no-death and index 1 is no-shoot. The saved medal shows when the achievement
        // is saved. The run's own medal in MedaillesWin shows only if it is saved and this run
        // also achieved it.
        if(No_Death_Save == true)
        {
            MedaillesWinSave[0].SetActive(true);
            if (No_Death_Info == true)
            {
                MedaillesWin[0].SetActive(true);
            }
        }
        yield return new WaitForSeconds(0.5f);



        if (No_Shoot_Save == true)
        {
            MedaillesWinSave[1].SetActive(true);
            if (No_Shoot_Info == true)
            {
                MedaillesWin[1].SetActive(true);
            }
        }
        yield return new WaitForSeconds(0.5f);
        float Recup_Chrono_Save = Rewind_Sauvegarde_Manager.Charger_Timer(Num_Lvl);
        float Recup_Chrono_Info = Information_Niv_Man.Timer_Niveau;
        #region sauvegarde timer
        // This uses the same hundredths-of-a-second conversion as the level-select score: 6150
        // becomes 50 hundredths and 61 seconds, shown as 1:01:50.
        float Recup_Chrono = Rewind_Sauvegarde_Manager.Charger_Timer(Num_Lvl);
        float Centiemes = ((int)Recup_Chrono % 100);
        float Secondes_Totales = ((int)(Recup_Chrono / 100f));
        float Secondes = (((int)Secondes_Totales) % 60); //conversion en secondes
        float Minutes = (((int)(Secondes_Totales / 60)) % 60); //conversion en minutes

        Texte_Timer.text = string.Format("{0:0}:{1:00}:{2:00}", Minutes, Secondes, Centiemes);
        #endregion
        // New_Best appears only when the saved best time exactly equals this run's Timer_Niveau
        // from the info manager.
        if(Recup_Chrono_Save == Recup_Chrono_Info)
        {
            New_Best.SetActive(true);
        }
        yield return new WaitForSeconds(0.5f);
        // After the last half-second step, the menu opens with the start button selected.
        Ouvrir_Debut();
    }

    private void Ouvrir_Debut()
    {
        Commencer_Niv.SetActive(true);
        Menu_Princ.SetActive(true);

        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(Commencer_Niv);
    }

    public void Lancement_Jeu()
    {
        // Both objects are hidden before the coroutine starts, so the start button cannot be
        // chosen again during the launch wait.
        Commencer_Niv.SetActive(false);
        Menu_Princ.SetActive(false);
        StartCoroutine(Lancement_Game());
    }

    public void Retour_Menu()
    {
        Sound_Manager.Inter_Niveau(2);
        SceneManager.LoadScene("Menu_Rk");
    }

    /// <summary>
    /// The total delay before loading is 0.5 seconds plus Temps_Anim_Lancement. Sound cue 2 plays
    /// at the start, Ascenseur_Son(false) runs after half a second, and cue 3 plays just before the
    /// scene loads.
    /// </summary>
    IEnumerator  Lancement_Game()
    {
        Menu_Princ.SetActive(false);
        Commencer_Niv.SetActive(false);
        // Setting "Commencer" on Los_Animator starts the launch animation, whose length
        // Temps_Anim_Lancement is expected to cover.
        Los_Animator.SetBool("Commencer", true);
        Sound_Manager.Inter_Niveau(2);
        yield return new WaitForSeconds(0.5f);
        Sound_Manager.Ascenseur_Son(false);
        yield return new WaitForSeconds(Temps_Anim_Lancement);
        Sound_Manager.Inter_Niveau(3);
        SceneManager.LoadScene(Niveau_Suivante);
    }
}
