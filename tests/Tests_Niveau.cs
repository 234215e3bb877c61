/*
 * Plays the Tutoriel and Niveau_1 scenes frame by frame and checks gameplay: the locked intro,
 * movement and aiming by stick or mouse, shooting per weapon, melee, enemy patrol, sight, hearing,
 * ranged fire and fleeing, the end elevator and its saves, the timer, pause and restart, the
 * automatic door, bullets, the bouncing projectile and the laser. Tests place the player with
 * Face_A or by writing its position, feed axes and buttons through Manette and Appuyer, then wait
 * counted frames. The timer pattern implies 0.02 s per frame, so 50 frames make one second, and
 * the door timings rely on the same rate.
 */
using System.Linq;
using Object = UnityEngine.Object;
using UnityEngine;
using Xunit;
using static Jeu;

public class Tests_Niveau
{
    [Fact]
    public void J14_Le_Niveau_Demarre_Apres_Son_Introduction()
    {
        Charger("Tutoriel");
        Rewind_Controle_Personnage joueur = Composant<Rewind_Controle_Personnage>("Joueur");
        // Until the intro ends, movement, pausing and the ammo counter are all off, and the intro
        // animator sits in Anim_Avant_Debut.
        Assert.False(joueur.enabled || Composant<Pause_Menu>("Ui_Manager").Pause_Possible || Composant<TMPro.TMP_Text>("Info_Munition").enabled);
        Assert.Equal("Anim_Avant_Debut", Composant<Animator>("Anim_Debut").Etat);
        Assert.True(A_Joue("Ascenseur_Fermeture"));
        // 101 frames must finish the intro: controls come back, the intro object is hidden, timing
        // starts and Debut_Niveau is gone entirely.
        Frames(101);
        Assert.True(joueur.enabled && Composant<Pause_Menu>("Ui_Manager").Pause_Possible && Composant<TMPro.TMP_Text>("Info_Munition").enabled);
        Assert.False(Objet("Anim_Debut").activeSelf);
        Assert.True(Composant<Rewind_Score_Manager>("Niveau_Manager").Compte_Tps);
        Assert.Null(Objet("Debut_Niveau"));
    }

    [Fact]
    public void J15_Les_Axes_Deplacent_Et_Animent_Le_Joueur()
    {
        Rewind_Controle_Personnage joueur = Niveau("Tutoriel");
        Manette.Regler_Axe("Mouvement_Horizontal", 1);
        // Eleven frames of full right input must carry the player about one unit along x, checked
        // to one decimal place.
        Frames(11);
        Assert.Equal(1, joueur.transform.position.x, 1);
        Assert.True(joueur.Animator_Perso_Bas.Booleens["En_Marche"] && joueur.Animator_Perso_Haut.Booleens["En_Marche"]);
        Assert.Equal(Quaternion.Euler(90, 0, -190).eulerAngles, joueur.Image_Bas_Corps.transform.eulerAngles);
        Manette.Regler_Axe("Mouvement_Horizontal", 0);
        Frames(2);
        Assert.False(joueur.Animator_Perso_Bas.Booleens["En_Marche"]);
    }

