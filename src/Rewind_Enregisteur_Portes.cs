/*
 * Records one door's position, angles, destroyed flag and Porte_Automatique open state at each
 * physics step, newest first, and replays them while EnRewind is set. The first rewind step
 * notifies Support_Porte once through En_Cours_Rewind. Each later step applies and removes the
 * newest snapshot, rebuilding the door where it was intact. At the last snapshot the open state is
 * restored, and the door either resumes its Porte_Automatique or is destroyed. Destruction_Porte
 * and Restruction_Porte toggle the collider, the renderer and the intact and destroyed visuals.
 */
using System.Collections.Generic;
using UnityEngine;

public class Rewind_Enregisteur_Portes : MonoBehaviour
{
    //Pour le son :p
    [Header("A completer")]
    public int Numero_Son_Objet;
    Rewind_Sound_Manager Sound_Manager;

    //Apartenance au script
    public Porte_Automatique Support_Porte;
    public GameObject Porte_Ok;
    public bool Image_Detruit;
    public GameObject Porte_Detruit;


    [Header("Ne pas completer")]
    public float TempsEnregistrement;
    public List<Information_Porte> Info_Porte;
    public bool Detruit, EnRewind;
    
    

    // Start is called before the first frame update
    void Awake()
    {
        Sound_Manager = GameObject.FindGameObjectWithTag("Sound_Manager").GetComponent<Rewind_Sound_Manager>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if(EnRewind)
        {
            Rembobiner_Porte();
        }
        else
        {
            Recording_Porte();
        }
    }

    public void Recording_Porte()
    {
        // Same cap as the enemy recorder: about TempsEnregistrement / fixedDeltaTime snapshots,
        // with one dropped per step once the cap is passed.
        if(Info_Porte.Count > Mathf.Round(TempsEnregistrement / Time.fixedDeltaTime))
        {
            Info_Porte.RemoveAt(Info_Porte.Count - 1);
        }

        Info_Porte.Insert(0, new Information_Porte(transform.position, transform.eulerAngles, Detruit, Support_Porte.Ouverte_));
    }

    /// <summary>
    /// Makes the first rewind step call Support_Porte.En_Cours_Rewind only once; it is reset when
    /// the last snapshot is applied.
    /// </summary>
    bool Deja_Informe;

    public void Rembobiner_Porte()
    {
        if (!Deja_Informe)
        {
            Support_Porte.En_Cours_Rewind();
            Deja_Informe = true;
        }
            if (Info_Porte.Count > 1)
        {
            //Condition de mouvement d'une porte non
            transform.position = Info_Porte[0]._PositionPorte;
            transform.eulerAngles = Info_Porte[0]._AnglePorte;

            // Intact snapshots rebuild the door and destroyed ones leave it as it is, so replay
            // can only repair.
            if (!Info_Porte[0]._PorteDetruit)
            {
                Restruction_Porte();
            }


            Info_Porte.RemoveAt(0);
        }
        else
        {
            if(Info_Porte.Count == 1)
            {
                //Condition pour avoir le point d'origne
                transform.position = Info_Porte[0]._PositionPorte;
                transform.eulerAngles = Info_Porte[0]._AnglePorte;
                Support_Porte.Ouverte_ = Info_Porte[0]._PorteOuverte;
                Info_Porte.RemoveAt(0);

                // Detruit is the live flag, which is false if any replayed snapshot was intact. A
                // door destroyed for the whole recorded window is removed instead of resumed.
                if (!Detruit)
                {
                    Restruction_Porte();
                    Support_Porte.enabled = true;
                    Support_Porte.Reprise_Post_Rewind();
                }
                else
                {
                    Destroy(gameObject);
                }
                
                Deja_Informe = false;
            }

        }

    }

    public void Destruction_Porte()
    {
        //Visuellement
        Detruit = true;
        gameObject.GetComponent<Collider>().enabled = false;
        gameObject.GetComponent<Renderer>().enabled = false;
        // Both destruction and rebuilding keep the Rigidbody fully frozen.
        gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

        Sound_Manager.Faire_Son_Objet(Numero_Son_Objet);

        Porte_Ok.SetActive(false);
        if (Image_Detruit)
        {
            Porte_Detruit.SetActive(true);
        }
    }

    public void Restruction_Porte()
    {
        Detruit = false;
        gameObject.GetComponent<Collider>().enabled = true;
        gameObject.GetComponent<Renderer>().enabled = true;
        gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

        Porte_Ok.SetActive(true);
        if (Image_Detruit)
        {
            Porte_Detruit.SetActive(false);
        }
    }
}
