/*
 * Owns the in-level HUD: text labels, icons, the pause panel and the keyboard or gamepad prompt
 * images. Awake finds the text manager by tag and picks gamepad or keyboard prompts from Rewired's
 * last active controller. Modifier_Texte writes text entries or raw numbers into a HUD slot chosen
 * by number. Other methods hide or show the whole HUD for pause and game start, blank it during
 * rewind, hide objective icons when an objective is lost, and set the timer string.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Rewired;


public class Rewind_UI_Manager : MonoBehaviour
{

    #region Delcaration
    [Header("Les UI")]
    public TextMeshProUGUI Info_Niveau;
    public TextMeshProUGUI Info_Divers;
    public TextMeshProUGUI Info_Rewind;
    public TextMeshProUGUI Info_Pause;
    public TextMeshProUGUI Info_Objectif;
    public TextMeshProUGUI Info_Munition;
    public TextMeshProUGUI Info_Dose;
    public TextMeshProUGUI Info_Timer;
    public Image Image_Munition;
    public Image Image_Objectif;
    public Image Image_Dose;
    public Image Img_No_Shoot;
    public Image Img_No_Death;
    public GameObject UI_Pause;
    public Image Img_Clavier;
    public Image Img_Manette;

    [HideInInspector]
    public int Nombre_Ennemie_Total;

    private Rewind_Texte_Manager Texte_Manager;
    /// <summary>
    /// Chooses the text variant in Modifier_Texte: true uses the gamepad entries, false uses the
    /// keyboard entries.
    /// </summary>
    private bool Manette;
    [SerializeField]
    private int playerID;
    [SerializeField]
    private Player Input_player;
    #endregion
    private void Awake()
    {
        #region initialisation des information de base
        Texte_Manager = GameObject.FindGameObjectWithTag("Texte_Manager").GetComponent<Rewind_Texte_Manager>();

        Input_player = ReInput.players.GetPlayer(playerID);
        Controller Last_Controller = Input_player.controllers.GetLastActiveController();
        // With no last active controller, Manette stays false and neither prompt image is changed
        // from its scene state.
        if (Last_Controller != null)
        {
            switch (Last_Controller.type)
            {
                case ControllerType.Joystick:
                    Manette = true;
                    // Type_Controleur 0 shows the gamepad image; 1 shows the keyboard image.
                    Type_Controleur(0);
                    break;

                case ControllerType.Keyboard:
                    Manette = false;
                    Type_Controleur(1);
                    break;
                case ControllerType.Mouse:
                    Manette = false;
                    Type_Controleur(1);
                    break;
            }
        }
        #endregion
    }
    #region Modifier Texte
    /// <summary>
    /// Ui selects the target label: 0 Info_Niveau, 1 Info_Divers, 2 Info_Rewind, 3 Info_Pause.
    /// Slots 4 to 6 write the number itself into the objective, ammo and dose labels. Any other Ui
    /// value does nothing.
    /// </summary>
    public void Modifier_Texte(int Numero_Texte, int Ui)
    {

        switch (Ui)
        {
            case 0:
                // Entry 0 is shared by both controller types. Every other entry for slots 0 and 2
                // has a keyboard variant stored 60 entries later, so entry 5 becomes entry 65 when
                // Manette is false.
                if (Numero_Texte == 0)
                {
                    Info_Niveau.text = Texte_Manager.Donne_Mon_Texte(Numero_Texte);
                }
                else
                {
                    if (Manette == true)
                    {
                        Info_Niveau.text = Texte_Manager.Donne_Mon_Texte(Numero_Texte);
                    }
                    else
                    {
                        Info_Niveau.text = Texte_Manager.Donne_Mon_Texte(Numero_Texte + 60);
                    }
                }
                break;
            case 1:
                Info_Divers.text = Texte_Manager.Donne_Mon_Texte(Numero_Texte);
                break;
            case 2:

                // Same controller-dependent lookup as slot 0, including the shared entry 0 and the
                // +60 keyboard offset.
                if (Numero_Texte == 0)
                {
                    Info_Rewind.text = Texte_Manager.Donne_Mon_Texte(Numero_Texte);
                }
                else
                {
                    if (Manette == true)
                    {
                        Info_Rewind.text = Texte_Manager.Donne_Mon_Texte(Numero_Texte);
                    }
                    else
                    {
                        Info_Rewind.text = Texte_Manager.Donne_Mon_Texte(Numero_Texte + 60);
                    }
                }

                break;
            case 3:
                Info_Pause.text = Texte_Manager.Donne_Mon_Texte(Numero_Texte);
                break;
            case 4:
                // Here Numero_Texte is a count, not a text index. Concatenating with "" turns it
                // into a string, so 12 shows "12".
                Info_Objectif.text = "" + Numero_Texte;
                break;
            case 5:
                Info_Munition.text = "" + Numero_Texte;
                break;
            case 6:
                Info_Dose.text = "" + Numero_Texte;
                break;
        }
    }
    #endregion

    #region Activation UI
    /// <summary>
    /// True hides every HUD label and icon except Info_Pause and the controller images, and shows
    /// UI_Pause. False re-enables the same set and hides UI_Pause.
    /// </summary>
    public void Mise_En_Pause(bool Cacher)
    {
        if (Cacher == true)
        {

            Info_Niveau.enabled = false;
            Info_Divers.enabled = false;
            Info_Rewind.enabled = false;
            Info_Objectif.enabled = false;
            Info_Munition.enabled = false;
            Info_Dose.enabled = false;
            Image_Munition.enabled = false;
            Image_Objectif.enabled = false;
            Image_Dose.enabled = false;
            Img_No_Shoot.enabled = false;
            Img_No_Death.enabled = false;
            Info_Timer.enabled = false;
            UI_Pause.SetActive(true);
        }
        else
        {
            Info_Niveau.enabled = true;
            Info_Divers.enabled = true;
            Info_Rewind.enabled = true;
            Info_Objectif.enabled = true;
            Info_Munition.enabled = true;
            Info_Dose.enabled = true;
            Image_Munition.enabled = true;
            Image_Objectif.enabled = true;
            Image_Dose.enabled = true;
            Img_No_Shoot.enabled = true;
            Img_No_Death.enabled = true;
            Info_Timer.enabled = true;
            UI_Pause.SetActive(false);
        }
    }

    /// <summary>
    /// Toggles the same labels and icons as Mise_En_Pause, but leaves UI_Pause untouched.
    /// </summary>
    public void Commencer_Partie(bool Commencement)
    {
        if (Commencement) {
            Info_Niveau.enabled = true;
            Info_Divers.enabled = true;
            Info_Rewind.enabled = true;
            Info_Objectif.enabled = true;
            Info_Munition.enabled = true;
            Info_Dose.enabled = true;
            Image_Munition.enabled = true;
            Image_Objectif.enabled = true;
            Image_Dose.enabled = true;
            Img_No_Shoot.enabled = true;
            Img_No_Death.enabled = true;
            Info_Timer.enabled = true;
        }
        else
        {
            Info_Niveau.enabled = false;
            Info_Divers.enabled = false;
            Info_Rewind.enabled = false;
            Info_Objectif.enabled = false;
            Info_Munition.enabled = false;
            Info_Dose.enabled = false;
            Image_Munition.enabled = false;
            Image_Objectif.enabled = false;
            Image_Dose.enabled = false;
            Img_No_Shoot.enabled = false;
            Img_No_Death.enabled = false;
            Info_Timer.enabled = false;
        }
    }

    /// <summary>
    /// Clears the text of the six gameplay labels but keeps them enabled. Info_Pause and Info_Timer
    /// keep their content.
    /// </summary>
    public void En_Rewind()
    {
       Info_Niveau.text = "";
       Info_Divers.text = "";
       Info_Rewind.text = "";
       Info_Objectif.text = "";
       Info_Munition.text = "";
       Info_Dose.text = "";
    }
    #endregion

    #region Activer image selon le controler
    /// <summary>
    /// Only 0 selects the gamepad image; any other value shows the keyboard image.
    /// </summary>
    public void Type_Controleur(int Num_Ctrl)
    {
        if (Num_Ctrl == 0)
        {
                Img_Clavier.enabled = false;
                Img_Manette.enabled = true;
        }
        else
        {
                Img_Manette.enabled = false;
                Img_Clavier.enabled = true;
        }
    }
    #endregion

    #region Objectif_Fail

    /// <summary>
    /// 0 hides the no-shoot icon and 1 hides the no-death icon; other values are ignored.
    /// </summary>
    public void Objectif_Perdu_UI(int Numero)
    {
        switch (Numero)
        {
            case 0:
                Img_No_Shoot.enabled = false;
                break;
            case 1:
                Img_No_Death.enabled = false;
                break;
        }
    }
    #endregion

    #region Timer

    /// <summary>
    /// Tps is an already formatted string and is stored exactly as given.
    /// </summary>
    public void Temps_Compteur(string Tps)
    {
        Info_Timer.text = Tps;
    }

    #endregion
}
