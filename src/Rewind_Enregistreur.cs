/*
 * Keeps a rolling record of the player's position, rotation, ammunition and weapons, one entry per
 * fixed step, and drives the rewind for the whole scene. Awake looks up the managers by tag and
 * finds the enemy, door and object recorders once. It gives every recorder found its own
 * TempsEnregistrement, so all of them keep the same window. When Rembobiner_Tout is called with
 * doses left, it puts itself and those recorders into rewind mode, and each fixed step then
 * replays the newest player entry until Tout_Rembobine sees every buffer empty. Fin_Rewind then
 * switches everything back to recording and restarts the enemies still alive.
 */
using System.Collections.Generic;
using UnityEngine;

public class Rewind_Enregistreur : MonoBehaviour
{
    //Le temps garde par tous les enregistreurs de la scene
    [Header("A completer")]
    public float TempsEnregistrement = 5f;

    [Header("Ne pas completer")]
    public bool EnCourRewind;
    /// <summary>
    /// The newest entry is at index 0 and the oldest at the end, so replay walks backwards in time.
    /// </summary>
    public List<Information_Personnage> Info_Joueur;

    public Rewind_Controle_Personnage Script_Joueur;
    public Rewind_Sound_Manager Sound_Manager;
    public Rewind_UI_Manager Ui_Manager;
    public Rewind_Time_Manager Time_Manager;
    public Commun_Manager_Niveau Manager_Niveau;

    /// <summary>
    /// Filled once in Awake, so recorders created later are never driven by this class. Destroyed
    /// ones compare equal to null under Unity's rules, which is why every loop over them checks for
    /// null.
    /// </summary>
    Rewind_Enregisteur_Ennemie[] Enregistreurs_Ennemie;
    Rewind_Enregisteur_Portes[] Enregistreurs_Porte;
    Rewind_Enregistreur_Objets[] Enregistreurs_Objet;

    void Awake()
    {
        // Each tag must be on an object in the scene: if none is found, FindGameObjectWithTag
        // returns null and GetComponent throws, stopping this Awake.
        Script_Joueur = GameObject.FindGameObjectWithTag("Player").GetComponent<Rewind_Controle_Personnage>();
        Sound_Manager = GameObject.FindGameObjectWithTag("Sound_Manager").GetComponent<Rewind_Sound_Manager>();
        Ui_Manager = GameObject.FindGameObjectWithTag("Ui_Manager").GetComponent<Rewind_UI_Manager>();
        Time_Manager = GameObject.FindGameObjectWithTag("Time_Manager").GetComponent<Rewind_Time_Manager>();
        Manager_Niveau = GameObject.FindGameObjectWithTag("Niveau_Manager").GetComponent<Commun_Manager_Niveau>();

        //On donne le temps d'enregistrement a tout les enregistreurs
        Enregistreurs_Ennemie = FindObjectsOfType<Rewind_Enregisteur_Ennemie>();
        Enregistreurs_Porte = FindObjectsOfType<Rewind_Enregisteur_Portes>();
        Enregistreurs_Objet = FindObjectsOfType<Rewind_Enregistreur_Objets>();

        // Overwrites whatever value the other recorders had, so the window is set in one place.
        foreach (Rewind_Enregisteur_Ennemie Enr in Enregistreurs_Ennemie) { Enr.TempsEnregistrement = TempsEnregistrement; }
        foreach (Rewind_Enregisteur_Portes Enr in Enregistreurs_Porte) { Enr.TempsEnregistrement = TempsEnregistrement; }
        foreach (Rewind_Enregistreur_Objets Enr in Enregistreurs_Objet) { Enr.TempsEnregistrement = TempsEnregistrement; }
    }

    void FixedUpdate()
    {
        // One entry is used per fixed step either way, so a rewind lasts about as long as the
        // recording it replays.
        if (EnCourRewind)
        {
            Rembobiner_Joueur();

            // Checked right after the player's step. Recorders whose FixedUpdate has not run yet
            // this step may still hold an entry, so the end can wait one more step.
            if (Tout_Rembobine())
            {
                Fin_Rewind();
            }
        }
        else
        {
            Recording_Joueur();
        }
    }

    public void Recording_Joueur()
    {
        // The cap is counted in steps: TempsEnregistrement 5 with fixedDeltaTime 0.02 gives 250.
        // Trimming starts only above that, so the list settles at 251 entries, with one removed
        // and one added per step. For the same reason, a list already longer than the cap is never
        // shortened.
        if (Info_Joueur.Count > Mathf.Round(TempsEnregistrement / Time.fixedDeltaTime))
        {
            Info_Joueur.RemoveAt(Info_Joueur.Count - 1);
        }

        // Inserted at the front so that index 0 is always the latest state.
        Info_Joueur.Insert(0, new Information_Personnage(Script_Joueur.transform.position, Script_Joueur.transform.eulerAngles, Script_Joueur.Current_Munition, Script_Joueur.Numero_Arme, Script_Joueur.Numero_Arme_Cac));
    }

