/*
 * Each physics step draws a LineRenderer from this object to the first surface hit straight ahead.
 * Unless the Rewind_Enregistreur found by tag reports a rewind in progress, a hit Player starts
 * its death rewind and a hit Mechant is killed.
 */
using UnityEngine;

public class Laser_Tueur : MonoBehaviour
{
    LineRenderer Line_Rend;
    bool En_Rewind = false;
    Rewind_Enregistreur Rewind_Enr;

    void Start()
    {
        Line_Rend = GetComponent<LineRenderer>();

        Rewind_Enr = GameObject.FindGameObjectWithTag("Rewind_Manager").GetComponent<Rewind_Enregistreur>();
    }

    void FixedUpdate()
    {
        En_Rewind = Rewind_Enr.EnCourRewind;

        Line_Rend.SetPosition(0, transform.position);

        RaycastHit raycastHit;

        // When the ray hits nothing, point 1 is not updated and keeps its last position.
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out raycastHit))
        {
            Line_Rend.SetPosition(1, raycastHit.point);

            if(En_Rewind == false)
            {
                if (raycastHit.transform.tag == "Player")
                {
                    raycastHit.transform.GetComponent<Rewind_Controle_Personnage>().Lancement_Rewind_Mort();
                }

                if (raycastHit.transform.tag == "Mechant")
                {
                    // The laser's yaw goes to Mort_Ennemie together with false; projectiles from
                    // Projectil_Commun pass true instead.
                    raycastHit.transform.GetComponent<Rewind_Ai_Ennemie>().Mort_Ennemie(this.gameObject.transform.eulerAngles.y, false);
                }
            }
        }

    }
}
