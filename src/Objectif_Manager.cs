/*
 * Counts down a set of activator objects and, once none remain, opens the goal: it can play a
 * sound, hide every door in Porte_Final and move Objet_Mvm to Position_Arrive. Objectif_En_Moins
 * counts one activator off, while Objectif_En_Plus and Retirer_Objectif rebuild the count from the
 * Activator list and close or open the goal to match.
 */
using UnityEngine.UI;
using UnityEngine;

public class Objectif_Manager : MonoBehaviour
{
    public GameObject[] Porte_Final;

    [HeaderAttribute("Si Mouvement vrai : Apparition  Obj")]
    public bool Mouvement;
    public Vector3 Position_Depart;
    public Vector3 Position_Arrive;
    public GameObject Objet_Mvm;

    [HeaderAttribute("Si porte vrai : Ouverture Porte")]
    public bool Porte = true;

    [HeaderAttribute("Son activation")]
    private Rewind_Sound_Manager Sound_Manager;
    public bool Joue_Son;
    public int Numero_Son;



    [HeaderAttribute("Les activateur a supprimer")]
    public int Nbr_Activator;
    public System.Collections.Generic.List<GameObject> Activator;



    void Awake()
    {
        // The start position is recorded here only when Mouvement is set, overwriting any
        // inspector value.
        Nbr_Activator = Activator.Count;

        Sound_Manager = GameObject.FindGameObjectWithTag("Sound_Manager").GetComponent<Rewind_Sound_Manager>();
        
        if ( Mouvement == true)
        {
            Position_Depart = Objet_Mvm.transform.position;
        }
    }

    public void Objectif_En_Moins()
    {
        Nbr_Activator--;
        // Effects fire only when the count reaches exactly zero: with three activators, the third
        // call opens the goal.
        if (Nbr_Activator == 0)
        {
            if(Joue_Son == true){Sound_Manager.Faire_Son_Objet(Numero_Son);}

            if (Porte == true)
            {
                foreach (GameObject Porte in Porte_Final)
                {
                    Porte.SetActive(false);
                }
            }

            if (Mouvement == true)
            {
                Objet_Mvm.transform.position = Position_Arrive;

            }

        }
    }

    public void Objectif_En_Plus()
    {
        // The count is rebuilt from the list instead of adjusted, and this path plays no sound.
        Nbr_Activator = Activator.Count;

        if (Nbr_Activator > 0)
        {
            if (Porte == true)
            {
                foreach (GameObject Porte in Porte_Final)
                {
                    Porte.SetActive(true);
                }
            }

            if (Mouvement == true)
            {
                Objet_Mvm.transform.position = Position_Depart;
            }
        }
        else
        {
            if (Porte == true)
            {
                foreach (GameObject Porte in Porte_Final)
                {
                    Porte.SetActive(false);
                }
            }
            if (Mouvement == true)
            {
                Objet_Mvm.transform.position = Position_Arrive;
            }


        }
    }

    public void Retirer_Objectif(GameObject Activateur)
    {
        // Removing an object absent from the list changes nothing; the recount then sets the goal
        // by what remains.
        Activator.Remove(Activateur);
        Objectif_En_Plus();
    }
}
