/*
 * Each time the object is enabled, asks the Rewind_Texte_Manager found by tag for the text
 * numbered Numero_Texte and writes it into this object's TextMeshPro, so the text is fetched again
 * on every re-enable.
 */
using UnityEngine;
using TMPro;

public class Objet_Demander_Texte : MonoBehaviour
{
    //Choisir le numero pour afficher le bon texte
    public int Numero_Texte;
    TextMeshPro Texte_Obj;
    Rewind_Texte_Manager Txt_Manager;

    void OnEnable()
    {
        Texte_Obj = GetComponent<TextMeshPro>();
        Txt_Manager = GameObject.FindGameObjectWithTag("Texte_Manager").GetComponent<Rewind_Texte_Manager>();

        Texte_Obj.text = Txt_Manager.Donne_Mon_Texte(Numero_Texte);       
    }
}