    public void Rembobiner_Joueur()
    {
        // An empty list leaves the player at the oldest state reached, and Tout_Rembobine then
        // counts the player as done.
        if (Info_Joueur.Count > 0)
        {
            Script_Joueur.transform.position = Info_Joueur[0]._PositionJoueur;
            Script_Joueur.transform.eulerAngles = Info_Joueur[0]._AngleJoueur;
            Script_Joueur.Current_Munition = Info_Joueur[0]._NombreBalles;
            Script_Joueur.Numero_Arme = Info_Joueur[0]._ArmeDistance;
            Script_Joueur.Numero_Arme_Cac = Info_Joueur[0]._ArmeCAC;

            // Removing the applied entry makes the next one, one step older, the new front.
            Info_Joueur.RemoveAt(0);
        }
    }

    //Appeler a la mort du joueur avec ses doses : s'il en reste on rembobine tout, sinon c'est perdu
    public void Rembobiner_Tout(int Nombre_Dose)
    {
        // Counted on every death, before the dose check, whether or not a rewind follows. The
        // score component must sit on the level manager's object.
        Manager_Niveau.GetComponent<Rewind_Score_Manager>().Mortas_Joueur();

        // Zero or fewer doses ends the level as a defeat instead.
        if (Nombre_Dose > 0)
        {
            EnCourRewind = true;

            foreach (Rewind_Enregisteur_Ennemie Enr in Enregistreurs_Ennemie) { if (Enr != null) { Enr.EnRewind = true; } }
            foreach (Rewind_Enregisteur_Portes Enr in Enregistreurs_Porte) { if (Enr != null) { Enr.EnRewind = true; } }
            foreach (Rewind_Enregistreur_Objets Enr in Enregistreurs_Objet) { if (Enr != null) { Enr.EnRewind = true; } }
            // These two types are searched again here rather than cached, so objects spawned after
            // Awake are included too.
            foreach (Objets_Mouvement Obj in FindObjectsOfType<Objets_Mouvement>()) { Obj.En_Rewind_Obj = true; }
            foreach (Projectil_Interactible Proj in FindObjectsOfType<Projectil_Interactible>()) { Proj.En_Rewind = true; }

            Ui_Manager.En_Rewind();
            Sound_Manager.Son_Pendant_Rewind();
            Sound_Manager.Attenuation_Son_Rewind();
            Time_Manager.Stopper_Ralentissement_Ennemi();
        }
        else
        {
            Script_Joueur.Mort_Joueur();
            Manager_Niveau.Defaite();
        }
    }

    //Tout les enregistreurs sont revenus a leur plus vieil enregistrement
    bool Tout_Rembobine()
    {
        // The player's list is checked first. Only recorders still present count, so a destroyed
        // one never blocks the end.
        if (Info_Joueur.Count > 0) { return false; }
        foreach (Rewind_Enregisteur_Ennemie Enr in Enregistreurs_Ennemie) { if (Enr != null && Enr.Info_Ennemie.Count > 0) { return false; } }
        foreach (Rewind_Enregisteur_Portes Enr in Enregistreurs_Porte) { if (Enr != null && Enr.Info_Porte.Count > 0) { return false; } }
        foreach (Rewind_Enregistreur_Objets Enr in Enregistreurs_Objet) { if (Enr != null && Enr.Info_Objet.Count > 0) { return false; } }
        return true;
    }

    void Fin_Rewind()
    {
        EnCourRewind = false;

        foreach (Rewind_Enregisteur_Portes Enr in Enregistreurs_Porte) { if (Enr != null) { Enr.EnRewind = false; } }
        foreach (Rewind_Enregistreur_Objets Enr in Enregistreurs_Objet) { if (Enr != null) { Enr.EnRewind = false; } }
        foreach (Objets_Mouvement Obj in FindObjectsOfType<Objets_Mouvement>()) { Obj.En_Rewind_Obj = false; }
        foreach (Projectil_Interactible Proj in FindObjectsOfType<Projectil_Interactible>()) { Proj.En_Rewind = false; }

        //Les ennemis encore vivants reprennent
        int Nombre_Vivant = 0;
        foreach (Rewind_Enregisteur_Ennemie Enr in Enregistreurs_Ennemie)
        {
            if (Enr != null)
            {
                Enr.EnRewind = false;
                // Enemies whose Rw_Ai_En is no longer Vivant are left as they are and are not
                // counted.
                if (Enr.Rw_Ai_En.Vivant)
                {
                    Nombre_Vivant++;
                    Enr.Rw_Ai_En.enabled = true;
                    Enr.Rw_Ai_En.Reprise_Post_Rewind();
                }
            }
        }

        Script_Joueur.Reprise_Post_Rewind();
        Sound_Manager.Stop_AttenuaSon();

        // Only enemies with a surviving recorder are counted, and the result replaces the level's
        // enemy count before the UI is given it.
        Manager_Niveau.Nombre_Ennemie = Nombre_Vivant;
        Ui_Manager.Modifier_Texte(Manager_Niveau.Nombre_Ennemie, 4);
    }
}
