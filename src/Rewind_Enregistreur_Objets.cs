/*
 * Records the object's position, rotation and destroyed flag each fixed step into a rolling list,
 * and plays the list back newest first while the rewind controller keeps EnRewind set.
 * Destruction_Obj hides the object by turning off its collider and renderer rather than destroying
 * it, so the replay can bring it back with Restruction_Obj. Each of these two calls also updates
 * the optional Objectif. Playback ends on the oldest entry, and an object already destroyed at
 * that point is then removed for good.
 */
using System.Collections.Generic;
using UnityEngine;

public class Rewind_Enregistreur_Objets : MonoBehaviour
{
    //Pour le son :p
    [Header("A completer")]
    public int Numero_Son_Objet;
    Rewind_Sound_Manager Sound_Manager;
    public bool Destructible = true;

    //L'objectif dont l'objet est un activateur (peut rester vide)
    public Objectif_Manager Objectif;

    [Header("Ne pas completer")]
    public float TempsEnregistrement;
    public List<Information_Object> Info_Objet;
    /// <summary>
    /// Detruit is true while Destruction_Obj has hidden the object. It is saved with each entry so
    /// the replay knows when to bring the object back.
    /// </summary>
    public bool Detruit, EnRewind;

    // Start is called before the first frame update
    void Awake()
    {
        Sound_Manager = GameObject.FindGameObjectWithTag("Sound_Manager").GetComponent<Rewind_Sound_Manager>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (EnRewind)
        {
            Rembobiner_Objet();
        }
        else
        {
            Recording_Objet();
        }
    }

    public void Recording_Objet()
    {
        // Same cap as the player recorder: with the window handed down in Awake and fixedDeltaTime
        // 0.02, a 5 second window settles at 251 entries.
        if (Info_Objet.Count > Mathf.Round(TempsEnregistrement / Time.fixedDeltaTime))
        {
            Info_Objet.RemoveAt(Info_Objet.Count - 1);
        }

        Info_Objet.Insert(0, new Information_Object(transform.position, transform.eulerAngles, Detruit));
    }

    public void Rembobiner_Objet()
    {
        // With two or more entries, the newest is applied and then removed. Only a return to an
        // intact state is replayed: an entry marked destroyed while the object is intact changes
        // nothing.
        if (Info_Objet.Count > 1)
        {
            transform.position = Info_Objet[0]._PositionObjet;
            transform.eulerAngles = Info_Objet[0]._AngleObjet;

            if (!Info_Objet[0]._ObjetDetruit && Detruit)
            {
                Restruction_Obj();
            }

            Info_Objet.RemoveAt(0);
        }
        else
        {
            // The last entry is applied and removed here, leaving the list empty so that
            // Tout_Rembobine counts this object as done. An already empty list does nothing.
            if (Info_Objet.Count == 1)
            {
                //Condition pour avoir le point d'origne
                transform.position = Info_Objet[0]._PositionObjet;
                transform.eulerAngles = Info_Objet[0]._AngleObjet;
                Info_Objet.RemoveAt(0);

                //Deja detruit au plus vieil enregistrement : retire pour de bon
                if (Detruit)
                {
                    if (Objectif != null)
                    {
                        Objectif.Retirer_Objectif(gameObject);
                    }
                    // Once destroyed, this recorder shows as null in the controller's array and is
                    // skipped from then on.
                    Destroy(gameObject);
                }
            }
        }
    }

    public void Destruction_Obj()
    {
        // The sound plays on every hit, even when the object cannot be destroyed.
        Sound_Manager.Faire_Son_Objet(Numero_Son_Objet);

        if (!Destructible)
        {
            return;
        }

        //Visuellement
        Detruit = true;
        // The object is hidden, not destroyed, so Restruction_Obj can bring it back. It needs both
        // a Collider and a Renderer, or this throws.
        gameObject.GetComponent<Collider>().enabled = false;
        gameObject.GetComponent<Renderer>().enabled = false;

        if (Objectif != null)
        {
            Objectif.Objectif_En_Moins();
        }
    }

    public void Restruction_Obj()
    {
        Detruit = false;
        gameObject.GetComponent<Collider>().enabled = true;
        gameObject.GetComponent<Renderer>().enabled = true;

        if (Objectif != null)
        {
            Objectif.Objectif_En_Plus();
        }
    }
}
