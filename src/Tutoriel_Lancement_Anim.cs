/*
 * When the player enters the trigger, activates A_activer and destroys this trigger object, so it
 * fires only once.
 */
using UnityEngine;

public class Tutoriel_Lancement_Anim : MonoBehaviour
{
    public GameObject A_activer;


    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            A_activer.SetActive(true);

            Destroy(this.gameObject);
        }
    }
}
