/*
 * Each time the object is enabled, fills this object's TextMeshPro text with entry Numero_Texte
 * from the tagged text manager. The entry is fetched again on every enable.
 */
using TMPro;
using UnityEngine;

public class Menu_Demander_Texte : MonoBehaviour
{
    public int Numero_Texte;

    TextMeshProUGUI Texte_Obj;
    private Rewind_Texte_Manager Txt_Manager;

    private void OnEnable()
    {
        Texte_Obj  = gameObject.GetComponent<TextMeshProUGUI>();

        Txt_Manager = GameObject.FindGameObjectWithTag("Texte_Manager").GetComponent<Rewind_Texte_Manager>();
        Texte_Obj.text = Txt_Manager.Donne_Mon_Texte(Numero_Texte);
    }

}