    [Fact]
    public void J16_La_Visee_Suit_Le_Stick_Ou_La_Souris()
    {
        Rewind_Controle_Personnage joueur = Niveau("Tutoriel");
        // Aim follows the look stick first: right gives heading 90, and with the look stick
        // centred, moving down turns the heading to 180.
        Manette.Regler_Axe("Regard_Horizontal", 1);
        Frames(1);
        Assert.Equal(90, joueur.Position_Attaque.transform.eulerAngles.y, 1);
        Manette.Regler_Axe("Regard_Horizontal", 0);
        Manette.Regler_Axe("Mouvement_Vertical", -1);
        Frames(1);
        Assert.Equal(180, joueur.Position_Attaque.transform.eulerAngles.y, 1);
        Assert.Equal(Quaternion.Euler(90, 80, 0).eulerAngles, joueur.Image_Haut_Corps.transform.eulerAngles);
        // After Changement_Haut, moving left must leave the heading at 180; after Changement_Bas
        // the same input turns it to 270.
        Appuyer("Changement_Haut");
        Manette.Regler_Axe("Mouvement_Vertical", 0);
        Manette.Regler_Axe("Mouvement_Horizontal", -1);
        Frames(1);
        Assert.Equal(180, joueur.Position_Attaque.transform.eulerAngles.y, 1);
        Appuyer("Changement_Bas");
        Frames(1);
        Assert.Equal(270, joueur.Position_Attaque.transform.eulerAngles.y, 1);

        joueur = Niveau("Tutoriel", Rewired.ControllerType.Mouse);
        // With mouse control the aim points at the cursor's screen position, here one unit right
        // of the player, which gives 90.
        Input.mousePosition = Camera.main.WorldToScreenPoint(joueur.transform.position + Vector3.right);
        Frames(1);
        Assert.Equal(90, joueur.Position_Attaque.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void J17_Tirer_Selon_L_Arme()
    {
        Charger("Menu_Rk");
        // Loading through the menu lets vibration be switched on first; 102 frames then clear the
        // intro, one more than J14 waits.
        Cliquer("Menu_Principal.Act_Vibration", "true");
        Cliquer("Menu_Principal.Lancer_Jeu", "Tutoriel");
        Frames(102);
        Rewind_Controle_Personnage joueur = Composant<Rewind_Controle_Personnage>("Joueur");
        Vector3 camera = Objet("Camera_Principale").transform.position;
        Manette.Regler_Axe("Regard_Vertical", -1);
        // One shot of weapon 0 must spawn 15 player bullets, enable the sound-propagation
        // collider, set vibration to 0.5 and leave 5 rounds shown.
        Appuyer("Tirer");
        Assert.Equal(15, Nombre("Balle_Joueur(Clone)"));
        Assert.True(Composant<Collider>("Propagation_Son").enabled);
        Assert.Equal(0.5f, Manette.Vibration);
        Assert.True(A_Joue("Tir"));
        Frames(2);
        // Two frames later the main camera must have moved; four more and the sound collider is
        // off again.
        Assert.NotEqual(camera, Objet("Camera_Principale").transform.position);
        Frames(4);
        Assert.False(Composant<Collider>("Propagation_Son").enabled);
        Assert.Equal("5", Texte("Info_Munition"));

        joueur.Numero_Arme = 1;
        // Bullet counts are absolute, so each weapon gets 60 frames before firing. Weapon 1 gives
        // one bullet, and weapon 2 held for 5 frames gives three.
        Frames(60);
        Appuyer("Tirer");
        Assert.Equal(1, Nombre("Balle_Joueur(Clone)"));
        joueur.Numero_Arme = 2;
        Frames(60);
        Appuyer("Tirer", 5);
        Assert.Equal(3, Nombre("Balle_Joueur(Clone)"));

        joueur.Current_Munition = 0;
        Frames(60);
        // With no rounds left, six frames of fire spawn nothing and play Arme_Vide instead.
        Appuyer("Tirer", 6);
        Assert.Equal(0, Nombre("Balle_Joueur(Clone)"));
        Assert.True(A_Joue("Arme_Vide"));
    }

    [Fact]
    public void J18_Le_Corps_A_Corps_Tue_Casse_Et_Renvoie()
    {
        Rewind_Controle_Personnage joueur = Niveau("Niveau_1");
        Face_A("Caisse", 6);
        // At the distance 6 passed to Face_A the crate must survive 31 frames of melee, while the
        // door at 2.5 below breaks.
        Appuyer("CAC", 31);
        Assert.False(Composant<Rewind_Enregistreur_Objets>("Caisse").Detruit);
        Tuer("Ennemi_CAC");
        Assert.False(Composant<Rewind_Ai_Ennemie>("Ennemi_CAC").Vivant);
        Assert.Equal("4", Texte("Info_Dose"));
        Assert.True(A_Joue("CAC_Touche"));

        Face_A("Porte_Auto", 2.5f);
        Appuyer("CAC", 31);
        Assert.True(Composant<Rewind_Enregisteur_Portes>("Porte_Auto").Detruit);

        Face_A("Projectile_Rebondissant", 2, -1, 0);
        // A melee hit must turn the projectile to the player's aim heading, to one decimal place,
        // and leave it solid and visible.
        Appuyer("CAC", 4);
        Assert.Equal(joueur.Position_Attaque.transform.eulerAngles.y, Objet("Projectile_Rebondissant").transform.eulerAngles.y, 1);
        Assert.True(Composant<Collider>("Projectile_Rebondissant").enabled && Composant<Renderer>("Projectile_Rebondissant").enabled);
    }

    [Fact]
    public void J19_Changer_D_Arme_Garde_Les_Munitions_De_Chacune()
    {
        Rewind_Controle_Personnage joueur = Niveau("Tutoriel");
        Appuyer("Tirer", 10);
        Cliquer("Rewind_Controle_Personnage.Changement_Arme", "0");
        // Ten frames of fire on weapon 0 followed by one switch give weapon 1 with 10 rounds; two
        // further switches give weapon 0 back with its own 5 rounds.
        Assert.Equal((1, 10), (joueur.Numero_Arme, joueur.Current_Munition));
        Cliquer("Rewind_Controle_Personnage.Changement_Arme", "1");
        Cliquer("Rewind_Controle_Personnage.Changement_Arme", "2");
        Assert.Equal((0, 5), (joueur.Numero_Arme, joueur.Current_Munition));
    }

    [Fact]
    public void J22_Un_Ennemi_Fait_Sa_Ronde_En_Boucle()
    {
        Charger("Niveau_1");
        Transform ennemi = Objet("Ennemi_Fusil").transform;
        float nord = 0, sud = 99;
        // Over 400 frames nord keeps the largest z reached, and sud only starts tracking the
        // lowest z once nord passes 13.4. The check therefore needs north first, then a dip below
        // 8.6, and a final z above 9.
        for (int i = 0; i < 400; i++)
        {
            Frames(1);
            nord = System.Math.Max(nord, ennemi.position.z);
            if (nord > 13.4f) { sud = System.Math.Min(sud, ennemi.position.z); }
        }
        Assert.True(nord > 13.4f && sud < 8.6f && ennemi.position.z > 9);
    }

    [Fact]
    public void J23_Un_Ennemi_Voit_Ou_Entend_Le_Joueur_Et_Le_Cherche()
    {
        Niveau("Niveau_1");
        Rewind_Ai_Ennemie ennemi = Composant<Rewind_Ai_Ennemie>("Ennemi_CAC");
        Face_A("Ennemi_CAC", 5, 1, 0);
        // Seeing the player in front sets sight, detection and the detection marker together.
        Assert.True(ennemi.Entrain_De_Le_Voir && ennemi.A_Detecte_Joueur && ennemi.Visuel_Detection.activeSelf);
        Vector3 vu = Objet("Joueur").transform.position;
        Objet("Joueur").transform.position = new Vector3(0, 0, -20);
        // Two frames after the player jumps to (0, 0, -20), the agent heads for the last seen
        // position; 100 frames later detection is dropped.
        Frames(2);
        Assert.Equal(vu, ennemi.Navigation_Ennemie.destination);
        Frames(100);
        Assert.False(ennemi.A_Detecte_Joueur);

        Niveau("Niveau_1");
        ennemi = Composant<Rewind_Ai_Ennemie>("Ennemi_Pistolet");
        Objet("Joueur").transform.position = ennemi.transform.position - ennemi.transform.forward * 6;
        // Shooting six units behind the pistol enemy must detect the player without showing the
        // marker used for sight.
        Appuyer("Tirer", 2);
        Assert.True(ennemi.A_Detecte_Joueur);
        Assert.False(ennemi.Visuel_Detection.activeSelf);
    }

    [Theory]
    [InlineData("Ennemi_Fusil", 5, "Tir_Fusil")]
    [InlineData("Ennemi_Pistolet", 1, "Tir_Pistolet")]
    [InlineData("Ennemi_Tourelle", 5, "Tir_Tourelle")]
    public void J24_Un_Ennemi_A_Distance_S_Arrete_Se_Tourne_Et_Tire(string nom, int balles, string son)
    {
        Niveau("Niveau_1");
        foreach (Rewind_Ai_Ennemie autre in Object.FindObjectsOfType<Rewind_Ai_Ennemie>()) { autre.gameObject.SetActive(autre.name == nom); }
        Rewind_Ai_Ennemie ennemi = Composant<Rewind_Ai_Ennemie>(nom);
        // The offset (5, 0, 6) is rotated by the enemy's rotation, so the player stands in the
        // same spot relative to each enemy.
        Objet("Joueur").transform.position = ennemi.transform.position + ennemi.transform.rotation * new Vector3(5, 0, 6);
        Frames(30);
        // Thirty frames must stop the agent and turn it to within 1 degree of the player with no
        // shot yet; 40 more must bring the theory's bullet count.
        Assert.Equal(0, ennemi.Navigation_Ennemie.speed);
        Assert.True(Vector3.Angle(ennemi.transform.forward, Objet("Joueur").transform.position - ennemi.transform.position) < 1);
        Assert.Equal(0, Nombre("Balle_Ennemie(Clone)"));
        Frames(40);
        Assert.Equal(balles, Nombre("Balle_Ennemie(Clone)"));
        Assert.True(A_Joue(son));
    }

    [Fact]
    public void J25_Le_Corps_A_Corps_Arme_Puis_Frappe_Et_Le_Fuyard_Fuit()
    {
        Niveau("Niveau_1");
        Face_A("Ennemi_CAC", 2.9f, 1, 0);
        Frames(1);
        // At 2.9 units the melee enemy must enter its attack animation within one frame, and
        // within 35 more its hit must start a rewind.
        Assert.Equal("Ennemy_Haut_CAC", Composant<Rewind_Ai_Ennemie>("Ennemi_CAC").Anim_Haut_Corps.Etat);
        Frames(35);
        Assert.True(Composant<Rewind_Enregistreur>("Rewind_Manager").EnCourRewind);

        Niveau("Niveau_1");
        Rewind_Ai_Ennemie fuyard = Composant<Rewind_Ai_Ennemie>("Ennemi_Fuyard");
        Objet("Joueur").transform.position = fuyard.transform.position + fuyard.transform.forward * 4;
        Frames(2);
        // The target is the player's position mirrored through the fleeing enemy: with the player
        // 4 units in front, the destination lies about 4 units behind, within 0.5.
        Vector3 attendu = 2 * fuyard.transform.position - Objet("Joueur").transform.position;
        Assert.True(Vector3.Distance(attendu, fuyard.Navigation_Ennemie.destination) < 0.5f);
    }

    [Fact]
    public void J28_L_Ascenseur_Sauvegarde_Et_Mene_Aux_Resultats()
    {
        Niveau("Tutoriel");
        Tuer("Ennemi_Pistolet");
        Tuer("Ennemi_CAC");
        Objet("Joueur").transform.position = Objet("Fin_Niveau").transform.position;
        Frames(2);
        Assert.False(Composant<Rewind_Score_Manager>("Niveau_Manager").Compte_Tps);
        Assert.Equal("Fermeture_Ascenseur", Composant<Animator>("Ascenseur").Etat);
        // Reaching the end stops timing, closes the elevator and saves level 1 as reached, plus
        // level 0's melee and no-death successes and a nonzero time.
        Assert.Equal(1, Rewind_Sauvegarde_Manager.Charger_Niveau_EC());
        Assert.True(Rewind_Sauvegarde_Manager.Charger_Succes_Cac(0));
        Assert.True(Rewind_Sauvegarde_Manager.Charger_Succes_Mort(0));
        Assert.True(Rewind_Sauvegarde_Manager.Charger_Timer(0) > 0);
        Objet("Joueur").transform.position = Vector3.zero;
        Frames(2);
        Objet("Joueur").transform.position = Objet("Fin_Niveau").transform.position;
        Frames(2);
        // Leaving and re-entering the end zone must show the saved time in Info_Manager; 250
        // frames later the transition scene names Niveau_1 as next.
        Assert.Equal(Rewind_Sauvegarde_Manager.Charger_Timer(0), Composant<Rewind_Information_Niveau>("Info_Manager").Timer_Niveau);
        Frames(250);
        Assert.Equal("Niveau_Transition", Scene);
        Assert.Equal("Niveau_1", Composant<Rewind_Information_Niveau>("Info_Manager").Niveau_Suivant);
    }

    [Fact]
    public void J29_Le_Chrono_Compte_En_Minutes_Secondes_Centiemes()
    {
        Niveau("Tutoriel");
        Assert.Matches("^0:00:0[0-2]$", Texte("Info_Timer"));
        // 3100 frames are 62 seconds at 0.02 s each, shown as 1:02 with centiseconds from 00 to
        // 02; the same tolerance covers the start.
        Frames(3100);
        Assert.Matches("^1:02:0[0-2]$", Texte("Info_Timer"));
    }

    [Fact]
    public void J30_La_Pause_Fige_Le_Jeu_Et_La_Reprise_Le_Rend()
    {
        Rewind_Controle_Personnage joueur = Niveau("Tutoriel");
        Appuyer("Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.False(joueur.enabled || Composant<TMPro.TMP_Text>("Info_Munition").enabled || Composant<AudioSource>("Musique").isPlaying);
        Assert.Equal("Pause", Texte("Info_Pause"));
        Assert.True(Objet("Panneau_Pause").activeSelf);
        Assert.Equal("Bouton_Reprendre_Pause", Selection.name);
        string chrono = Texte("Info_Timer");
        Frames(20);
        Assert.Equal(chrono, Texte("Info_Timer"));
        Appuyer("Pause");
        Assert.Equal(1, Time.timeScale);
        Assert.True(joueur.enabled && Composant<TMPro.TMP_Text>("Info_Munition").enabled && Composant<AudioSource>("Musique").isPlaying);
        Assert.Equal("", Texte("Info_Pause"));
        Assert.False(Objet("Panneau_Pause").activeSelf);
    }

    [Fact]
    public void J31_Retour_Au_Menu_Et_Relancer_Le_Niveau()
    {
        Niveau("Tutoriel");
        Appuyer("Pause");
        Cliquer("Commun_Manager_Niveau.Relancer_Niveau");
        // Restarting from pause must reset the time scale and stop the music at once; the reloaded
        // scene, with a new Joueur object, appears one frame later.
        Assert.Equal(1, Time.timeScale);
        Assert.False(Composant<AudioSource>("Musique").isPlaying);
        GameObject joueur = Objet("Joueur");
        Frames(1);
        Assert.Equal("Tutoriel", Scene);
        Assert.NotSame(joueur, Objet("Joueur"));
        Cliquer("Commun_Manager_Niveau.Retour_Menu");
        Frames(1);
        Assert.Equal("Menu_Rk", Scene);
    }

    [Fact]
    public void J32_La_Porte_S_Ouvre_Pour_Un_Ennemi_Et_Se_Ferme_Dix_Secondes_Apres()
    {
        Niveau("Niveau_1");
        Porte_Automatique porte = Composant<Porte_Automatique>("Porte_Auto");
        Assert.True(porte.Ouverte_);
        Assert.Equal("Ouverture_Porte_Auto", porte.Animation_Porte.Etat);
        Objet("Joueur").transform.position = porte.transform.position;
        Frames(2);
        Objet("Joueur").transform.position = Vector3.zero;
        Tuer("Ennemi_Fusil");
        Objet("Joueur").transform.position = Vector3.zero;
        // With the player away and Ennemi_Fusil dead, the door stays open through 490 frames and
        // is shut by 510, matching ten seconds of 500 frames.
        Frames(490);
        Assert.True(porte.Ouverte_);
        Frames(20);
        Assert.False(porte.Ouverte_);
        Assert.Equal("Fermeture_Porte_Auto", porte.Animation_Porte.Etat);
    }

    [Fact]
    public void J33_Une_Porte_Cassee_Revient_Par_Rewind()
    {
        Niveau("Niveau_1");
        Face_A("Porte_Auto", 2.5f);
        Appuyer("CAC", 5);
        Assert.False(Composant<Renderer>("Porte_Auto").enabled || Composant<Collider>("Porte_Auto").enabled || Objet("Porte_Intacte").activeSelf);
        Assert.True(Objet("Porte_Cassee").activeSelf);
        Assert.True(A_Joue("Porte_Cassee"));

        // Dying at (-16, 0, -5), a point in the laser's path as J38 shows, starts a rewind; after
        // 160 frames the door must be whole and working again.
        Objet("Joueur").transform.position = new Vector3(-16, 0, -5);
        Frames(160);
        Assert.True(Composant<Renderer>("Porte_Auto").enabled && Composant<Collider>("Porte_Auto").enabled && Objet("Porte_Intacte").activeSelf);
        Assert.True(Composant<Porte_Automatique>("Porte_Auto").enabled);
    }

    [Fact]
    public void J36_Une_Balle_Tue_Laisse_Un_Impact_Et_Disparait()
    {
        Niveau("Niveau_1");
        Face_A("Ennemi_CAC", 1.5f);
        Appuyer("Tirer", 21);
        Assert.False(Composant<Rewind_Ai_Ennemie>("Ennemi_CAC").Vivant);
        Face_A("Mur_Gauche", 2);
        Appuyer("Tirer", 3);
        Assert.True(Nombre("Impact(Clone)") > 0);
        Frames(70);
        // Seventy frames on, every impact and player bullet must be gone.
        Assert.Equal(0, Nombre("Impact(Clone)") + Nombre("Balle_Joueur(Clone)"));
    }

    [Fact]
    public void J37_Le_Projectile_Rebondit_Prend_La_Visee_Et_Tue()
    {
        Charger("Niveau_1");
        Transform projectile = Objet("Projectile_Rebondissant").transform;
        Frames(10);
        Assert.Equal(8.8f, projectile.position.x, 1);
        Frames(60);
        Assert.Equal(270, projectile.eulerAngles.y, 1);
        Frames(40);
        // Holding the look stick down turns the projectile's heading from 270 to 180 over the next
        // 80 frames.
        Manette.Regler_Axe("Regard_Vertical", -1);
        Frames(80);
        Assert.Equal(180, projectile.eulerAngles.y, 1);

        Objet("Joueur").transform.position = projectile.position + Vector3.back * 2;
        // The loop waits as many frames as needed for the rewind that follows; at that moment the
        // projectile must sit at (8, 0, -10) and be flagged as rewinding.
        while (!Composant<Rewind_Enregistreur>("Rewind_Manager").EnCourRewind) { Frames(1); }
        Assert.Equal(new Vector3(8, 0, -10), projectile.position);
        Assert.True(Composant<Projectil_Interactible>("Projectile_Rebondissant").En_Rewind);
    }

    [Fact]
    public void J38_Le_Laser_Tue_Ce_Qu_Il_Touche_Sauf_Pendant_Un_Rewind()
    {
        Niveau("Niveau_1");
        Assert.Equal(new Vector3(-16, 0, -2), Composant<LineRenderer>("Laser").Points[1]);
        Objet("Ennemi_CAC").transform.position = new Vector3(-16, 0, -5);
        Frames(1);
        Assert.False(Composant<Rewind_Ai_Ennemie>("Ennemi_CAC").Vivant);
        // The beam's end stops 0.5 short of the enemy it killed, moving from z -2 to -5.5.
        Assert.Equal(new Vector3(-16, 0, -5.5f), Composant<LineRenderer>("Laser").Points[1]);

        Objet("Ennemi_CAC").SetActive(false);
        Objet("Joueur").transform.position = new Vector3(-16, 0, -5);
        Frames(2);
        // While the player's death on the beam is being rewound, the pistol enemy moved into it
        // two frames later must survive.
        Objet("Ennemi_Pistolet").transform.position = new Vector3(-16, 0, -5);
        Frames(2);
        Assert.True(Composant<Rewind_Ai_Ennemie>("Ennemi_Pistolet").Vivant);
    }
}
