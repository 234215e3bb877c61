/*
 * Each physics step, eases this camera toward a point at height HauteurY over the Player-tagged
 * object's X and Z, pushed ahead along that player's view vector by Camera_Suivi_Yeux and closing
 * a Vitesse_Transition share of the gap.
 */
using UnityEngine;

public class Camera_SuivrePersonnage : MonoBehaviour
{
    public float Camera_Suivi_Yeux = 0.5f;
    public float Vitesse_Transition = 0.125f;

    [HeaderAttribute("A completer")]
    public float HauteurY;

    [HeaderAttribute("Ne pas completer")]
    public GameObject Joueur;

    private float AngleJoueur;
    private float VueX;
    private float VueZ;

    Vector3 Angle_Vue ;



    void Awake()
    {
        Joueur = GameObject.FindGameObjectWithTag("Player");
    }

    void FixedUpdate()
    {
        Vector3 Point_Bascule = this.transform.position;
        Angle_Vue = Joueur.GetComponent<Rewind_Controle_Personnage>().Vecteur_Vision;

        // Normalizing fixes the lead length: a view vector of (3, 0, 4) becomes (0.6, 0, 0.8), so
        // with 0.5 the camera leads by 0.3 on X and 0.4 on Z.
        VueX = Angle_Vue.normalized.x * Camera_Suivi_Yeux;
        VueZ = Angle_Vue.normalized.z * Camera_Suivi_Yeux;

        Vector3 Position_Camera = new Vector3(Joueur.transform.position.x+ VueX, HauteurY, Joueur.transform.position.z + VueZ);

        transform.position = Vector3.Lerp(Point_Bascule, Position_Camera, Vitesse_Transition);
    }
}
