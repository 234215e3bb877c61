/*
 * Runs a reusable projectile that is not destroyed. Instead, it is moved back to a storage point
 * facing yaw Angle_Retour whenever it hits a player, enemy, wall, door, shield or another rewind
 * object. Each frame it moves forward and casts rays over the distance travelled, and all of this
 * pauses while En_Rewind is true. A Finish collider turns it around by 180 degrees. An EditorOnly
 * collider gives it the yaw of the player's Position_Attaque object. Revoie_Joueur lets other code
 * set its heading directly.
 */
using UnityEngine;

public class Projectil_Interactible : MonoBehaviour
{
    /// <summary>
    /// Copied into Zone_Stockage in Awake, so later changes to Position_Retour do not move the
    /// storage point.
    /// </summary>
    public Vector3 Position_Retour = new Vector3(160f, 1f, 173f);
    public float Vitesse;
    public int Angle_Retour;

    public bool En_Rewind;

    string Nom_obj;
    Vector3 Zone_Stockage;

    bool Rentre_Dans_Truc = false;

    private Vector3 LastFrameVelocity;

    public GameObject Joueur;

    void Awake()
    {
        //Prise d'infomation
        Zone_Stockage = Position_Retour;
        Nom_obj = transform.name;
        // Joueur holds the player's Position_Attaque object, not the player itself. Its yaw is
        // what EditorOnly hits copy.
        Joueur = GameObject.FindGameObjectWithTag("Player").GetComponent<Rewind_Controle_Personnage>().Position_Attaque;
    }

    private void Update()
    {
        if (En_Rewind == false)
        {
            Vector3 cachedPos = transform.position;
            transform.Translate(Vector3.forward * Vitesse * Time.deltaTime);

            // Works the same way as Projectil_Commun: the ray length equals the distance moved
            // this frame, starting from the previous position.
            RaycastHit[] inflictedHits = Physics.RaycastAll(new Ray(cachedPos, (transform.position - cachedPos).normalized), (transform.position - cachedPos).magnitude);

            for (int i = 0; i < inflictedHits.Length; i++)
            {
                switch (inflictedHits[i].transform.tag)
                {
                    case "Player":
                        // The flag is set before the kill and then cleared again inside
                        // Retour_Zone_Stockage, right after the projectile is moved.
                        if (Rentre_Dans_Truc == false)
                        {
                            Debug.Log("Dans le joueur");
                            Rentre_Dans_Truc = true;
                            inflictedHits[i].transform.GetComponent<Rewind_Controle_Personnage>().Lancement_Rewind_Mort();

                            Retour_Zone_Stockage();
                        }

                        break;

                    case "Mechant":
                        if (Rentre_Dans_Truc == false)
                        {
                            Debug.Log("Dans le mechant");
                            Rentre_Dans_Truc = true;
                            inflictedHits[i].transform.GetComponent<Rewind_Ai_Ennemie>().Mort_Ennemie(this.gameObject.transform.eulerAngles.y, false);
                            Retour_Zone_Stockage();
                        }

                        break;

                    case "Mur":
                        Debug.Log("Dans le mur");
                        Rentre_Dans_Truc = true;
                        Retour_Zone_Stockage();

                        break;

                    case "Objet_Rewind":
                        // Ignores any Objet_Rewind whose name equals the name this object had in
                        // Awake.
                        if (inflictedHits[i].transform.name != Nom_obj)
                        {
                            Rentre_Dans_Truc = true;
                            inflictedHits[i].transform.gameObject.GetComponent<Rewind_Enregistreur_Objets>().Destruction_Obj();
                            Retour_Zone_Stockage();
                        }
                        break;

                    case "Porte_Rewind":
                        Debug.Log("Dans la porte");
                        Rentre_Dans_Truc = true;
                        Retour_Zone_Stockage();

                        break;

                    case "Pouclier":
                        Debug.Log("Dans le Pouclier");
                        Rentre_Dans_Truc = true;
                        Retour_Zone_Stockage();

                        break;

                    case "":
                        Debug.Log("Vide");
                        Rentre_Dans_Truc = true;
                        Retour_Zone_Stockage();

                        break;
                    case "Finish":
                        Rentre_Dans_Truc = true;
                        // Reverses the heading. For example, a shot travelling at yaw 90 turns to
                        // 270 and heads back the way it came.
                        Rebond_Mur(this.transform.eulerAngles.y + 180f);
                        break;
                    case "EditorOnly":
                        Rentre_Dans_Truc = true;
                        Debug.Log("Posy : "+ Joueur.transform.eulerAngles.y);
                        // Makes the projectile face where the player's attack point faces. For
                        // example, if that point has yaw 45, the shot leaves at yaw 45, whatever
                        // its previous direction was.
                        Rebond_Mur(Joueur.transform.eulerAngles.y);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Only the yaw changes; the x and z rotation are kept. Clearing the flag lets the next hit
    /// count again.
    /// </summary>
    public void Revoie_Joueur(float Direction)
    {
        this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x, Direction, this.transform.eulerAngles.z);

        Rentre_Dans_Truc = false;
    }

    void Retour_Zone_Stockage()
    {
        // The teleport makes the next frame's ray start from the storage point, not from the
        // collider that was hit.
        this.transform.position = Zone_Stockage;
        this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x, Angle_Retour, this.transform.eulerAngles.z);

        Rentre_Dans_Truc = false;
    }

    void Rebond_Mur(float Direction)
    {
        this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x, Direction, this.transform.eulerAngles.z);

        Rentre_Dans_Truc = false;
    }
}
