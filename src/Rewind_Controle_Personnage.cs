/*
 * Reads Rewired input each frame to drive the player. Movement sets Rigidbody velocity from the
 * movement axes, and aiming rotates from the right stick or the mouse. Ranged and melee attacks
 * run as coroutines, and the slow-motion power is paid for from a dose counter. Awake must find
 * the tagged UI, sound, time and rewind managers before Update runs. Update calls the five input
 * handlers only while Action_Possible is true; Lancement_Rewind_Mort clears it, stops any running
 * attack coroutine and hands the dose count to the rewind manager, and Reprise_Post_Rewind
 * restores it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Rewired;
using UnityEngine.AI;

public class Rewind_Controle_Personnage : MonoBehaviour
{
    //////////////////////////////////////////////////////////////////////////////////////////////

    //MOUVEMENT

    //////////////////////////////////////////////////////////////////////////////////////////////

    //Ce qui gere le mouvement
    public float Hauteur_Personnage = 0.5f;
    [Header("Mouvement_Personnage")]
    public float Vitesse_Deplacement;
    Rigidbody Rb;
    float Cur_Vitesse;

    //////////////////////////////////////////////////////////////////////////////////////////////

    //CURSEUR ET ROTATION

    //Ici ua code pour tout le gestion de viser et pour determiner le point le curseur
    [Space]
    [Header("Position des attaques")]
    public GameObject Position_Attaque;

    /// <summary>
    /// Degree offsets added to every computed angle before it is written to the sprites: Angley_IHC
    /// goes to Image_Haut_Corps' Y rotation and Angley_IBC to Image_Bas_Corps' Z rotation.
    /// </summary>
    public float Angley_IHC = -100, Angley_IBC = -100;

    //////////////////////////////////////////////////////////////////////////////////////////////

    //AUTRE 

    //////////////////////////////////////////////////////////////////////////////////////////////

    //Ligne de point des armes
    public Transform Position_Gun;
    public Transform Position_Cac;

    //Recharge pouvoir ralentissement en fonction des dose
    [Space]
    [Header("Recharger pouvoir")]
    public int Nombre_Dose = 3;

    //Vitesse en cas de ralentissement / temps / le tremblement du joueur
    public float Vitesse_Pdt_Ralentissement, Temps_Ralentissement = 5f;
    /// <summary>
    /// True from the moment a dose is spent until Fin_Pouvoir_Ralentissement runs. While it is set
    /// the slowdown button is ignored, and Mort_Joueur and Reprise_Post_Rewind read it to know
    /// whether a slowdown must be stopped.
    /// </summary>
    public bool En_Cours_Ralentissement;
    /// <summary>
    /// Guards Lancement_Rewind_Mort so that a second call does nothing until Reprise_Post_Rewind
    /// sets it back to true.
    /// </summary>
    bool Peut_Lancer_Rewind = true;
    /// <summary>
    /// Action_Possible gates every input handler in Update. Joystic_Gauche, toggled by the
    /// Changement_Haut and Changement_Bas buttons, lets the movement stick stand in as aim when the
    /// aim stick is idle.
    /// </summary>
    bool Action_Possible = true, Joystic_Gauche = true, A_Supprimer;

    /// <summary>
    /// When true, each enemy killed in melee adds one dose and refreshes UI slot 6.
    /// </summary>
    public bool Recharge_Pouv_CAC;

    //UI
    [Space]
    [Header("Image du corps")]
    public GameObject Image_Haut_Corps;
    public GameObject Image_Bas_Corps, Image_Mort;

    //ANIMATION

    [Header("Animation")]
    [Space]
    public Animator Animator_Perso_Haut;
    public Animator Animator_Perso_Bas;
    public bool Animation_Ok;

    //////////////////////////////////////////////////////////////////////////////////////////////

    //ARMES

    //////////////////////////////////////////////////////////////////////////////////////////////

    //Distance
    [Space]
    [Header("Les armes")]
    public GameObject Projectil_Prefab;
    public int Numero_Arme;
    /// <summary>
    /// Ammunition kept per weapon, indexed by Numero_Arme. Current_Munition holds the active
    /// weapon's count and is written back here only by Changement_Arme, which indexes slots 0 to 2.
    /// </summary>
    public int[] Munition_Type;
    /// <summary>
    /// Maximum yaw deviation in degrees: with the default, each spread projectile is turned by a
    /// random angle between -30 and 30.
    /// </summary>
    public float Dispertion_Tire = 30;
    /// <summary>
    /// Spread projectiles per shot for weapon 0. One extra unrotated projectile is always added, so
    /// the default 14 gives 15 projectiles.
    /// </summary>
    public int Nombre_Projectil_Par_Tire = 14;

    //CAC
    [Space]
    public int Numero_Arme_Cac;
    /// <summary>
    /// Used both as the sphere radius and as the sweep distance of the melee SphereCastAll.
    /// </summary>
    public float Distance_Touche_Cac;
    //////////////////////////////////////////////////////////////////////////////////////////////

    //PROPAGATION SONORE

    //////////////////////////////////////////////////////////////////////////////////////////////

    //L'attaques arme a distance cause un son qui interviendra avec la detection sonore des ennemie
    [Space]
    public SphereCollider Propagation_Son_Tire;

    //////////////////////////////////////////////////////////////////////////////////////////////

    //POUR TIRER

    //////////////////////////////////////////////////////////////////////////////////////////////

    [HideInInspector] public int Current_Munition;

    //Effet du joueurs
    [Space]
    [Header("Effet")]
    public Tremblement_Camera Tremblement_Meth;
    /// <summary>
    /// Base camera shake values; every shake call in this class multiplies them by 2.5 and 2.0.
    /// </summary>
    public float Puissance_Tremblement, Temps_Tremblement;
    public GameObject Particule_Joueur;
    /// <summary>
    /// With a gamepad, Awake overwrites this with the sound manager's setting. Rumble is sent only
    /// when both this and Manette are true.
    /// </summary>
    public bool Vibration_Manette;
    /// <summary>
    /// Rumble settings for Rewired SetVibration: motorLevel is used only for a melee kill, while
    /// every other rumble uses a fixed 0.5 on the same motor and duration.
    /// </summary>
    float motorLevel = 1f;
    float VB_duration = 0.25f;
    int motorIndex = 0;

    //Viseur
    [Header("Curseur")]
    public GameObject Viseur_Perso;
    public Texture2D Viseur_Souris;

    //AUTRES

    [Header("Autres")]
    [HideInInspector] public Vector3 Vecteur_Vision;
    /// <summary>
    /// Encourtire and EncourCAC stay true while a ranged or melee coroutine runs and block a new
    /// attack of the same kind.
    /// </summary>
    [HideInInspector] public bool Encourtire, Action_De_Tire, EncourCAC;

    /// <summary>
    /// Kept so that Lancement_Rewind_Mort can stop the exact coroutine instance that is running.
    /// </summary>
    IEnumerator Coroutine_CAC, Coroutine_Attaque_Distance, Coroutine_Pas_Munition;
    /// <summary>
    /// Latched on button-down and cleared on button-up, so holding a button starts only one attack.
    /// </summary>
    bool Utilisation_Gachette_Gauche, Utilisation_Gachette_Droite;
    /// <summary>
    /// Chosen once in Awake from the last active controller. It stays false, which selects mouse
    /// aiming, when no controller is active yet.
    /// </summary>
    bool Manette;

    Camera LaCamera;

    //MANAGER
    //Pour l'ui joueur et les sound
    [Header("Manager")]
    public Rewind_UI_Manager Ui_Manager;
    public Rewind_Sound_Manager Sound_Manager;
    public Rewind_Time_Manager Time_Manager;
    public Rewind_Enregistreur Rewind_Manager;

    /// <summary>
    /// Rewired player index; Awake sets Input_player to ReInput.players.GetPlayer for this id.
    /// </summary>
    [SerializeField] private int playerID;
    [SerializeField] private Player Input_player;
    // Start is called before the first frame update
    void Awake()
    {
        // Loads the active weapon's ammunition first, so Numero_Arme must be a valid index into
        // Munition_Type.
        Current_Munition = Munition_Type[Numero_Arme];

        Rb = gameObject.GetComponent<Rigidbody>();
        // The managers are looked up by tag, replacing whatever was assigned in the inspector.
        Ui_Manager = GameObject.FindGameObjectWithTag("Ui_Manager").GetComponent<Rewind_UI_Manager>();

        // UI text slot 5 shows ammunition and slot 6 shows doses; every refresh in this class uses
        // those two indices.
        Ui_Manager.Modifier_Texte(Current_Munition, 5);
        Ui_Manager.Modifier_Texte(Nombre_Dose, 6);

        Sound_Manager = GameObject.FindGameObjectWithTag("Sound_Manager").GetComponent<Rewind_Sound_Manager>();
        // The shot-noise sphere also comes from a tagged object; Tire_De_Arme enables it briefly
        // after each shot.
        Propagation_Son_Tire = GameObject.FindGameObjectWithTag("Sound").GetComponent<SphereCollider>();

        Rewind_Manager = GameObject.FindGameObjectWithTag("Rewind_Manager").GetComponent<Rewind_Enregistreur>();

        Time_Manager = GameObject.FindGameObjectWithTag("Time_Manager").GetComponent<Rewind_Time_Manager>();

        Input_player = ReInput.players.GetPlayer(playerID);

        LaCamera = Camera.main;
        // With no active controller yet, Manette keeps its default false and the cursor is left
        // unchanged.
        if(Input_player.controllers.GetLastActiveController() != null)
        {

            switch (Input_player.controllers.GetLastActiveController().type)
            {
                case ControllerType.Joystick:
                    Manette = true;
                    Vibration_Manette = Sound_Manager.Vibration_Manette;
                    Cursor.visible = false;
                    break;

                case ControllerType.Mouse:
                    Manette = false;
                    // The hotspot is the texture's centre: for example, a 32x32 cursor gets (16,
                    // 16), so the aim point sits in the middle of the crosshair.
                    Cursor.SetCursor(Viseur_Souris, new Vector2(Viseur_Souris.width / 2, Viseur_Souris.height / 2), CursorMode.Auto);
                    Cursor.visible = true;
                    Viseur_Perso.SetActive(false);
                    break;

                case ControllerType.Keyboard:

                    Manette = false;
                    Cursor.SetCursor(Viseur_Souris, new Vector2(Viseur_Souris.width / 2, Viseur_Souris.height / 2), CursorMode.Auto);
                    Cursor.visible = true;
                    Viseur_Perso.SetActive(false);
                    break;

            }
        }

        // Cur_Vitesse is the speed actually applied. The slowdown power swaps it for
        // Vitesse_Pdt_Ralentissement, and Fin_Pouvoir_Ralentissement restores this value.
        Cur_Vitesse = Vitesse_Deplacement;
    }

    // Update is called once per frame
    void Update()
    {
        // During a death rewind Action_Possible is false, so no movement, aiming or attack input
        // is read.
        if(Action_Possible)
        {
            Mouvement_Personnage();

            Viser_Personnage();

            Attaquer_Personnage();

            Ralentir_Tps_Personnage();

            Autres_Action_Personnage();
        }
    }

    /////MOUVEMENT DU PERSO/////
    void Mouvement_Personnage()
    {
        // Velocity is rebuilt every frame: each movement axis times Cur_Vitesse goes on X and Z,
        // and a fixed Hauteur_Personnage goes on Y instead of the body's own vertical speed. For
        // example, an axis value of 0.5 at speed 8 gives 4 units per second on X.
        Vector3 Vitesse = new Vector3(Input_player.GetAxis("Mouvement_Horizontal") * Cur_Vitesse, Hauteur_Personnage, Input_player.GetAxis("Mouvement_Vertical") * Cur_Vitesse);

        Rb.velocity = Vitesse;

        //Animatioon au niveau des jambes
        if (Animation_Ok)
        {
            // The Y term is constant and nonzero, so the normalized X and Z are both zero only
            // when both movement axes are zero.
            if (Vitesse.normalized.x != 0f || Vitesse.normalized.z != 0f)
            {
                Animator_Perso_Bas.SetBool("En_Marche", true);
                Animator_Perso_Haut.SetBool("En_Marche", true);
            }
            else
            {
                Animator_Perso_Bas.SetBool("En_Marche", false);
                Animator_Perso_Haut.SetBool("En_Marche", false);
            }
        }

        //Rotation des jambe
        if (Manette)
        {
            // With a gamepad the legs keep their last heading when the stick is released. The
            // mouse branch below always writes, so at rest Atan2(0, 0) = 0 turns the legs to
            // Angley_IBC alone.
            if (Vitesse.normalized.x != 0f || Vitesse.normalized.z != 0f)
            {
                // -Atan2(x, z) in degrees: pushing right (x = 1, z = 0) gives -90, so the Z
                // rotation becomes -90 + Angley_IBC, which is -190 with the default offset.
                float Angley_P = -(Mathf.Atan2(Vitesse.normalized.x, Vitesse.normalized.z)) * Mathf.Rad2Deg;
                Image_Bas_Corps.transform.eulerAngles = new Vector3(90, 0, Angley_P + Angley_IBC);
            }
        }
        else
        {
            float Angley_P = -(Mathf.Atan2(Vitesse.normalized.x, Vitesse.normalized.z)) * Mathf.Rad2Deg;
            Image_Bas_Corps.transform.eulerAngles = new Vector3(90, 0, Angley_P + Angley_IBC);
        }
    }

    //Pour definir le point de visualition de notre personnage
    void Viser_Personnage()
    {
        //Si une manette est utiliser
        if(Manette)
        {
            // Right-stick direction on the XZ plane; if both axes are zero, the fallback below may
            // replace it with the movement stick.
            Vecteur_Vision = new Vector3(Input_player.GetAxis("Regard_Horizontal"), 0, Input_player.GetAxis("Regard_Vertical"));
            
            //Le personnage se retourne vers la direction a laquelle il regarde
            if(Vecteur_Vision.normalized.x != 0f || Vecteur_Vision.normalized.z != 0f)
            {
                // Atan2(h, v) is the yaw measured from +Z, and it is negated twice, so
                // Position_Attaque gets that yaw directly: a stick pushed fully right gives 90
                // degrees.
                float Angley_P = -(Mathf.Atan2(Input_player.GetAxis("Regard_Horizontal"), Input_player.GetAxis("Regard_Vertical"))) * Mathf.Rad2Deg;
                Position_Attaque.transform.eulerAngles = new Vector3(0, -Angley_P, 0);
                Image_Haut_Corps.transform.eulerAngles = new Vector3(90, -Angley_P + Angley_IHC, 0);
                // Returning here skips the movement-stick fallback once the aim stick has set the
                // heading.
                return;
            }
            else
            {
                //Pour le cas ou le joueurs ne regarde pas la direction ou il se rend.
                if(Joystic_Gauche)
                {
                    // The movement direction becomes the aim only when Joystic_Gauche is true and
                    // the aim stick is idle; otherwise the previous heading stays.
                    Vecteur_Vision = new Vector3(Input_player.GetAxis("Mouvement_Horizontal"), 0, Input_player.GetAxis("Mouvement_Vertical"));
                    if (Vecteur_Vision.normalized.x != 0f || Vecteur_Vision.normalized.z != 0f)
                    {
                        float Angley_P = -(Mathf.Atan2(Input_player.GetAxis("Mouvement_Horizontal"), Input_player.GetAxis("Mouvement_Vertical"))) * Mathf.Rad2Deg;
                        Position_Attaque.transform.eulerAngles = new Vector3(0, -Angley_P, 0);
                        Image_Haut_Corps.transform.eulerAngles = new Vector3(90, -Angley_P + Angley_IHC, 0);
                        return;
                    }
                }
            }
        }
        else
        {
            //Si le joueurs a une souris
            Vector3 Position_Souris = Input.mousePosition;
            // Mouse aiming works in screen space: the player's projected point is subtracted from
            // the cursor position. A cursor 100 pixels to the right gives (100, 0) and a yaw of 90
            // degrees.
            Vector3 Position_Ecran_Joueur = LaCamera.WorldToScreenPoint(transform.localPosition);

            //Calcul de point de focus
            Vector2 Vecteur_Calcul = new Vector2(Position_Souris.x - Position_Ecran_Joueur.x, Position_Souris.y - Position_Ecran_Joueur.y);

            //Rotation du joueurs a l'endroit de visee
            if (Vecteur_Calcul.x != 0f || Vecteur_Calcul.y != 0f)
            {
                float Angley_P = -(Mathf.Atan2(Vecteur_Calcul.x, Vecteur_Calcul.y)) * Mathf.Rad2Deg;
                Position_Attaque.transform.eulerAngles = new Vector3(0, -Angley_P, 0);
                Image_Haut_Corps.transform.eulerAngles = new Vector3(90, -Angley_P + Angley_IHC, 0);
            }
        }
    }

    //Action pour attaquer a distance et au cac
    void Attaquer_Personnage()
    {
        //Attaque a distance
        if (Input_player.GetButtonDown("Tirer") && !Utilisation_Gachette_Droite && !Encourtire)
        {
            Encourtire = true;
            Utilisation_Gachette_Droite = true;
            if (Current_Munition > 0)
            {
                // With ammunition left the weapon coroutine fires; at zero, PasMunition only plays
                // the empty sound and unlocks after 0.1 s.
                Coroutine_Attaque_Distance = Tire_De_Arme(Numero_Arme);
                StartCoroutine(Coroutine_Attaque_Distance);
            }
            else
            {
                Coroutine_Pas_Munition = PasMunition();
                StartCoroutine(Coroutine_Pas_Munition);
            }

                
        }

        if (Input_player.GetButtonUp("Tirer"))
        {
            Utilisation_Gachette_Droite = false;
        }

        //Attaque au cac
        if (Input_player.GetButtonDown("CAC") && !Utilisation_Gachette_Gauche && !EncourCAC)
        {
            EncourCAC = true;
            Utilisation_Gachette_Gauche = true;
            Coroutine_CAC = Attaque_Au_CAC();
            StartCoroutine(Coroutine_CAC);
        }

        if (Input_player.GetButtonUp("CAC"))
        {
            Utilisation_Gachette_Gauche = false;
        }
    }

    //Pour pouvoir activer le ralentissement
    void Ralentir_Tps_Personnage()
    {
        // Spending a dose slows time through the time manager, attenuates sound and switches
        // movement to Vitesse_Pdt_Ralentissement. With no doses left, only sound 0 plays, and the
        // button is ignored while a slowdown is already running.
        if(Input_player.GetButtonDown("Valider") && !En_Cours_Ralentissement && A_Supprimer)
        {
            if (Nombre_Dose > 0)
            {
                En_Cours_Ralentissement = true;
                Nombre_Dose--;
                Ui_Manager.Modifier_Texte(Nombre_Dose, 6);
                Sound_Manager.Joueur_Pouvoir_Son(1);
                Sound_Manager.Attenuation_Son_Rewind();
                Time_Manager.Ralentissement_Pouvoir(0.10f, 0.3f, gameObject);
                Cur_Vitesse = Vitesse_Pdt_Ralentissement;
            }
            else
            {
                Sound_Manager.Joueur_Pouvoir_Son(0);
            }
        }
    }

    //meth appeler lorsque le ralentissement dois s'arreter
    public void Fin_Pouvoir_Ralentissement()
    {
        // Reverses Ralentir_Tps_Personnage's sound and speed changes and clears
        // En_Cours_Ralentissement so that another dose can be spent; Reprise_Post_Rewind also
        // calls it.
        Sound_Manager.Joueur_Pouvoir_Son(2);
        Sound_Manager.Stop_AttenuaSon();
        Cur_Vitesse = Vitesse_Deplacement;
        En_Cours_Ralentissement = false;
    }

    //Autre action 
    void Autres_Action_Personnage()
    {
        // Changement controle joystique

        if(Input_player.GetButtonDown("Changement_Haut")  && Joystic_Gauche)
        {
            Joystic_Gauche = false;
        }

        if(Input_player.GetButtonDown("Changement_Bas") && !Joystic_Gauche)
        {
            Joystic_Gauche = true;
        }
    }
    //////////////////////////////////////////////////////////////////////////////////////////////

    //TIRER

    //////////////////////////////////////////////////////////////////////////////////////////////

    //Tire a distance
    IEnumerator Tire_De_Arme(int NumArme)
    {
        //Animation
        Animator_Perso_Haut.Play("Tire_Personnage");
        // The weapon number picks the pattern. Weapon 0 fires the spread plus one straight
        // projectile with shake and rumble, 1 fires one spread projectile with shake, and 2 fires
        // a three-projectile burst 0.03 s apart. Weapon 3 and any other value fire nothing but
        // still reach the noise and ammunition steps below.
        Sound_Manager.Joueur_Tire_Son(true);

        switch (NumArme)
        {
            //Tir normal
            case 0:
                for(int i = 0; i < Nombre_Projectil_Par_Tire; i++)
                {
                    GameObject Cur_Tir = Instantiate(Projectil_Prefab, Position_Gun.position, Position_Gun.rotation);
                    // Each copy is yawed around Y by its own random angle within plus or minus
                    // Dispertion_Tire.
                    Cur_Tir.transform.Rotate(0, Random.Range(-Dispertion_Tire, Dispertion_Tire), 0);
                }
                Instantiate(Projectil_Prefab, Position_Gun.position, Position_Gun.rotation);
                Tremblement_Meth.Tremblement(Puissance_Tremblement * 2.5f, Temps_Tremblement * 2.0f, false);

                if (Manette && Vibration_Manette)
                {
                    // Gamepad rumble for this shot is fixed at half strength for VB_duration
                    // seconds.
                    Input_player.SetVibration(motorIndex, 0.5f, VB_duration);
                }
                break;

            //Tirer plus precie
            case 1:
                GameObject Cur_Tir_2 = Instantiate(Projectil_Prefab, Position_Gun.position, Position_Gun.rotation);
                Cur_Tir_2.transform.Rotate(0, Random.Range(-Dispertion_Tire, Dispertion_Tire), 0);
                Tremblement_Meth.Tremblement(Puissance_Tremblement * 2.5f, Temps_Tremblement * 2.0f, false);
                break;

            //Tirer en rafale
            case 2:
                //Creer les trois projectiles

                for(int i = 0; i < 3; i++)
                {
                    GameObject Cur_Tir_3 = Instantiate(Projectil_Prefab, Position_Gun.position, Position_Gun.rotation);
                    Cur_Tir_3.transform.Rotate(0, Random.Range(-Dispertion_Tire, Dispertion_Tire), 0);
                    // The burst yields between projectiles, so the burst plus the noise window
                    // takes about 0.09 + 0.1 s before the next shot is allowed.
                    yield return new WaitForSeconds(0.03f);
                }
                break;
            case 3:
                break;

        }

        //Bruit de tire
        Propagation_Son_Tire.enabled = true;
        // The shot-noise sphere stays enabled for 0.1 s. If a rewind stops this coroutine during
        // the wait, Reprise_Post_Rewind turns the sphere off.
        yield return new WaitForSeconds(0.1f);

        //Remise en place
        Propagation_Son_Tire.enabled = false;
        // Encourtire is cleared and a round spent only after the wait, so while Encourtire is true
        // Current_Munition still holds its value from launch; Lancement_Rewind_Mort relies on
        // that.
        Encourtire = false;
        Current_Munition--;
        Ui_Manager.Modifier_Texte(Current_Munition, 5);
    }

    IEnumerator PasMunition()
    {
        Sound_Manager.Joueur_Tire_Son(false);
        // A short lockout, so one press gives one empty-gun sound.
        yield return new WaitForSeconds(0.1f);

        //Remise en place
        Encourtire = false;
    }

    //Attaque au CAC
    public IEnumerator Attaque_Au_CAC()
    {
        //Son
        Sound_Manager.Joueur_Cac_Son(Numero_Arme_Cac);

        //Animation
        Animator_Perso_Haut.Play("Attaque_CAC");

        //Attaque
        yield return new WaitForSeconds(.05f);        

        //On cree un rayon de direction du personnage

        foreach (RaycastHit Info_Ennemie in Physics.SphereCastAll(Position_Cac.position, Distance_Touche_Cac, Position_Cac.up, Distance_Touche_Cac))
        {
            // The sweep runs 0.05 s after the swing starts, from Position_Cac along its up axis.
            // Hits are sorted by tag into Mechant enemies, Objet_Rewind objects and Porte_Rewind
            // doors, and any other tag is ignored.
            if (Info_Ennemie.collider != null && Info_Ennemie.collider.tag == "Mechant")
            {
                //On cree une raycast pour savoir si il n'y a pas d'obstacle entre l'enenmie et le personnage :p
                RaycastHit Verifi_Obstacle = new RaycastHit();
                // Line-of-sight check: an unlimited ray is cast from Position_Cac in the direction
                // from the player's position to the target. The hit counts only when the first
                // collider it meets carries the same tag, and the action is then applied to that
                // collider.
                Physics.Raycast(Position_Cac.position, Info_Ennemie.transform.position - transform.position, out Verifi_Obstacle);

                if (Verifi_Obstacle.collider != null && Verifi_Obstacle.collider.tag == "Mechant")
                {
                    Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * Info_Ennemie.distance, Color.yellow);
                    // The enemy is killed with the current attack yaw passed in.
                    Verifi_Obstacle.collider.gameObject.GetComponent<Rewind_Ai_Ennemie>().Mort_Ennemie(Position_Attaque.transform.eulerAngles.y, false);

                    //Pour gagner une dose a la mort d'un ennemie
                    if (Recharge_Pouv_CAC)
                    {
                        // Each confirmed kill refunds one dose when Recharge_Pouv_CAC is set.
                        Nombre_Dose++;
                        Ui_Manager.Modifier_Texte(Nombre_Dose, 6);
                    }

                    // Melee kills shake with the last argument true, unlike shots, and rumble at
                    // motorLevel.
                    Tremblement_Meth.Tremblement(Puissance_Tremblement * 2.5f, Temps_Tremblement * 2.0f, true);

                    if (Manette && Vibration_Manette)
                    {
                        Input_player.SetVibration(motorIndex, motorLevel, VB_duration);
                    }
                    //Un son a la mart
                    Sound_Manager.Joueur_Cac_Son(Numero_Arme_Cac + 1);
                }
            }
            else if(Info_Ennemie.collider != null && Info_Ennemie.collider.tag == "Objet_Rewind")
            {
                //On cree une raycast pour savoir si il n'y a pas d'obstacle entre l'enenmie et le personnage :p
                RaycastHit Verifi_Obstacle = new RaycastHit();
                // The same line-of-sight test is applied to rewindable objects before they are
                // destroyed.
                Physics.Raycast(Position_Cac.position, Info_Ennemie.transform.position - transform.position, out Verifi_Obstacle);

                if (Verifi_Obstacle.collider != null && Verifi_Obstacle.collider.tag == "Objet_Rewind")
                {
                    Verifi_Obstacle.collider.gameObject.GetComponent<Rewind_Enregistreur_Objets>().Destruction_Obj();

                    if (Manette && Vibration_Manette)
                    {
                        Input_player.SetVibration(motorIndex, 0.5f, VB_duration);
                    }

                    // A hit object named exactly Projectile_Rebondissant also receives
                    // Revoie_Joueur with the attack yaw, after Destruction_Obj.
                    if(Verifi_Obstacle.collider.name == "Projectile_Rebondissant")
                    {
                        Verifi_Obstacle.collider.gameObject.GetComponent<Projectil_Interactible>().Revoie_Joueur(Position_Attaque.transform.eulerAngles.y);                        
                    }
                }

            }
            else if (Info_Ennemie.collider != null && Info_Ennemie.collider.tag == "Porte_Rewind")
            {
                //On cree une raycast pour savoir si il n'y a pas d'obstacle entre l'enenmie et le personnage :p
                RaycastHit Verifi_Obstacle = new RaycastHit();
                Physics.Raycast(Position_Cac.position, Info_Ennemie.transform.position - transform.position, out Verifi_Obstacle);

                if (Verifi_Obstacle.collider != null && Verifi_Obstacle.collider.tag == "Porte_Rewind")
                {
                    // Doors go through Rewind_Enregisteur_Portes.Destruction_Porte, which hides
                    // the door and sets the Detruit flag that its recorder stores.
                    Verifi_Obstacle.collider.gameObject.GetComponent<Rewind_Enregisteur_Portes>().Destruction_Porte();

                    if (Manette && Vibration_Manette)
                    {
                        Input_player.SetVibration(motorIndex, 0.5f, VB_duration);
                    }

                }

            }
        }        

        // Le personnage peut attaque a nouveau
        yield return new WaitForSeconds(0.25f);

        // EncourCAC clears 0.25 s after the sweep, so swings are at least about 0.3 s apart.
        EncourCAC = false;
    }

    //Change un arme pour un arrive ultrieuremenet
    public void Changement_Arme(int Numero_)
    {
        // Cycles 0, 1, 2, 0 from the weapon number given: the current count is stored in that
        // weapon's slot and the next slot is loaded. For example, Numero_ = 0 with 4 rounds stores
        // 4 in slot 0 and loads slot 1; any other number changes nothing.
        switch (Numero_)
        {
            case 0:
                Munition_Type[0] = Current_Munition;
                Current_Munition = Munition_Type[1];
                Numero_Arme = 1;
                break;

            case 1:
                Munition_Type[1] = Current_Munition;
                Current_Munition = Munition_Type[2];
                Numero_Arme = 2;
                break;

            case 2:
                Munition_Type[2] = Current_Munition;
                Current_Munition = Munition_Type[0];
                Numero_Arme = 0;
                break;

            default:
                break;
        }
    }

    //////////////////////////////////////////////////////////////////////////////////////////////

    //REWIND

    //////////////////////////////////////////////////////////////////////////////////////////////

    //Appel de la methode pour lancer le rewind a la mort
    public void Lancement_Rewind_Mort()
    {
        // Runs once per death: the flag stays false until Reprise_Post_Rewind, and input and this
        // collider are off in the meantime.
        if (Peut_Lancer_Rewind)
        {
            Action_Possible = false;

            Peut_Lancer_Rewind = false;
            gameObject.GetComponent<Collider>().enabled = false;

            // A stopped coroutine never reaches its own flag reset, so the flags are cleared here
            // by hand.
            if(EncourCAC)
            {
                StopCoroutine(Coroutine_CAC);
                Animator_Perso_Haut.SetBool("Attaque_CAC", false);
                EncourCAC = false;
            }

            if(Encourtire)
            {
                // Current_Munition has not changed since the shot began, so this is the same test
                // that chose which coroutine was started.
                if (Current_Munition > 0)
                {
                    StopCoroutine(Coroutine_Attaque_Distance);
                }
                else
                {
                    StopCoroutine(Coroutine_Pas_Munition);
                }
                Encourtire = false;
            }

            // The rewind manager receives the dose count before one dose is removed for this
            // rewind.
            Rewind_Manager.Rembobiner_Tout(Nombre_Dose);

            Nombre_Dose--;
        }
    }
    //Remise en place apres rewind
    public void Reprise_Post_Rewind()
    {
            // Ends any slowdown and turns off the shot-noise sphere in case a stopped coroutine
            // left it on. It also clears the button latches, so a button held through the rewind
            // does not block the next press.
            if (En_Cours_Ralentissement)
            {
                Fin_Pouvoir_Ralentissement();
            }
            Propagation_Son_Tire.enabled = false;
            Peut_Lancer_Rewind = true;
            Action_Possible = true;
            gameObject.GetComponent<Collider>().enabled = true;
            Utilisation_Gachette_Droite = false;
            Utilisation_Gachette_Gauche = false;

        // Shows the dose removed by Lancement_Rewind_Mort and the current ammunition.
        Ui_Manager.Modifier_Texte(Current_Munition, 5);
            Ui_Manager.Modifier_Texte(Nombre_Dose, 6);
    }


    //Methode appeler a la mort du joueur pour le debarrasser de toute ses fonction de ralentissment & co
    public void Mort_Joueur()
    {
        //Stop ralentissement
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

        //Stop sound

        if (En_Cours_Ralentissement)
        {
            // The time slowdown and the sound attenuation are stopped only if a slowdown is
            // running; unlike Fin_Pouvoir_Ralentissement, speed and En_Cours_Ralentissement are
            // left as they are.
            Time_Manager.Stopper_Ralentissement();
            Sound_Manager.Stop_AttenuaSon();
        }

        //Disabled image
        Image_Mort.SetActive(true);
        Image_Haut_Corps.SetActive(false);
        Image_Bas_Corps.SetActive(false);

        // Disabling this component stops Update, so no further input is read; nothing in this
        // class turns it back on.
        gameObject.GetComponent<Rewind_Controle_Personnage>().enabled = false;
    }

}
