/*
 * Moves a projectile forward at speed units per second and destroys it after lifeTime seconds.
 * Each frame it casts rays along the segment it just travelled and reacts to each hit by tag. A
 * Player, Mechant or Victime is only affected when it matches collisionTarget. Walls, rewind
 * objects, doors and shields destroy the shot. Rentre_Dans_Truc allows at most one kill per
 * projectile.
 */
using UnityEngine;

public class Projectil_Commun : MonoBehaviour
{
    public enum CollisionTarget { PLAYER, MECHANT }

    public float lifeTime = 1f;
    public float speed = 75f;

    public CollisionTarget collisionTarget;

    public GameObject Particule_Hit;

    public bool Rentre_Dans_Truc = false;

    bool moving;

    // Start is called before the first frame update
    void Start()
    {
        moving = true;

        // Removal is scheduled lifeTime seconds ahead. With the defaults of 75 speed and 1 second,
        // the shot covers about 75 units before disappearing.
        Destroy(gameObject, lifeTime);
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 cachedPos = transform.position;
        transform.Translate(Vector3.forward * speed * Time.deltaTime);

        // The ray runs from the previous position along the movement, with a length equal to the
        // distance moved. This catches colliders the shot would otherwise step over. For example,
        // speed 75 with a 0.02 s frame gives a 1.5-unit ray.
        RaycastHit[] inflictedHits = Physics.RaycastAll(new Ray(cachedPos, (transform.position - cachedPos).normalized), (transform.position - cachedPos).magnitude);

        for (int i = 0; i < inflictedHits.Length; i++)
        {
            switch (inflictedHits[i].transform.tag)
            {
                case "Player":
                    // A player hit destroys the projectile. A Mechant or Victime hit only sets the
                    // flag and lets the shot keep flying until a blocking hit or lifeTime ends it.
                    if (collisionTarget == CollisionTarget.PLAYER && Rentre_Dans_Truc == false)
                    {
                        Rentre_Dans_Truc = true;
                        inflictedHits[i].transform.GetComponent<Rewind_Controle_Personnage>().Lancement_Rewind_Mort();
                        DestroyProyectile();
                    }
                    break;

                case "Mechant":
                    if(collisionTarget == CollisionTarget.MECHANT && Rentre_Dans_Truc == false)
                    {
                        Rentre_Dans_Truc = true;
                        inflictedHits[i].transform.GetComponent<Rewind_Ai_Ennemie>().Mort_Ennemie(this.gameObject.transform.eulerAngles.y, true);
                    }
                    break;

                case "Victime":
                    if (collisionTarget == CollisionTarget.MECHANT && Rentre_Dans_Truc == false)
                    {
                        Rentre_Dans_Truc = true;
                        inflictedHits[i].transform.GetComponent<Defouloir_AI>().Mort_Victime();
                    }
                    break;

                case "Mur":
                        // The blocking tags destroy the shot whatever collisionTarget is, and they
                        // do not check the flag.
                        Rentre_Dans_Truc = true;
                        DestroyProyectile();
                    break;

                case "Objet_Rewind":
                        Rentre_Dans_Truc = true;
                        inflictedHits[i].transform.gameObject.GetComponent<Rewind_Enregistreur_Objets>().Destruction_Obj();
                        DestroyProyectile();
                    break;

                case "Porte_Rewind":
                        Rentre_Dans_Truc = true;
                        DestroyProyectile();
                    break;

                case "Pouclier":
                    Rentre_Dans_Truc = true;
                    DestroyProyectile();
                    break;

                case "":
                        Rentre_Dans_Truc = true;
                        DestroyProyectile();
                    break;
            }
        }
    }

    void DestroyProyectile()
    {
        // Hit particles appear only for shots not aimed at the player, and the spawned effect is
        // removed after one second.
        if (collisionTarget != CollisionTarget.PLAYER)
        {
            Destroy(Instantiate(Particule_Hit, transform.position, transform.rotation), 1f);
        }

        // Unity delays Destroy until after the current Update, so the loop still processes the
        // remaining hits from this frame.
        Destroy(gameObject);
    }
}
