/*
 * Drives an enemy that patrols NavMesh waypoints, notices the Player by a sight cone plus raycast
 * or by entering "Sound" triggers, then chases, flees, shoots or strikes in melee. Each frame
 * while alive, Action_Ennemi picks behaviour from flags left by the previous Vision_Ennemie call,
 * and Animation_Ennemie maps agent speed to animator bools. Reperer_Joueur sets the alert flag and
 * the chase or flee destination. Mort_Ennemie disables the enemy and swaps its visuals, and
 * Reprise_Post_Rewind re-enables it and resumes any chase after a rewind.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;


public class Rewind_Ai_Ennemie : MonoBehaviour
{
    [HeaderAttribute("Ronde et action")]
    public Transform[] Destination_Point_Ronde;
    /// <summary>
    /// Index into Destination_Point_Ronde of the waypoint being walked to; it wraps to 0 after the
    /// last.
    /// </summary>
    public int Point_Ronde_Enc;

    [Space]
    [HeaderAttribute("Attaque _ Distance")]
    public Transform Arme_Obj;
    /// <summary>
    /// Selects the volley in Tirer_Ennemie: 0 fires Nombre_Projectil_Par_Tire projectiles at once,
    /// 1 fires one, 5 fires them 0.05 s apart, and any other value fires nothing.
    /// </summary>
    [Tooltip("0 Fusil / 1 Pistolet")]
    public int Numero_Arme_Ennemie;
    public GameObject Projectil_Prefab;
    /// <summary>
    /// True from the start of a volley until 0.5 s after it ends; it blocks a second volley and
    /// tells Mort_Ennemie a coroutine is running.
    /// </summary>
    public bool Entrain_De_Tirer;
    /// <summary>
    /// Melee wind-up range, set in Awake to Distance_Coup_Cac + 1.5, so 3.0 with the default 1.5.
    /// </summary>
    private float Distance_Preshot;

    [Space]
    [HeaderAttribute("Vitesse ennemie")]
    public float Vitesse_Normal;
    public float Vitesse_Detecte;

    [Space]
    [HeaderAttribute("Image_Anim")]
    public GameObject Image_VIVANT;
    public GameObject Image_MORT;
    public GameObject Fx_Mort;
    public Animator Anim_Haut_Corps;
    public Animator Anim_Bas_Corps;

    [Space]
    [HeaderAttribute("Vue et Ouie")]
    public float Distance_Vision_Ennemie = 2.0f;
    /// <summary>
    /// Compared with the angle from the forward axis, so 120 admits the player anywhere within 120
    /// degrees to either side.
    /// </summary>
    public float Angle_Vue_Ennemie = 120.0f;

    public float Temps_Attente_Tire = 0.75f;
    public bool Arme_Distance = true;
    public float Angle_De_Tire = 15;

    [Tooltip("2 pistoler - 7 fusil")]
    public float Dispertion_Tire_Ennemie = 7;
    /// <summary>
    /// Used by weapon modes 0 and 5 only.
    /// </summary>
    public int Nombre_Projectil_Par_Tire = 9;

    [Space]
    [HeaderAttribute("Attaque _ CAC")]
    public float Distance_Coup_Cac = 1.5f;

    /// <summary>
    /// Cleared by Mort_Ennemie; while false, Update, sight and hearing do nothing.
    /// </summary>
    public bool Vivant = true;

    /// <summary>
    /// A_Detecte_Joueur below is set by Reperer_Joueur and cleared when the alerted agent reaches
    /// its destination; it selects chase over patrol in Action_Ennemi.
    /// </summary>
    [Space]
    [HeaderAttribute("Detection")]
    public bool A_Detecte_Joueur;
    public Vector3 Position_Detection_Joueur;
    /// <summary>
    /// Rewritten each frame by Vision_Ennemie; true only when the ray toward the player hit the
    /// player.
    /// </summary>
    public bool Entrain_De_Le_Voir;


    [Space]
    [HeaderAttribute("Controleur commun, ne pas completer")]
    public NavMeshAgent Navigation_Ennemie;
    public GameObject Le_Joueur;
    public Commun_Manager_Niveau Manager_Niveau;
    public Rewind_Score_Manager Score_Manager;
    public Rewind_Time_Manager Time_Manager;
    private Rigidbody Rb;

    public Rewind_Sound_Manager Sound_Manager;

    [Space]
    [HeaderAttribute("Attitude")]
    public bool Fuis;
    public GameObject Visuel_Detection;

    public bool Ennemie_Pouclier;
    public GameObject Pouclier;

    /// <summary>
    /// Holds the running volley so Mort_Ennemie can stop it.
    /// </summary>
    IEnumerator Coco;


    /// <summary>
    /// While En_Rewind is true, Reperer_Joueur only records the position and Mort_Ennemie does
    /// nothing; Reprise_Post_Rewind clears it.
    /// </summary>
    [HideInInspector]
    public bool En_Rewind;

    [HideInInspector]
    public Vector3 Dernier_Position_Vu;




    void Awake()
    {
        Navigation_Ennemie = gameObject.GetComponent<NavMeshAgent>();
        Le_Joueur = GameObject.FindGameObjectWithTag("Player");
        Rb = gameObject.GetComponent<Rigidbody>();

        Manager_Niveau = GameObject.FindGameObjectWithTag("Niveau_Manager").GetComponent<Commun_Manager_Niveau>();
        Score_Manager = GameObject.FindGameObjectWithTag("Niveau_Manager").GetComponent<Rewind_Score_Manager>();
        Time_Manager = GameObject.FindGameObjectWithTag("Time_Manager").GetComponent<Rewind_Time_Manager>();
        // An inspector assignment is kept; the tagged lookup runs only when none was given.
        if (Sound_Manager == null)
        {
            Sound_Manager = GameObject.FindGameObjectWithTag("Sound_Manager").GetComponent<Rewind_Sound_Manager>();
        }
        // La distance du pré-shoot avant la mort
        Distance_Preshot = Distance_Coup_Cac + 1.5f;
    }
    void Update()
    {
        if (Vivant == true)
        {
            // Action runs before Vision, so this frame's decisions use the sighting flags from the
            // previous frame.
            Action_Ennemi();
            Vision_Ennemie();
            Animation_Ennemie();

        }
    }

    public void Action_Ennemi()
    {
        //Si le joueur a été detecté
        if (A_Detecte_Joueur == true)
        {
            // Chase speed is applied first; a ranged enemy that sees the player overrides it with
            // 0 to stand and shoot.
            Navigation_Ennemie.speed = Vitesse_Detecte;
            //Si l'ennemie me vois encore
            if (Entrain_De_Le_Voir == true)  
            {
                //Si il a des armes à distance
                if (Arme_Distance == true)
                {
                    Navigation_Ennemie.speed = 0;
                   //Il me fixe
                    Quaternion Rotation_To_Joueur = Quaternion.LookRotation((Le_Joueur.transform.position - transform.position).normalized);
                    // Slerp clamps its factor to 1, and Time.deltaTime * 150 reaches 1 whenever a
                    // frame lasts 1/150 s or more, so at usual frame rates the enemy faces the
                    // player at once.
                    transform.rotation = Quaternion.Slerp(transform.rotation, Rotation_To_Joueur, Time.deltaTime * 150f);

                    //Me met en position de tir
                    Attaque_Distance_Mechant();


                }
                else
                {
                    float distance = Vector3.Distance(Le_Joueur.transform.position, transform.position);

                    // With Distance_Coup_Cac at 1.5 the wind-up animation starts within 3.0 units
                    // and the strike within 1.5; the state check keeps the animation from
                    // restarting every frame.
                    if (distance <= Distance_Preshot)
                    {
                       
                        if (Anim_Haut_Corps.GetCurrentAnimatorStateInfo(0).IsName("Ennemy_Haut_CAC") == false)
                        {
                            Anim_Haut_Corps.Play("Ennemy_Haut_CAC");
                        }
                        

                    }

                    if (distance <= Distance_Coup_Cac)
                    {
                        //j attaque 
                        Attaque_CAC_Mechant();
                    }
                }
            }
            //Si l'ennemie est au point d'enquête
            
            if (Navigation_Ennemie.pathPending == false && Navigation_Ennemie.remainingDistance < 0.5f)
            {
                // Once a finished path leaves under 0.5 units, the alert ends and the next frame
                // returns to patrol at normal speed.
                A_Detecte_Joueur = false;
            }


        }
        else
        {
            Ronde_Ennemie();
            Navigation_Ennemie.speed = Vitesse_Normal;

            Anim_Haut_Corps.SetBool("A_Detecte", false);
            Anim_Bas_Corps.SetBool("A_Detecte", false);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Sound" && Vivant == true)
        {
            // A Sound-tagged trigger acts as hearing: the enemy is alerted to the sound's position
            // with no sight check.
            Reperer_Joueur(other.transform.position);
        }
    }
    public void Vision_Ennemie()
    {
        if (Vivant == true)
        {
            bool Dectecte_Player_Check = false;

            // The sphere finds candidates in sight range; the angle test and raycast then require
            // the player to be in the cone and be the first thing the ray hits.
            Collider[] Point_Touch = Physics.OverlapSphere(transform.position, Distance_Vision_Ennemie);
            foreach (Collider item in Point_Touch)
            {

                Transform hit = item.transform;
                if (hit.gameObject.tag == "Player")
                {


                    Vector3 Player_Position;
                    Player_Position = (hit.transform.position - transform.position).normalized;

                    if (Vector3.Angle(transform.forward, Player_Position) < Angle_Vue_Ennemie)
                    {
                        //Je lance un rayscan dans l'axe du player 
                        RaycastHit Hit_Rayon;

                        if (Physics.Raycast(transform.position, Player_Position * Distance_Vision_Ennemie, out Hit_Rayon))
                        {
                            string Tag_Ennemie_hit = Hit_Rayon.transform.tag;

                            switch (Tag_Ennemie_hit)
                            {
                                // A ray stopped by a Sound-tagged collider changes neither flag.
                                case "Sound":
                                    break;

                                case "Player":
                                    Dectecte_Player_Check = true;

                                    Entrain_De_Le_Voir = true;
                                    Reperer_Joueur(Hit_Rayon.transform.position);
                                    break;


                                default:
                                    // Any other first hit means something is nearer than the
                                    // player along the ray.
                                    Entrain_De_Le_Voir = false;
                                    break;


                            }
                        }
                    }
                }
            }

            // If no player was confirmed this frame, the sighting flag drops, also when the player
            // has left the sphere entirely.
            if (Dectecte_Player_Check == false)
            {
                Entrain_De_Le_Voir = false;
            }
        }
    }

    public void Reperer_Joueur(Vector3 Posi_Detecte_J)
    {
        if (Vivant == true)
        {
            Position_Detection_Joueur = Posi_Detecte_J;

            if (En_Rewind == false)
            {
                //Ralentissement a la premiere detection
                if (A_Detecte_Joueur == false)
                {
                    // Only the change from undetected to detected triggers the slowdown, so
                    // repeated sightings while alerted do not.
                    Time_Manager.Ralentissement_Detection(0.25f, 0.1f);
                }
                A_Detecte_Joueur = true;
                if (Fuis == true)
                {
                    // Fleeing targets the player's position mirrored through the enemy: enemy at
                    // (0,0,0) and player at (2,0,0) give (-2,0,0).
                    Vector3 Direction = transform.position - Le_Joueur.transform.position;
                    Vector3 Point_Fuite = transform.position + Direction;

                    Navigation_Ennemie.SetDestination(Point_Fuite);
                }
                else
                {
                    // Otherwise the enemy heads for where the player was seen or heard; the
                    // detection marker shows only for actual sightings.
                    Navigation_Ennemie.destination = Posi_Detecte_J;

                    if (Entrain_De_Le_Voir == true)
                    {
                        Visuel_Detection.SetActive(true);
                    }
                }
            }
            
        }
    }
    public void Ronde_Ennemie()
    {
        //Ici on défini la destination après retour a l'etat de ronde
        Navigation_Ennemie.destination = Destination_Point_Ronde[Point_Ronde_Enc].position;

        // The destination is reassigned every frame; once within 0.5 units of the waypoint the
        // index advances, and the next frame's assignment targets the new waypoint.
        if (Navigation_Ennemie.pathPending == false && Navigation_Ennemie.remainingDistance < 0.5f)
        {
            Ronde_Point_Suivant();
        }

        if (Fuis == false) { Visuel_Detection.SetActive(false); }
        
    }

    void Ronde_Point_Suivant()
    {
        if (Destination_Point_Ronde.Length == 0)
        {
            return;
        }

        Navigation_Ennemie.destination = Destination_Point_Ronde[Point_Ronde_Enc].position;

        // Modulo wraps the index: with 3 waypoints, index 2 advances to 0.
        Point_Ronde_Enc = (Point_Ronde_Enc + 1) % Destination_Point_Ronde.Length;
    }

    /// <summary>
    /// Reruns the sphere check with the narrower Angle_De_Tire cone, so the enemy fires only once
    /// its rotation has brought the player within that angle.
    /// </summary>
    public void Attaque_Distance_Mechant()
    {
        //Je refais une détection
        Collider[] Point_Touch = Physics.OverlapSphere(transform.position, Distance_Vision_Ennemie);
        foreach (Collider item in Point_Touch)
        {

            Transform hit = item.transform;
            if (hit.gameObject.tag == "Player")
            {


                Vector3 Player_Position;
                Player_Position = (hit.transform.position - transform.position).normalized;

                //Si le joueur est dans la direction du tir
                if (Vector3.Angle(transform.forward, Player_Position) < Angle_De_Tire)
                {
                    //Je lance un rayscan dans l'axe du player 
                    RaycastHit Hit_Rayon;
                    if (Physics.Raycast(transform.position, Player_Position * Distance_Vision_Ennemie, out Hit_Rayon))
                    {
                        string Tag_Ennemie_hit = Hit_Rayon.transform.tag;
                        switch (Tag_Ennemie_hit)
                        {
                            case "Player":

                                // Checking Entrain_De_Tirer keeps one volley running at a time,
                                // although this runs every frame.
                                if ((Tag_Ennemie_hit == "Player") && Entrain_De_Tirer == false)
                                {
                                    Coco = Tirer_Ennemie();
                                    StartCoroutine(Coco);
                                }
                                break;


                            default:
                                break;
                        }
                    }
                }
            }
        }
    }
    IEnumerator Tirer_Ennemie()
    {
        // The volley fires Temps_Attente_Tire seconds after it starts, whether or not the player
        // is still in view by then.
        Entrain_De_Tirer = true;
        //le délais avant que l ennemi tire si le gamer attend trop
        yield return new WaitForSeconds(Temps_Attente_Tire);

        
        switch (Numero_Arme_Ennemie)
        {
            case 0: //Fusil
                Anim_Haut_Corps.Play("Ennemy_Haut_TSG");
                Sound_Manager.Ennemie_Son_Tire(0);

                for (var i = 0; i < Nombre_Projectil_Par_Tire; i++)
                {
                    GameObject Tire = Instantiate(Projectil_Prefab, Arme_Obj.position, transform.rotation);
                    // Each projectile is yawed by its own random angle within plus or minus
                    // Dispertion_Tire_Ennemie degrees, spreading the shot.
                    Tire.transform.Rotate(0, UnityEngine.Random.Range(-Dispertion_Tire_Ennemie, Dispertion_Tire_Ennemie), 0);
                }
                break;
            case 1: //Pistolet
                Anim_Haut_Corps.Play("Ennemy_Haut_TPL");
                Sound_Manager.Ennemie_Son_Tire(1);

                GameObject Tire_Pistolet = Instantiate(Projectil_Prefab, Arme_Obj.position, transform.rotation);
                Tire_Pistolet.transform.Rotate(0, UnityEngine.Random.Range(-Dispertion_Tire_Ennemie, Dispertion_Tire_Ennemie), 0);
                break;
            case 5: //Tourelle

                Anim_Haut_Corps.Play("Ennemy_Haut_Tourelle");

                for (var i = 0; i < Nombre_Projectil_Par_Tire; i++)
                {
                    Sound_Manager.Ennemie_Son_Tire(2);

                    GameObject Tire = Instantiate(Projectil_Prefab, Arme_Obj.position, transform.rotation);
                    Tire.transform.Rotate(0, UnityEngine.Random.Range(-Dispertion_Tire_Ennemie, Dispertion_Tire_Ennemie), 0);
                    // The turret mode plays a sound per projectile and waits 0.05 s between them,
                    // so 9 projectiles take about 0.45 s.
                    yield return new WaitForSeconds(0.05f);
                }
                break;
        }
        // A further 0.5 s cooldown follows every volley, including Numero_Arme_Ennemie values that
        // fire nothing.
        yield return new WaitForSeconds(0.5f);
        Entrain_De_Tirer = false;
    }

    public void Attaque_CAC_Mechant()
    {
        if (Fuis == false)
        {
            // A melee hit starts the player's rewind death; fleeing enemies never strike.
            Le_Joueur.GetComponent<Rewind_Controle_Personnage>().Lancement_Rewind_Mort();
        }
    }

    public void Mort_Ennemie(float Angle_Mort, bool Distance_J)
    {
       
        // Ignored when already dead or during a rewind, so death effects and the level count apply
        // once per life.
        if (Vivant == true && En_Rewind == false)
        {
            Vivant = false;
            // Stopping the volley leaves Entrain_De_Tirer true; Reprise_Post_Rewind clears it.
            if (Entrain_De_Tirer == true){StopCoroutine(Coco);}

            gameObject.GetComponent<Collider>().enabled = false;
            Navigation_Ennemie.enabled = false;
            if (Ennemie_Pouclier == true) { Pouclier.SetActive(false);}

            if (Fuis == false) { Visuel_Detection.SetActive(false);}
            

            Image_VIVANT.SetActive(false);

            // The corpse image takes the enemy's X and Z and adds the enemy's Y to its own,
            // keeping its height offset.
            Image_MORT.transform.position = new Vector3(this.gameObject.transform.position.x, Image_MORT.transform.position.y + this.gameObject.transform.position.y,
                this.gameObject.transform.position.z);

            // Turning the effect by Angle_Mort + 180 aims it opposite that angle: 30 gives a yaw
            // of 210.
            Fx_Mort.transform.eulerAngles = new Vector3(90, Angle_Mort + 180, Fx_Mort.transform.eulerAngles.z);
            Fx_Mort.SetActive(true);
            Image_MORT.SetActive(true);

            // Distance_J true reports a non-melee kill to the score manager.
            if (Distance_J == true)
            {
                Score_Manager.No_Cac_Joueur();
            }

            Manager_Niveau.Ennemie_En_Moins();
            Debug.Log("Mort ennemie");
        }
    }

    public void Animation_Ennemie()
    {
        // Speed 0 stops walking, up to Vitesse_Normal walks, and faster sets the alert bool, which
        // Action_Ennemi clears when the alert ends.
        if (Navigation_Ennemie.velocity.magnitude == 0)
        {
            Anim_Haut_Corps.SetBool("En_Marche", false);
            Anim_Bas_Corps.SetBool("En_Marche", false);
        }
        else if(Navigation_Ennemie.velocity.magnitude <= Vitesse_Normal)
        {
            Anim_Haut_Corps.SetBool("En_Marche", true);
            Anim_Bas_Corps.SetBool("En_Marche", true);
        }
        else if(Navigation_Ennemie.velocity.magnitude > Vitesse_Normal)
        {
            Anim_Haut_Corps.SetBool("A_Detecte", true);
            Anim_Bas_Corps.SetBool("A_Detecte", true);
        }
    }
    public void Reprise_Post_Rewind()
    {
        // Restores the shield, collider and agent that Mort_Ennemie turned off, and re-sends an
        // alert to the last detected position so an interrupted chase continues.
        if (Ennemie_Pouclier == true) { Pouclier.SetActive(true) ;}

        if (Fuis == false) { Visuel_Detection.SetActive(false); }
        Entrain_De_Tirer = false;

        gameObject.GetComponent<Collider>().enabled = true;
        Navigation_Ennemie.enabled = true;

        En_Rewind = false;
        if(A_Detecte_Joueur == true){ Reperer_Joueur(Position_Detection_Joueur); }

    }
}
