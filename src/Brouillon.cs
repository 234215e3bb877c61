/*
 * Toggles the Animator bool "Rewind_T" each time the Rewired player chosen by playerID presses
 * "Divers"; Rew holds the value last written, so presses alternate true, false, true, starting
 * with true.
 */
using UnityEngine;

public class Brouillon : MonoBehaviour
{
    [SerializeField]
    private int playerID;

    [SerializeField]
    private Rewired.Player Input_player;

    Animator Anim;

    bool Rew;

    void Awake()
    {
        Input_player = Rewired.ReInput.players.GetPlayer(playerID);

        Anim = gameObject.GetComponent<Animator>();
    }

    void Update()
    {
        if (Input_player.GetButtonDown("Divers"))
        {
            if (Rew == false)
            {
                Rew = true;
                Anim.SetBool("Rewind_T", true);

            }
            else
            {
                Rew = false;
                Anim.SetBool("Rewind_T", false);
            }
        }
    }
}
