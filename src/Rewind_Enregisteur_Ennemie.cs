/*
 * Keeps a rolling history of one enemy's state, one Information_Ennemie per physics step with the
 * newest at index 0, and plays it back while EnRewind is set. During playback each FixedUpdate
 * disables the AI and its NavMeshAgent, then applies and removes the newest snapshot. The last
 * snapshot restores the AI's detection state, or destroys the enemy if it was dead at that point.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Rewind_Enregisteur_Ennemie : MonoBehaviour
{
    public List<Information_Ennemie> Info_Ennemie;
    public bool EnRewind;

    public float TempsEnregistrement;

    public Rewind_Ai_Ennemie Rw_Ai_En;
    bool Encour_Zero;

    // Start is called before the first frame update
    void Awake()
    {
        Rw_Ai_En = gameObject.GetComponent<Rewind_Ai_Ennemie>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (EnRewind)
        {
            Rembobiner_Ennemie();
        }
        else
        {
            Recording_Ennemie();
        }
    }

    public void Recording_Ennemie()
    {
        // History is capped at Round(TempsEnregistrement / fixedDeltaTime) steps: 5 s at 0.02 s
        // gives 250. One entry is dropped per step, so the list settles at 251.
        if (Info_Ennemie.Count > Mathf.Round(TempsEnregistrement / Time.fixedDeltaTime))
        {
            Info_Ennemie.RemoveAt(Info_Ennemie.Count - 1);
        }

        Info_Ennemie.Insert(0, new Information_Ennemie(transform.position, transform.eulerAngles, Rw_Ai_En.Vivant,Rw_Ai_En.Point_Ronde_Enc, Rw_Ai_En.A_Detecte_Joueur, Rw_Ai_En.Position_Detection_Joueur));
    }

    public void Rembobiner_Ennemie()
    {
        Rw_Ai_En.En_Rewind = true;
        // The AI and its NavMeshAgent are switched off so that only the replayed transform moves
        // the enemy.
        Rw_Ai_En.enabled = false;
        Rw_Ai_En.GetComponent<NavMeshAgent>().enabled = false;
        if (Info_Ennemie.Count > 1)
        {
            transform.position = Info_Ennemie[0]._PositionEnnemie;
            transform.eulerAngles = Info_Ennemie[0]._AngleEnnemie;

            // The alive flag is applied only when true, so replay can revive an enemy but never
            // marks one dead.
            if (Info_Ennemie[0]._VivantEnnemie)
            {
                Rw_Ai_En.Vivant = Info_Ennemie[0]._VivantEnnemie;
                Rw_Ai_En.Image_VIVANT.SetActive(true);
                Rw_Ai_En.Image_MORT.SetActive(false);
            }

            Info_Ennemie.RemoveAt(0);
        }
        else
        {
            if(Info_Ennemie.Count == 1 && !Encour_Zero)
            {
                Encour_Zero = true;
                transform.position = Info_Ennemie[0]._PositionEnnemie;
                transform.eulerAngles = Info_Ennemie[0]._AngleEnnemie;

                Rw_Ai_En.Point_Ronde_Enc = Info_Ennemie[0]._Point_Ronde_Ennemie;

                if (Info_Ennemie[0]._VivantEnnemie)
                {
                    Rw_Ai_En.Vivant = Info_Ennemie[0]._VivantEnnemie;
                    Rw_Ai_En.Image_VIVANT.SetActive(true);
                    Rw_Ai_En.Fx_Mort.SetActive(false);
                    Rw_Ai_En.Image_MORT.SetActive(false);
                    Rw_Ai_En.A_Detecte_Joueur = Info_Ennemie[0]._A_Detecte;
                    Rw_Ai_En.Position_Detection_Joueur = Info_Ennemie[0]._Position_Detection;
                }
                else
                {
                    // Image_MORT is detached before the enemy is destroyed, so the image stays in
                    // the scene.
                    Rw_Ai_En.Image_MORT.transform.parent = null;
                    Destroy(Rw_Ai_En.gameObject);
                }

                Info_Ennemie.RemoveAt(0);
                Encour_Zero = false;
            }
        }
    }
}
