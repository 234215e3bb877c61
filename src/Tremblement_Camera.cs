/*
 * Shakes the camera by nudging its X and Z at random every 0.1 s for a given duration, then
 * returns it to local origin; a blood filter object can flash alongside. Tremblement starts both
 * the repeating nudge and the timed stop, passing the strength through PuissanceTremblement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class Tremblement_Camera : MonoBehaviour
{
    public Camera Camera_Principal;

    // La puissance des tremblements
    private float PuissanceTremblement;
    public GameObject Filtre;


    [Range(0.01f, 0.05f)]
    public float Temps_Filtre;

    void Awake()
    {
        if (Camera_Principal == null)
        {
            Camera_Principal = Camera.main;
        }
    }
    public void Tremblement(float puissance, float duree, bool Sang)
    {
        PuissanceTremblement = puissance;
        InvokeRepeating("DebutTremblement", 0f, 0.1f);

        if (Sang == true) {StartCoroutine(Activation_Filtre()); }

        Invoke("FinTremblement", duree);
    }

    void DebutTremblement()
    {
        Vector3 pos = Camera_Principal.transform.position;

        // Random.value lies in [0, 1], so each offset lies in [-P, P]: with P = 0.2, a value of
        // 0.75 gives 0.1. Offsets add to the current position, so they build up until the stop.
        float offsetX = Random.value * PuissanceTremblement * 2 - PuissanceTremblement;
        float offsetZ = Random.value * PuissanceTremblement * 2 - PuissanceTremblement;

        pos.x += offsetX;
        pos.z += offsetZ;

        Camera_Principal.transform.position = pos;
    }

    void FinTremblement()
    {
        CancelInvoke("DebutTremblement");
        Camera_Principal.transform.localPosition = Vector3.zero;
    }

    IEnumerator Activation_Filtre()
    {
        Filtre.SetActive(true);
        yield return new WaitForSeconds(Temps_Filtre);
        Filtre.SetActive(false);
    }


}
