/*
 * Builds each game scene in code and registers it by name with Moteur. Every builder creates
 * GameObjects on the ground plane, adds components and wires their public fields the way the
 * editor would. Managers puts the event system and the sound, info and text managers into every
 * scene. The menu, the level-transition screen and the end screen each have their own builder. The
 * two playable levels share Niveau, which lays out the HUD, player, camera and borders and then
 * calls a content callback for that level's walls, enemies and props. The enemy bullet prefab is
 * kept in a static field that Niveau sets before the content callback, since Ennemi reads it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

//Les scenes du jeu, construites en code a la place des scenes de l'editeur : le sol est le plan y = 0
public static class Scenes_Jeu
{
    /// <summary>
    /// Set by Niveau just before it runs a level's content, so Ennemi only finds a prefab when
    /// called from inside that content.
    /// </summary>
    static GameObject Balle_Ennemie;

    /// <summary>
    /// Building is deferred through the lambdas until a scene is loaded. The two levels carry
    /// numbers 0 and 1; the tutorial leads to Niveau_1, and Niveau_1 leads to FinBeta.
    /// </summary>
    public static void Enregistrer()
    {
        Moteur.Enregistrer_Scene("Menu_Rk", Menu_Rk);
        Moteur.Enregistrer_Scene("Tutoriel", () => Niveau(0, "Niveau_1", Contenu_Tutoriel));
        Moteur.Enregistrer_Scene("Niveau_1", () => Niveau(1, "FinBeta", Contenu_Niveau_1));
        Moteur.Enregistrer_Scene("Niveau_Transition", Niveau_Transition);
        Moteur.Enregistrer_Scene("FinBeta", FinBeta);
    }

    #region Outils
    /// <summary>
    /// Height is always set to 0, and callers that need another height add it afterwards. The
    /// position is local, so it is set after parenting to be relative to the parent. Activation
    /// comes last.
    /// </summary>
    static GameObject Objet(string nom, float x, float z, string tag = "Untagged", GameObject parent = null, bool actif = true)
    {
        GameObject o = new GameObject(nom) { tag = tag };
        if (parent != null) { o.transform.parent = parent.transform; }
        o.transform.localPosition = new Vector3(x, 0, z);
        o.SetActive(actif);
        return o;
    }

    static SphereCollider Sphere(GameObject o, float rayon, bool trigger = false)
    {
        SphereCollider c = o.AddComponent<SphereCollider>();
        c.radius = rayon;
        c.isTrigger = trigger;
        return c;
    }

    //Ce qu'on voit : un objet et son rendu
    static GameObject Visuel(string nom, float x, float z, GameObject parent = null, bool actif = true)
    {
        GameObject o = Objet(nom, x, z, "Untagged", parent, actif);
        o.AddComponent<MeshRenderer>();
        return o;
    }

    /// <summary>
    /// Walls default to the "Mur" tag; a few callers pass "Finish" or "EditorOnly" instead to give
    /// a wall another role.
    /// </summary>
    static GameObject Mur(string nom, float x, float z, float rayon = 1, string tag = "Mur")
    {
        GameObject o = Objet(nom, x, z, tag);
        Sphere(o, rayon);
        o.AddComponent<MeshRenderer>();
        return o;
    }

    //Un texte d'interface, avec son numero de texte s'il en demande un
    static GameObject Texte(string nom, GameObject parent, int numero = -1, bool actif = true)
    {
        GameObject o = Objet(nom, 0, 0, "Untagged", parent, actif);
        o.AddComponent<TextMeshProUGUI>();
        if (numero >= 0) { o.AddComponent<Menu_Demander_Texte>().Numero_Texte = numero; }
        return o;
    }

    static GameObject Image(string nom, GameObject parent, bool actif = true)
    {
        GameObject o = Objet(nom, 0, 0, "Untagged", parent, actif);
        o.AddComponent<Image>();
        return o;
    }

    /// <summary>
    /// Each clip is created only with its name.
    /// </summary>
    static AudioClip[] Sons(params string[] noms) => noms.Select(n => new AudioClip(n)).ToArray();

    /// <summary>
    /// The sound sits on its own child object with a disabled low-pass filter; Hote.Etat reads that
    /// filter on every AudioSource.
    /// </summary>
    static AudioSource Source(string nom, GameObject parent)
    {
        GameObject o = Objet(nom, 0, 0, "Untagged", parent);
        o.AddComponent<AudioLowPassFilter>().enabled = false;
        return o.AddComponent<AudioSource>();
    }

    //Un prefab : un objet que la scene ne tient pas, copie par Instantiate
    static GameObject Balle(string nom, Projectil_Commun.CollisionTarget cible, float vitesse)
    {
        // The prefab is created inactive and without a parent; its impact object is also inactive.
        GameObject balle = Objet(nom, 0, 0, "Untagged", null, false);
        Projectil_Commun p = balle.AddComponent<Projectil_Commun>();
        p.collisionTarget = cible;
        p.speed = vitesse;
        p.Particule_Hit = Objet("Impact", 0, 0, "Untagged", null, false);
        balle.AddComponent<TrailRenderer>();
        return balle;
    }
    #endregion

    //Dans chaque scene : l'EventSystem et les managers que le jeu garde d'une scene a l'autre
    static EventSystem Managers()
    {
        // The EventSystem is returned so that a scene builder such as FinBeta can hand it to a
        // component.
        EventSystem evenements = Objet("EventSystem", 0, 0).AddComponent<EventSystem>();

        GameObject son = Objet("Sound_Manager", 0, 0, "Sound_Manager");
        Rewind_Sound_Manager s = son.AddComponent<Rewind_Sound_Manager>();
        s.AudioMusique = Source("Musique", son);
        s.AudioBruitage = Source("Bruitage", son);
        s.Musiquas = Sons("Musique_Menu", "Musique_Niveau", "Musique_Transition");
        s.Son_Recharge_Rewind = Sons("Recharge_Rewind");
        s.Son_Rewind = new AudioClip("Rewind");
        s.Joueur_Son_CAC = Sons("CAC_Coup", "CAC_Touche");
        s.Joueur_Son_Tire = new AudioClip("Tir");
        s.Joueur_Son_Arme_Vide = new AudioClip("Arme_Vide");
        s.Joueur_Son_Pouvoir = Sons("Pouvoir_Vide", "Pouvoir_Debut", "Pouvoir_Fin");
        s.Ennemie_Tire = Sons("Tir_Fusil", "Tir_Pistolet", "Tir_Tourelle");
        s.Son_Ascens = Sons("Ascenseur_Ouverture", "Ascenseur_Fermeture", "Ascenseur", "Ascenseur_Sortie");
        s.Son_Objet = Sons("Porte_Cassee", "Objet_Casse", "Objectif_Atteint");
        s.Son_Menu = Sons("Menu_Icone", "Menu_Valider");

        Objet("Info_Manager", 0, 0, "Info_Manager").AddComponent<Rewind_Information_Niveau>();

        //Un texte par ligne : la ligne N est le texte N
        Rewind_Texte_Manager t = Objet("Texte_Manager", 0, 0, "Texte_Manager").AddComponent<Rewind_Texte_Manager>();
        t.Delimitateur = '\n';
        // The two text files are read from the application's base directory each time a scene is
        // built; a missing file makes File.ReadAllText throw while the scene is being constructed.
        t.Tt_txt_Fr = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Textes_Fr.txt"));
        t.Tt_txt_Texte_Ang = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Textes_En.txt"));
        return evenements;
    }

    /// <summary>
    /// Builds the main menu. The menu screens sit 20 apart along x (0, 20, 40, 60). One camera is
    /// moved between viewpoints, one above each screen.
    /// </summary>
    static void Menu_Rk()
    {
        Managers();
        GameObject camera = Objet("Camera_Menu", 0, -20, "MainCamera");
        camera.AddComponent<Camera>();

        //Les points de vue des ecrans : principal, options, credits, niveaux, puis celui de l'ouverture
        GameObject[] positions = new GameObject[5];
        string[] noms = { "Position_Principale", "Position_Option", "Position_Credit", "Position_Niveaux", "Position_Ouverture" };
        for (int i = 0; i < 5; i++)
        {
            // For the four screen viewpoints, x = i * 20 and z = -8. For example, i = 2 gives x =
            // 40, above Menu_Credit. The opening viewpoint stays at x = 0 and is pulled back to z
            // = -30.
            positions[i] = Objet(noms[i], i < 4 ? i * 20 : 0, i < 4 ? -8 : -30);
            // Objet always places objects at height 0, so the 10 units of height are added here.
            positions[i].transform.position += new Vector3(0, 10, 0);
            // The screen viewpoints are pitched down 50 degrees; the opening viewpoint only 20.
            positions[i].transform.eulerAngles = new Vector3(i < 4 ? 50 : 20, 0, 0);
        }

        GameObject principal = Objet("Menu_Principal", 0, 0);
        GameObject debut = Objet("Menu_Debut", 0, -15);
        GameObject bouton_debut = Texte("Bouton_Commencer", debut, 19);

        GameObject main = Objet("Menu_Main", 0, 0);
        GameObject bouton_jouer = Texte("Bouton_Jouer", main, 1);
        // The resume button receives the names of both playable scenes.
        Texte("Bouton_Reprendre", main, 6).AddComponent<Menu_Reprendre_Niveau>().Nom_Niveau = new[] { "Tutoriel", "Niveau_1" };
        Texte("Bouton_Niveaux", main, 5);
        Texte("Bouton_Options", main, 2);
        Texte("Bouton_Credits", main, 3);
        Texte("Bouton_Quitter", main, 4);

        GameObject option = Objet("Menu_Option", 20, 0);
        // This slider is also given to Menu_Principal below as Option_PB.
        GameObject slider_musique = Texte("Slider_Musique", option, 8);
        slider_musique.AddComponent<Slider>();
        // The two sliders differ only by the Musique flag.
        slider_musique.AddComponent<Menu_Volume_>().Musique = true;
        GameObject slider_effets = Texte("Slider_Effets", option, 9);
        slider_effets.AddComponent<Slider>();
        slider_effets.AddComponent<Menu_Volume_>().Musique = false;
        Texte("Bouton_Vibration", option, 10);
        Texte("Bouton_Langue", option, 11).AddComponent<Menu_Changer_Langue>();
        Texte("Bouton_Effacer", option, 12);
        Texte("Bouton_Retour_Option", option, 7);

        GameObject credit = Objet("Menu_Credit", 40, 0);
        GameObject texte_credit = Texte("Texte_Credit", credit);
        // The credits component writes to the text component on its own object.
        texte_credit.AddComponent<Menu_Credit>().Texte_Credit = texte_credit.GetComponent<TextMeshProUGUI>();
        GameObject bouton_credit = Texte("Bouton_Retour_Credit", credit, 7);

        //La liste des niveaux : un bouton par niveau, ses medailles dessous
        GameObject liste = Objet("Menu_ListeNiveau", 60, 0);
        GameObject[] boutons = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Level buttons start inactive and take text numbers 26 and 27.
            boutons[i] = Texte("Bouton_Niveau_" + i, liste, 26 + i, false);
            Menu_Succes_Score_Niveau succes = Objet("Succes_Niveau_" + i, 0, 0, "Untagged", boutons[i]).AddComponent<Menu_Succes_Score_Niveau>();
            // Numero_Niveau follows the loop index, so button 0 is paired with level 0 and button
            // 1 with level 1, the same numbers Enregistrer gives the two levels.
            succes.Numero_Niveau = i;
            succes.No_Death = Image("Medaille_Sans_Mort", succes.gameObject, false);
            succes.No_Bullet = Image("Medaille_Sans_Tir", succes.gameObject, false);
            succes.Time_Attack = Image("Medaille_Temps", succes.gameObject, false);
            // The medal images and best-time text all start inactive.
            succes.Scoring = Texte("Meilleur_Temps", succes.gameObject, -1, false).GetComponent<TextMeshProUGUI>();
        }
        liste.AddComponent<Menu_Selection_Niveau>().Tout_Les_Niveaux = boutons;
        Texte("Bouton_Retour_Niveaux", liste, 7);

        // Menu_Principal is wired last, once every screen, button, the camera and the viewpoints
        // exist. ListeNiv_PB receives the first level button.
        Menu_Principal menu = principal.AddComponent<Menu_Principal>();
        menu.Menu_Main = main;
        menu.Menu_Credit = credit;
        menu.Menu_Option = option;
        menu.Menu_ListeNiveau = liste;
        menu.Debut_PB = bouton_debut;
        menu.Main_PB = bouton_jouer;
        menu.Credit_PB = bouton_credit;
        menu.Option_PB = slider_musique;
        menu.ListeNiv_PB = boutons[0];
        menu.Viseur_Souris = new Texture2D(32, 32) { name = "Viseur_Souris" };
        menu.Camera = camera;
        menu.Position_Camera = positions;
    }

    /// <summary>
    /// Builds a playable level. Managers and the HUD come first, then the end trigger, player,
    /// camera, borders, ground and enemy bullet prefab. The content callback comes last, so
    /// Balle_Ennemie is already set when the content creates enemies.
    /// </summary>
    static void Niveau(int numero, string suivant, Action contenu)
    {
        Managers();
        Objet("Time_Manager", 0, 0, "Time_Manager").AddComponent<Rewind_Time_Manager>();

        //Le HUD et la pause
        GameObject ui = Objet("Ui_Manager", 0, 0, "Ui_Manager");
        Rewind_UI_Manager hud = ui.AddComponent<Rewind_UI_Manager>();
        hud.Info_Niveau = Texte("Info_Niveau", ui).GetComponent<TextMeshProUGUI>();
        hud.Info_Divers = Texte("Info_Divers", ui).GetComponent<TextMeshProUGUI>();
        hud.Info_Rewind = Texte("Info_Rewind", ui).GetComponent<TextMeshProUGUI>();
        hud.Info_Pause = Texte("Info_Pause", ui).GetComponent<TextMeshProUGUI>();
        hud.Info_Objectif = Texte("Info_Objectif", ui).GetComponent<TextMeshProUGUI>();
        hud.Info_Munition = Texte("Info_Munition", ui).GetComponent<TextMeshProUGUI>();
        hud.Info_Dose = Texte("Info_Dose", ui).GetComponent<TextMeshProUGUI>();
        hud.Info_Timer = Texte("Info_Timer", ui).GetComponent<TextMeshProUGUI>();
        hud.Image_Munition = Image("Image_Munition", ui).GetComponent<Image>();
        hud.Image_Objectif = Image("Image_Objectif", ui).GetComponent<Image>();
        hud.Image_Dose = Image("Image_Dose", ui).GetComponent<Image>();
        hud.Img_No_Shoot = Image("Img_No_Shoot", ui).GetComponent<Image>();
        hud.Img_No_Death = Image("Img_No_Death", ui).GetComponent<Image>();
        hud.Img_Clavier = Image("Img_Clavier", ui).GetComponent<Image>();
        hud.Img_Manette = Image("Img_Manette", ui).GetComponent<Image>();
        // The pause panel starts inactive and is shared by the HUD and Pause_Menu.
        hud.UI_Pause = Objet("Panneau_Pause", 0, 0, "Untagged", ui, false);
        Pause_Menu pause = ui.AddComponent<Pause_Menu>();
        pause.Texte_Pause = 16;
        pause.Menu_Principal_Pause = hud.UI_Pause;
        pause.Main_Pause = Texte("Bouton_Reprendre_Pause", hud.UI_Pause, 17);
        // This button gets no component of its own, only its text number.
        Texte("Bouton_Menu_Pause", hud.UI_Pause, 14);

        // The recorder's TempsEnregistrement is set to 3.
        Objet("Rewind_Manager", 0, 0, "Rewind_Manager").AddComponent<Rewind_Enregistreur>().TempsEnregistrement = 3;

        //L'ascenseur, et sa sortie qui n'est active qu'a la victoire
        Animator ascenseur = Objet("Ascenseur", 0, -6).AddComponent<Animator>();
        // The level exit starts inactive at the elevator's position (0, -6), with a trigger sphere
        // of radius 1.
        GameObject fin = Objet("Fin_Niveau", 0, -6, "Untagged", null, false);
        Sphere(fin, 1, true);
        GameObject manager = Objet("Niveau_Manager", 0, 0, "Niveau_Manager");
        // The manager receives the next scene's name, the level number, the exit object and the
        // elevator animator, plus text numbers 24 and 25 for the win and loss messages.
        Commun_Manager_Niveau niveau = manager.AddComponent<Commun_Manager_Niveau>();
        niveau.Niveau_Suivant = suivant;
        niveau.Numero_Niveau = numero;
        niveau.Temp_Fin_Niveau = fin;
        niveau.Anim_Ascenseur = ascenseur;
        niveau.Txt_Fin_Gagne = 24;
        niveau.Txt_Fin_Perdu = 25;
        niveau.Numero_Musique = 1;
        manager.AddComponent<Rewind_Score_Manager>();
        // The exit trigger points back at the same animator and level manager.
        Temporaire_Fin_Niveau sortie = fin.AddComponent<Temporaire_Fin_Niveau>();
        sortie.Anim_Ascenseur = ascenseur;
        sortie.Manager_Niveau = niveau;

        Temporaire_Debut_Niveau debut = Objet("Debut_Niveau", 0, 0).AddComponent<Temporaire_Debut_Niveau>();
        // The start animation lives under the UI object.
        debut.Anim_Image = Objet("Anim_Debut", 0, 0, "Untagged", ui);
        debut.Anim_Image.AddComponent<Animator>();

        //Le joueur, ses points d'attaque et son corps
        GameObject joueur = Objet("Joueur", 0, 0, "Player");
        Sphere(joueur, 0.5f);
        // Freezing Y position and all rotation keeps the player body on the ground plane.
        joueur.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
        GameObject attaque = Objet("Point_Attaque", 0, 0, "Untagged", joueur);
        Rewind_Controle_Personnage perso = joueur.AddComponent<Rewind_Controle_Personnage>();
        perso.Vitesse_Deplacement = 5;
        perso.Vitesse_Pdt_Ralentissement = 2;
        perso.Position_Attaque = attaque;
        // The shooting point is 0.7 in front of the attack pivot and the melee point is 1 in
        // front, pitched 90 degrees; both turn with Point_Attaque.
        perso.Position_Gun = Objet("Point_Tir", 0, 0.7f, "Untagged", attaque).transform;
        perso.Position_Cac = Objet("Point_CAC", 0, 1, "Untagged", attaque).transform;
        perso.Position_Cac.eulerAngles = new Vector3(90, 0, 0);
        perso.Distance_Touche_Cac = 1.5f;
        perso.Recharge_Pouv_CAC = true;
        perso.Image_Haut_Corps = Objet("Corps_Haut", 0, 0, "Untagged", joueur);
        perso.Image_Bas_Corps = Objet("Corps_Bas", 0, 0, "Untagged", joueur);
        perso.Image_Mort = Visuel("Corps_Mort", 0, 0, joueur, false);
        perso.Animator_Perso_Haut = perso.Image_Haut_Corps.AddComponent<Animator>();
        perso.Animator_Perso_Bas = perso.Image_Bas_Corps.AddComponent<Animator>();
        perso.Animation_Ok = true;
        // Player bullets target MECHANT at speed 75; the enemy prefab below targets PLAYER at
        // speed 20.
        perso.Projectil_Prefab = Balle("Balle_Joueur", Projectil_Commun.CollisionTarget.MECHANT, 75);
        // Munition_Type receives the three values 6, 10 and 15.
        perso.Munition_Type = new[] { 6, 10, 15 };
        perso.Puissance_Tremblement = 0.05f;
        perso.Temps_Tremblement = 0.1f;
        // The in-world crosshair is 3 units ahead of the attack pivot, so it turns with it.
        perso.Viseur_Perso = Visuel("Viseur", 0, 3, attaque);
        perso.Viseur_Souris = new Texture2D(32, 32) { name = "Viseur_Souris" };

        //La sphere de bruit des tirs
        GameObject bruit = Objet("Propagation_Son", 0, 0, "Sound");
        // The noise sphere has radius 8, is a trigger, and starts with its collider disabled.
        Sphere(bruit, 8, true).enabled = false;
        bruit.AddComponent<Son_Propagation_Personnage>();

        //La camera suit le joueur de haut ; elle tremble sous son support
        GameObject support = Objet("Camera_Joueur", 0, 0);
        // The support is placed at height 15, the same value given to HauteurY.
        support.transform.position = new Vector3(0, 15, 0);
        support.AddComponent<Camera_SuivrePersonnage>().HauteurY = 15;
        GameObject camera = Objet("Camera_Principale", 0, 0, "MainCamera", support);
        // The child camera is pitched 90 degrees, so it looks straight down at the ground plane.
        camera.transform.eulerAngles = new Vector3(90, 0, 0);
        Tremblement_Camera tremblement = support.AddComponent<Tremblement_Camera>();
        tremblement.Camera_Principal = camera.AddComponent<Camera>();
        // The blood filter is a child of the camera and starts hidden; Temps_Filtre is 0.03.
        tremblement.Filtre = Visuel("Filtre_Sang", 0, 0, camera, false);
        tremblement.Temps_Filtre = 0.03f;
        // The player holds the shake component so it can trigger the shake itself.
        perso.Tremblement_Meth = tremblement;

        //Le bord du niveau : huit grands murs en cercle, a 25 du centre
        for (int i = 0; i < 8; i++)
        {
            // Wall i is placed at angle i * 45 degrees, 75 from the centre, with a collider radius
            // of 50. Its inner surface is therefore 75 - 50 = 25 from the origin. For example, i =
            // 2 gives sin = 1 and cos = 0, so the wall centre is at (75, 0).
            Mur("Bord_" + i, 75 * (float)Math.Sin(i * Math.PI / 4), 75 * (float)Math.Cos(i * Math.PI / 4), 50);
        }
        Objet("Lumiere", 0, 0).AddComponent<Dont_Destroy_Helper>();
        GameObject sol = Visuel("Sol", 0, 0);
        // The ground is scaled 50 by 50 on x and z.
        sol.transform.localScale = new Vector3(50, 1, 50);
        sol.AddComponent<Script_Sol_Resize>();

        Balle_Ennemie = Balle("Balle_Ennemie", Projectil_Commun.CollisionTarget.PLAYER, 20);
        // The level-specific content runs here, after every shared object above exists.
        contenu();
    }

    //Un ennemi de ronde ; arme -1 : au corps a corps
    static Rewind_Ai_Ennemie Ennemi(string nom, float x, float z, int arme, params Vector3[] ronde)
    {
        // Enemies carry the "Mechant" tag, the same name as the target enum value on player
        // bullets.
        GameObject o = Objet(nom, x, z, "Mechant");
        Sphere(o, 0.5f);
        o.AddComponent<NavMeshAgent>();
        Rewind_Ai_Ennemie ia = o.AddComponent<Rewind_Ai_Ennemie>();
        // Each patrol point becomes a new root object at the vector's x and z; the vector's y is
        // ignored.
        ia.Destination_Point_Ronde = ronde.Select((p, i) => Objet(nom + "_Ronde_" + i, p.x, p.z).transform).ToArray();
        ia.Arme_Obj = Objet("Arme", 0, 0.7f, "Untagged", o).transform;
        ia.Numero_Arme_Ennemie = arme;
        // Any arme of 0 or more means a ranged weapon, so -1 gives a melee enemy.
        ia.Arme_Distance = arme >= 0;
        ia.Projectil_Prefab = Balle_Ennemie;
        // Weapon 1 fires one projectile per shot; every other value, including -1, 0 and 5, is set
        // to 5.
        ia.Nombre_Projectil_Par_Tire = arme == 1 ? 1 : 5;
        ia.Vitesse_Normal = 2;
        ia.Vitesse_Detecte = 4;
        ia.Distance_Vision_Ennemie = 8;
        ia.Image_VIVANT = Objet("Image_Vivant", 0, 0, "Untagged", o);
        ia.Anim_Haut_Corps = Objet("Corps_Haut", 0, 0, "Untagged", ia.Image_VIVANT).AddComponent<Animator>();
        ia.Anim_Bas_Corps = Objet("Corps_Bas", 0, 0, "Untagged", ia.Image_VIVANT).AddComponent<Animator>();
        // The dead image, death effect and detection marker all start inactive.
        ia.Image_MORT = Visuel("Image_Mort", 0, 0, o, false);
        ia.Fx_Mort = Visuel("Fx_Mort", 0, 0, o, false);
        ia.Visuel_Detection = Visuel("Visuel_Detection", 0, 0, o, false);
        // Each enemy gets its own rewind recorder.
        o.AddComponent<Rewind_Enregisteur_Ennemie>();
        return ia;
    }

    static void Contenu_Tutoriel()
    {
        Mur("Mur_Gauche", -6, 6);
        Mur("Mur_Droit", 3, 6);
        // This melee enemy's vision is cut from the default 8 to 6.
        Ennemi("Ennemi_CAC", 6, 8, -1, new Vector3(6, 0, 8), new Vector3(6, 0, 12)).Distance_Vision_Ennemie = 6;
        Ennemi("Ennemi_Pistolet", -8, 12, 1, new Vector3(-8, 0, 12), new Vector3(-2, 0, 12));

        GameObject victime = Objet("Victime", -4, 4, "Victime");
        Sphere(victime, 0.5f);
        victime.AddComponent<MeshRenderer>();
        // The practice target is tagged "Victime", has a body and a renderer, and carries
        // Defouloir_AI.
        victime.AddComponent<Defouloir_AI>();

        Aide_Tutoriel aide = Objet("Aide_Tutoriel", 0, 0).AddComponent<Aide_Tutoriel>();
        // Both help images start hidden.
        aide.Info_Manette = Image("Aide_Manette", aide.gameObject, false);
        aide.Info_Souris = Image("Aide_Souris", aide.gameObject, false);
        GameObject bienvenue = Objet("Panneau_Bienvenue", 0, 2);
        bienvenue.AddComponent<TextMeshPro>();
        bienvenue.AddComponent<Objet_Demander_Texte>().Numero_Texte = 18;
        // The target sign starts inactive.
        GameObject panneau = Objet("Panneau_Cible", -4, 2, "Untagged", null, false);
        panneau.AddComponent<TextMeshPro>();
        panneau.AddComponent<Objet_Demander_Texte>().Numero_Texte = 20;
        GameObject declencheur = Objet("Declencheur_Tutoriel", -2, 2);
        Sphere(declencheur, 1, true);
        // The trigger at (-2, 2) is handed the inactive target sign as the object to activate.
        declencheur.AddComponent<Tutoriel_Lancement_Anim>().A_activer = panneau;
    }

    static void Contenu_Niveau_1()
    {
        Mur("Mur_Gauche", -4, 4);
        Mur("Mur_Droit", 4, 4);

        //Les ennemis : fusil, pistolet et tourelle a distance, un au corps a corps, un fuyard au bouclier dans le dos
        Ennemi("Ennemi_Fusil", 8, 8, 0, new Vector3(8, 0, 8), new Vector3(8, 0, 14));
        Ennemi("Ennemi_Pistolet", -8, 8, 1, new Vector3(-8, 0, 8), new Vector3(-8, 0, 14));
        // The turret uses weapon 5 and has a single patrol point at its own position.
        Rewind_Ai_Ennemie tourelle = Ennemi("Ennemi_Tourelle", 0, 17, 5, new Vector3(0, 0, 17));
        // Both speeds are 0, so its NavMeshAgent has no speed to move with.
        tourelle.Vitesse_Normal = tourelle.Vitesse_Detecte = 0;
        // The 180-degree turn about y makes it face -z, toward the start at the origin, from z =
        // 17.
        tourelle.transform.eulerAngles = new Vector3(0, 180, 0);
        Ennemi("Ennemi_CAC", -12, -2, -1, new Vector3(-12, 0, -2), new Vector3(-12, 0, 4)).Distance_Vision_Ennemie = 6;
        // This enemy patrols between x = 12 and x = 16.
        Rewind_Ai_Ennemie fuyard = Ennemi("Ennemi_Fuyard", 12, -4, -1, new Vector3(12, 0, -4), new Vector3(16, 0, -4));
        fuyard.Fuis = true;
        fuyard.Ennemie_Pouclier = true;
        // The shield sits 0.8 behind the enemy's centre on local z, tagged "Pouclier", with its
        // own sphere collider of radius 0.4.
        fuyard.Pouclier = Objet("Bouclier", 0, -0.8f, "Pouclier", fuyard.gameObject);
        Sphere(fuyard.Pouclier, 0.4f);

        //La porte automatique sur la ronde du fusil, destructible
        GameObject porte = Objet("Porte_Auto", 8, 11, "Porte_Rewind");
        // The door at (8, 11) lies on the rifle enemy's patrol line between z = 8 and z = 14.
        Sphere(porte, 1, true);
        porte.AddComponent<MeshRenderer>();
        // FreezeAll keeps the door's body from moving while it still has a Rigidbody.
        porte.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        Porte_Automatique automatique = porte.AddComponent<Porte_Automatique>();
        automatique.Animation_Porte = porte.AddComponent<Animator>();
        Rewind_Enregisteur_Portes enregistreur_porte = porte.AddComponent<Rewind_Enregisteur_Portes>();
        enregistreur_porte.Support_Porte = automatique;
        enregistreur_porte.Porte_Ok = Visuel("Porte_Intacte", 0, 0, porte);
        enregistreur_porte.Image_Detruit = true;
        // The intact look starts visible and the broken look starts hidden.
        enregistreur_porte.Porte_Detruit = Visuel("Porte_Cassee", 0, 0, porte, false);

        //L'objectif : casser la caisse ouvre la porte de la tourelle et avance la plateforme
        Objectif_Manager objectif = Objet("Objectif", 0, 13).AddComponent<Objectif_Manager>();
        // The final door is a wall of radius 1.5 at (0, 13), between the turret at z = 17 and the
        // start.
        objectif.Porte_Final = new[] { Mur("Porte_Finale", 0, 13, 1.5f) };
        objectif.Mouvement = true;
        // The platform starts at (4, 19) and is given (4, 15) as its arrival position.
        objectif.Objet_Mvm = Visuel("Plateforme", 4, 19);
        objectif.Position_Arrive = new Vector3(4, 0, 15);
        objectif.Joue_Son = true;
        objectif.Numero_Son = 2;
        GameObject caisse = Objet("Caisse", -4, 10, "Objet_Rewind");
        Sphere(caisse, 0.5f);
        caisse.AddComponent<MeshRenderer>();
        Rewind_Enregistreur_Objets enregistreur_caisse = caisse.AddComponent<Rewind_Enregistreur_Objets>();
        enregistreur_caisse.Numero_Son_Objet = 1;
        enregistreur_caisse.Objectif = objectif;
        // The crate is registered as an activator and also points back at the objective through
        // its recorder.
        objectif.Activator.Add(caisse);

        //Le laser et le poteau qui l'arrete
        Objet("Laser", -16, -8).AddComponent<LineRenderer>().gameObject.AddComponent<Laser_Tueur>();
        Mur("Poteau_Laser", -16, -1);

        //Le projectile rebondissant : il repart du mur Finish, prend la visee du joueur au deflecteur
        GameObject rebond = Objet("Projectile_Rebondissant", 8, -10, "Objet_Rewind");
        // A 90-degree turn about y makes the projectile face +x.
        rebond.transform.eulerAngles = new Vector3(0, 90, 0);
        Sphere(rebond, 0.3f);
        rebond.AddComponent<MeshRenderer>();
        Projectil_Interactible interactible = rebond.AddComponent<Projectil_Interactible>();
        // The return position is the same as its starting position (8, -10).
        interactible.Position_Retour = new Vector3(8, 0, -10);
        interactible.Vitesse = 4;
        interactible.Angle_Retour = 90;
        Rewind_Enregistreur_Objets enregistreur_rebond = rebond.AddComponent<Rewind_Enregistreur_Objets>();
        enregistreur_rebond.Numero_Son_Objet = 1;
        // Destructible is false for this object, unlike the crate.
        enregistreur_rebond.Destructible = false;
        Mur("Mur_Rebond", 14, -10, 0.5f, "Finish");
        // The rebound wall at x = 14 and the deflector at x = 4 share the projectile's line z =
        // -10 and sit on either side of it. They are told apart only by their tags.
        Mur("Deflecteur", 4, -10, 0.5f, "EditorOnly");

        //Le decor
        GameObject zone = Objet("Zone_Depart", 0, 0);
        Sphere(zone, 2, true);
        // The starting area is a trigger of radius 2 around the origin.
        zone.AddComponent<Detruite_Contact>();
        GameObject nuage = Objet("Nuage", -18, 14, "Decoration");
        Sphere(nuage, 0.5f);
        Decoration_Mouvement_Deco mouvement_nuage = nuage.AddComponent<Decoration_Mouvement_Deco>();
        mouvement_nuage.Vitesse = 1;
        // The cloud moves with Vitesse 1 and the Positif flag set.
        mouvement_nuage.Positif = true;
        GameObject bord = Objet("Bord_Nuages", -12, 14);
        Sphere(bord, 0.5f, true);
        Decoration_Tp_Deco tp = bord.AddComponent<Decoration_Tp_Deco>();
        tp.Tp = 1;
        // The cloud edge at (-12, 14) is a trigger given Tp = 1 and an offset of (6, 0, 0).
        tp.Position_Tp = new Vector3(6, 0, 0);
        GameObject feuille = Objet("Feuille", -16, 18, "Decoration");
        Sphere(feuille, 0.5f);
        Decoration_Mouvement_Deco chute = feuille.AddComponent<Decoration_Mouvement_Deco>();
        chute.Vitesse = 1;
        // The leaf is given Mouvement = 1.
        chute.Mouvement = 1;
        GameObject teleporteur = Objet("Teleporteur", -16, 18);
        // The teleporter is lowered 4 units below the leaf at (-16, 18).
        teleporteur.transform.position += new Vector3(0, -4, 0);
        Sphere(teleporteur, 0.5f, true);
        teleporteur.AddComponent<Teleporteur_Objet>();
        Objets_Mouvement ventilateur = Objet("Ventilateur", -14, 10).AddComponent<Objets_Mouvement>();
        ventilateur.Vitesse = 90;
        // The fan gets Vitesse 90 with Montre set.
        ventilateur.Montre = true;
        Visuel("Tapis", -14, 12).AddComponent<Changement_Layer_Mesh>();
        Objet("Brouillon", -14, 16).AddComponent<Animator>().gameObject.AddComponent<Brouillon>();
        GameObject cable = Objet("Cable", -20, 8);
        // The cable uses a NavMeshAgent of speed 1 and leaves a trail.
        cable.AddComponent<NavMeshAgent>().speed = 1;
        cable.AddComponent<TrailRenderer>();
        Cable_Test test_cable = cable.AddComponent<Cable_Test>();
        test_cable.Destination1 = Objet("Cable_Destination_1", -16, 8);
        test_cable.Obstacle = true;
        test_cable.Pos_Obstacle = Objet("Cable_Obstacle", -16, 6);
        test_cable.Destination2 = Objet("Cable_Destination_2", -20, 6);
        // Two named materials are created for the cable.
        test_cable.Cable_Couleur = new[] { new Material { name = "Cable_Eteint" }, new Material { name = "Cable_Allume" } };
    }

    /// <summary>
    /// Builds the results screen shown between levels. Its buttons and the new-record text start
    /// hidden.
    /// </summary>
    static void Niveau_Transition()
    {
        Managers();
        Objet("Camera_Transition", 0, 0, "MainCamera").AddComponent<Camera>();
        GameObject ecran = Objet("Niveau_Intermediaire", 0, 0);
        Niveau_Intermediaire resultats = ecran.AddComponent<Niveau_Intermediaire>();
        resultats.Numero_Zik = 2;
        resultats.Los_Animator = Objet("Ascenseur", 0, 2).AddComponent<Animator>();
        resultats.Temps_Anim_Lancement = 2;
        resultats.Texte_Intermediaire = Texte("Texte_Niveau", ecran).GetComponent<TextMeshProUGUI>();
        resultats.Num_Texte = 13;
        // Two pairs of medal images start hidden: a "saved" pair in MedaillesWinSave and a pair
        // for this run in MedaillesWin.
        resultats.MedaillesWinSave = new[] { Image("Medaille_Sans_Mort_Sauvee", ecran, false), Image("Medaille_Sans_Tir_Sauvee", ecran, false) };
        resultats.MedaillesWin = new[] { Image("Medaille_Sans_Mort", ecran, false), Image("Medaille_Sans_Tir", ecran, false) };
        resultats.Texte_Timer = Texte("Texte_Temps", ecran).GetComponent<TextMeshProUGUI>();
        resultats.New_Best = Texte("Nouveau_Record", ecran, 22, false);
        resultats.Commencer_Niv = Texte("Bouton_Continuer", ecran, 15, false);
        resultats.Menu_Princ = Texte("Bouton_Menu", ecran, 14, false);
    }

    static void FinBeta()
    {
        // Only this scene keeps the EventSystem that Managers returns; it is handed to the
        // selection helper below.
        EventSystem evenements = Managers();
        Objet("Camera_Fin", 0, 0, "MainCamera").AddComponent<Camera>();
        GameObject fin = Objet("Fin_Beta", 0, 0);
        Texte("Texte_Fin", fin, 21);
        GameObject bouton_menu = Texte("Bouton_Menu", fin, 14);
        // The menu button also carries FinBeta_Lancer_Niveau.
        bouton_menu.AddComponent<FinBeta_Lancer_Niveau>();

        //Quand la fenetre change, son bouton est selectionne pour la manette
        Menu_Intermediaire_Test_Selection selection = Objet("Selection_Menu", 0, 0, "Untagged", fin).AddComponent<Menu_Intermediaire_Test_Selection>();
        selection.myEventSystem = evenements;
        selection.Test = bouton_menu;
    }
}
