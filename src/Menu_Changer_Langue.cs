/*
 * Finds the Rewind_Texte_Manager by its Texte_Manager tag in Awake, and forwards every
 * language-switch request to it.
 */
using UnityEngine;

public class Menu_Changer_Langue : MonoBehaviour
{
    private Rewind_Texte_Manager Texte_Manager;


    private void Awake()
    {
        Texte_Manager = GameObject.FindGameObjectWithTag("Texte_Manager").GetComponent<Rewind_Texte_Manager>();
    }

    public void Changer_Langue()
    {
        Texte_Manager.Changer_La_Langue();
    }
}
