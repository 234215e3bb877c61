/*
 * In Awake, shows either the gamepad help object (Info_Manette) or the mouse-and-keyboard help
 * object (Info_Souris), depending on the Rewired player's last active controller.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;


public class Aide_Tutoriel : MonoBehaviour
{
    [SerializeField]
    private int playerID;
    [SerializeField]
    private Player Input_player;

    public GameObject Info_Manette;
    public GameObject Info_Souris;

    private void Awake()
    {
        Input_player = ReInput.players.GetPlayer(playerID);
        Controller Last_Controller = Input_player.controllers.GetLastActiveController();
        // With no last active controller, neither object is touched, so both keep whatever active
        // state the scene gave them.
        if (Last_Controller != null)
        {
            switch (Last_Controller.type)
            {

                case ControllerType.Joystick:
                    Info_Manette.SetActive(true);
                    Info_Souris.SetActive(false);
                    break;

                case ControllerType.Keyboard:
                    Info_Manette.SetActive(false);
                    Info_Souris.SetActive(true);
                    break;
                // Mouse is treated exactly like keyboard; any other controller type leaves both
                // objects unchanged.
                case ControllerType.Mouse:
                    Info_Manette.SetActive(false);
                    Info_Souris.SetActive(true);
                    break;

            }
        }
    }
}
