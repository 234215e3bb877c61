/*
 * Toggles a pause state from the Rewired "Pause" button. Pausing disables the player controller
 * script, shows the pause UI with the Texte_Pause text, selects the main pause button, pauses the
 * music and stops game time through the managers found by tag at wake; resuming reverses each
 * step. Pause_Possible gates only the button, not direct calls to Mettre_Pause.
 */
using UnityEngine;
using UnityEngine.EventSystems;
  

public class Pause_Menu : MonoBehaviour
{
    [HeaderAttribute("A completer")]
    public int Texte_Pause;
    public GameObject Menu_Principal_Pause;
    public GameObject Main_Pause;

    [HeaderAttribute("Ne pas remplire")]
    public Rewind_Sound_Manager Sound_Manager;
    public Rewind_UI_Manager Ui_Manager;
    public Rewind_Controle_Personnage Script_Joueur;
    public Rewind_Time_Manager Time_Manager;
    public bool EnPause;

    [SerializeField]
    private int playerID;

    [SerializeField]
    private Rewired.Player Input_player;

    public bool Pause_Possible = true;



    void Awake()
    {
        Sound_Manager = GameObject.FindGameObjectWithTag("Sound_Manager").GetComponent<Rewind_Sound_Manager>();
        Ui_Manager = GameObject.FindGameObjectWithTag("Ui_Manager").GetComponent<Rewind_UI_Manager>();

        Script_Joueur = GameObject.FindGameObjectWithTag("Player").GetComponent<Rewind_Controle_Personnage>();
        Input_player = Rewired.ReInput.players.GetPlayer(playerID);
        Time_Manager = GameObject.FindGameObjectWithTag("Time_Manager").GetComponent<Rewind_Time_Manager>();

    }

    // Update is called once per frame
    void Update()
    {
        if (Input_player.GetButtonDown("Pause") && Pause_Possible == true)
        {

            // Passing the negation of EnPause makes each press flip the state.
            Mettre_Pause(!EnPause);
        }
    }

    public void Mettre_Pause(bool Mettre_Pause)
    {
        if(Mettre_Pause == true)
        {
            EnPause = true;
            Script_Joueur.enabled = false;

            // On resume, Modifier_Texte gets 0 in place of Texte_Pause, with the same 3.
            Ui_Manager.Modifier_Texte(Texte_Pause, 3);
            Ui_Manager.Mise_En_Pause(true);
            Ouvrir_Principale();
            Sound_Manager.Musique_Pause();
            Time_Manager.Pause_Temps();

        }
        else
        {
            EnPause = false;
            Script_Joueur.enabled = true;

            Ui_Manager.Modifier_Texte(0, 3);
            Ui_Manager.Mise_En_Pause(false);
            Sound_Manager.Musique_Reprendre();
            Time_Manager.Reprendre_Temps();
        }
    }

    public void Ouvrir_Principale()
    {
        // Clearing the selection first means Main_Pause is selected anew even if it already was,
        // so it receives its select event and highlight again.
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(Main_Pause);
    }



}
