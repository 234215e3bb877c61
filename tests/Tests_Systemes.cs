/*
 * Plays scripted scenarios against the game's managers and scenes, each test asserting the engine
 * state that results. Every test first loads a scene with Niveau or Charger, then pulls managers
 * out of it by object name with Composant or Objet. It drives them through direct calls, simulated
 * input (Manette, Appuyer, Cliquer) and Frames, which advances time so delayed effects can be
 * checked. The shared static helpers from Jeu and the save functions from
 * Rewind_Sauvegarde_Manager carry state across calls, so assertions depend on the exact order of
 * calls and frame counts.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Jeu;
using static Rewind_Sauvegarde_Manager;

public class Tests_Systemes
{
    [Fact]
    public void J40_Le_Temps_Se_Fige_Change_Et_Ralentit()
    {
        Rewind_Controle_Personnage joueur = Niveau("Tutoriel");
        Rewind_Time_Manager temps = Composant<Rewind_Time_Manager>("Time_Manager");
        // Changement_Timing sets the base speed, so Reprendre_Temps returns to 0.5 rather than 1
        // after the pause forced timeScale to 0.
        temps.Changement_Timing(0.5f);
        temps.Pause_Temps();
        Assert.Equal(0, Time.timeScale);
        temps.Reprendre_Temps();
        Assert.Equal(0.5f, Time.timeScale);

        joueur.En_Cours_Ralentissement = true;
        temps.Ralentissement_Pouvoir(0.1f, 0.3f, joueur.gameObject);
        // The power slowdown still holds at 0.1 after 140 frames and has ended 20 frames later,
        // which also clears the player's flag and plays Pouvoir_Fin.
        Frames(140);
        Assert.Equal(0.1f, Time.timeScale);
        Frames(20);
        // fixedDeltaTime tracks timeScale as 0.02 times the scale: 0.02 at 1 here and 0.01 at 0.5
        // at the end of the test.
        Assert.Equal((1f, 0.02f), (Time.timeScale, Time.fixedDeltaTime));
        Assert.False(joueur.En_Cours_Ralentissement);
        Assert.True(A_Joue("Pouvoir_Fin"));

        // Facing a melee enemy triggers the detection slowdown to 0.25, which wears off within 20
        // frames while the enemy keeps seeing the player.
        Face_A("Ennemi_CAC", 5);
        Assert.Equal(0.25f, Time.timeScale);
        Frames(20);
        Assert.Equal((1f, 0.02f), (Time.timeScale, Time.fixedDeltaTime));
        Frames(5);
        Assert.True(Composant<Rewind_Ai_Ennemie>("Ennemi_CAC").Entrain_De_Le_Voir && Time.timeScale == 1);
        Face_A("Ennemi_Pistolet", 5, 1, 0);
        // Stopping the power slowdown leaves the pistol enemy's detection slowdown in place at
        // 0.25.
        temps.Stopper_Ralentissement();
        Assert.Equal(0.25f, Time.timeScale);
        joueur.Lancement_Rewind_Mort();
        Frames(1);
        // A death rewind overrides any active slowdown and resets timeScale to 1 on the next
        // frame.
        Assert.True(Composant<Rewind_Enregistreur>("Rewind_Manager").EnCourRewind && Time.timeScale == 1);
        temps.Ralentissement_Pouvoir(0.1f, 0.3f, joueur.gameObject);
        temps.Stopper_Ralentissement();
        Frames(200);
        Assert.Equal(1, Time.timeScale);

        // When both slowdowns run, the power's 0.1 wins, and stopping it returns straight to 1
        // instead of falling back to the detection value.
        temps.Ralentissement_Detection(0.25f, 0.1f);
        temps.Ralentissement_Pouvoir(0.1f, 0.3f, joueur.gameObject);
        Frames(60);
        Assert.Equal(0.1f, Time.timeScale);
        temps.Stopper_Ralentissement();
        Assert.Equal(1, Time.timeScale);
        temps.Ralentissement_Pouvoir(0.1f, 0.3f, joueur.gameObject);
        // A timing change made during a power slowdown becomes the speed restored when the
        // slowdown ends.
        temps.Changement_Timing(0.5f);
        Frames(200);
        Assert.Equal((0.5f, 0.01f), (Time.timeScale, Time.fixedDeltaTime));
    }

    [Fact]
    public void J41_Musique_Par_Scene_Bruitages_Et_Filtre()
    {
        Charger("Menu_Rk");
        Rewind_Sound_Manager son = Composant<Rewind_Sound_Manager>("Sound_Manager");
        son.Joueur_Tire_Son(true);
        // Only a range is asserted, so any pitch from 0.8 to 1.2 passes.
        Assert.InRange(son.AudioBruitage.pitch, 0.8f, 1.2f);
        Assert.True(A_Joue("Tir"));
        son.Attenuation_Son_Rewind();
        // The rewind attenuation enables the low-pass filter on both the music and the
        // sound-effect sources, and Stop_AttenuaSon disables both.
        Assert.True(son.AudioMusique.GetComponent<AudioLowPassFilter>().enabled && son.AudioBruitage.GetComponent<AudioLowPassFilter>().enabled);
        son.Stop_AttenuaSon();
        Assert.False(son.AudioMusique.GetComponent<AudioLowPassFilter>().enabled || son.AudioBruitage.GetComponent<AudioLowPassFilter>().enabled);
        son.Ascenseur_Son(true);
        Assert.True(A_Joue("Ascenseur_Ouverture"));
        // The level transition stops the music and plays the elevator exit sound. Music starts
        // again only once a level scene is launched, with the level track.
        son.Inter_Niveau(2);
        Assert.False(son.AudioMusique.isPlaying);
        Assert.True(A_Joue("Ascenseur_Sortie"));

        Cliquer("Menu_Principal.Lancer_Jeu", "Tutoriel");
        Frames(1);
        Assert.True(son.AudioMusique.isPlaying);
        Assert.Equal("Musique_Niveau", son.AudioMusique.clip.name);
    }

    [Fact]
    public void J42_Le_HUD_Selon_La_Manette_Ou_Le_Clavier()
    {
        Niveau("Tutoriel", Rewired.ControllerType.Keyboard);
        Rewind_UI_Manager hud = Composant<Rewind_UI_Manager>("Ui_Manager");
        Assert.True(hud.Img_Clavier.enabled && !hud.Img_Manette.enabled);
        // The second argument picks the target text: 0 for Info_Niveau, 1 for Info_Divers, 2 for
        // Info_Rewind. The keyboard variant of message 24 is expected because the level was loaded
        // with a keyboard. Index 0 yields an empty string.
        hud.Modifier_Texte(24, 0);
        Assert.Equal("Victoire ! Prenez l'ascenseur (clavier)", hud.Info_Niveau.text);
        hud.Modifier_Texte(25, 2);
        Assert.Equal("Perdu... Appuyez sur Entree pour recommencer", hud.Info_Rewind.text);
        hud.Modifier_Texte(13, 1);
        Assert.Equal("Niveau", hud.Info_Divers.text);
        hud.Modifier_Texte(0, 0);
        Assert.Equal("", hud.Info_Niveau.text);
        // After both calls the no-shoot and no-death objective images are hidden.
        hud.Objectif_Perdu_UI(0);
        hud.Objectif_Perdu_UI(1);
        Assert.False(hud.Img_No_Shoot.enabled || hud.Img_No_Death.enabled);
        // Pausing hides the timer and shows the pause panel. Unpausing brings the timer back.
        hud.Mise_En_Pause(true);
        Assert.False(hud.Info_Timer.enabled);
        Assert.True(hud.UI_Pause.activeSelf);
        hud.Mise_En_Pause(false);
        Assert.True(hud.Info_Timer.enabled);
        hud.En_Rewind();
        Assert.Equal("", hud.Info_Munition.text);
        // Type_Controleur(0) swaps the keyboard images for the gamepad ones.
        hud.Type_Controleur(0);
        Assert.True(hud.Img_Manette.enabled && !hud.Img_Clavier.enabled);
    }

    [Fact]
    public void J43_La_Camera_Rejoint_Le_Joueur_Devant_Son_Regard()
    {
        Niveau("Tutoriel");
        Transform camera = Objet("Camera_Joueur").transform;
        Manette.Regler_Axe("Regard_Horizontal", 1);
        Objet("Joueur").transform.position = new Vector3(8, 0, 0);
        Frames(1);
        // After one frame the camera has moved only part of the way toward the player at x = 8 (x
        // is 1 to two decimals), so it follows gradually.
        Assert.Equal(1, camera.position.x, 2);
        Frames(150);
        // Once settled, the camera sits 15 units up and 0.5 ahead on x, in the direction of the
        // horizontal look axis set to 1.
        Assert.Equal(new Vector3(8.5f, 15, 0), camera.position);
    }

    [Fact]
    public void J44_La_Camera_Tremble_Avec_Le_Filtre_De_Sang()
    {
        Niveau("Tutoriel");
        Transform camera = Objet("Camera_Principale").transform;
        Composant<Tremblement_Camera>("Camera_Joueur").Tremblement(0.5f, 0.3f, true);
        // The blood filter turns on at once. The camera offset moves on the next frame, the filter
        // is off after 4 frames, and the local position is back at zero after 19.
        Assert.True(Objet("Filtre_Sang").activeSelf);
        Frames(1);
        Assert.NotEqual(Vector3.zero, camera.localPosition);
        Frames(3);
        Assert.False(Objet("Filtre_Sang").activeSelf);
        Frames(15);
        Assert.Equal(Vector3.zero, camera.localPosition);
    }

    [Fact]
    public void J45_L_Aide_Suit_La_Manette_Et_Le_Panneau_S_Active_Au_Passage()
    {
        Niveau("Tutoriel");
        Assert.True(Objet("Aide_Manette").activeSelf && !Objet("Aide_Souris").activeSelf);
        Assert.False(Objet("Panneau_Cible").activeSelf);
        Manette.Regler_Axe("Mouvement_Horizontal", -1);
        Manette.Regler_Axe("Mouvement_Vertical", 1);
        // Moving left and up for 15 frames reaches the tutorial trigger. It shows the target panel
        // and is then destroyed, so Objet returns null for it.
        Frames(15);
        Assert.Equal("Tirez sur la cible", Texte("Panneau_Cible"));
        Assert.Null(Objet("Declencheur_Tutoriel"));
        Niveau("Tutoriel", Rewired.ControllerType.Mouse);
        Assert.True(Objet("Aide_Souris").activeSelf && !Objet("Aide_Manette").activeSelf);
    }

    [Fact]
    public void J46_Le_Decor()
    {
        // Console output is redirected to capture the log line checked further down, then
        // restored.
        TextWriter console = Console.Out, journal = new StringWriter();
        Console.SetOut(journal);
        Niveau("Niveau_1");
        Objet("Cable_Destination_1").transform.position += Vector3.up;
        Assert.Equal(new Vector2(250, 250), Composant<Renderer>("Sol").material.mainTextureScale);
        Assert.Equal("Sols", Composant<Renderer>("Tapis").sortingLayerName);
        Assert.Equal("Cable_Allume", Composant<TrailRenderer>("Cable").material.name);
        Transform nuage = Objet("Nuage").transform, feuille = Objet("Feuille").transform;
        float x = nuage.position.x, y = feuille.position.y, angle = Objet("Ventilateur").transform.eulerAngles.y;
        bool retour_x = false, retour_y = false;
        // Across 300 frames the cloud must at some point move back on x and the leaf back on y,
        // which shows oscillating motion rather than one-way drift.
        for (int i = 0; i < 300; i++)
        {
            Frames(1);
            retour_x |= nuage.position.x < x;
            retour_y |= feuille.position.y > y;
            (x, y) = (nuage.position.x, feuille.position.y);
        }
        Assert.True(retour_x && retour_y);
        Assert.NotEqual(angle, Objet("Ventilateur").transform.eulerAngles.y);
        // The cable's z and x are checked to one and zero decimals after its destination was
        // raised one unit.
        Assert.Equal(6, Objet("Cable").transform.position.z, 1);
        Assert.Equal(-19.5f, Objet("Cable").transform.position.x, 0);

        Objet("Joueur").transform.position = new Vector3(0, 0, -5);
        Frames(2);
        // The sound propagation object is at the player's position two frames after the player
        // moves.
        Assert.Equal(Objet("Joueur").transform.position, Objet("Propagation_Son").transform.position);
        Assert.Contains("Player", journal.ToString());
        Console.SetOut(console);
        // Each press of Divers flips the Rewind_T parameter on the draft animator.
        Appuyer("Divers");
        Assert.True(Composant<Animator>("Brouillon").Booleens["Rewind_T"]);
        Appuyer("Divers");
        Assert.False(Composant<Animator>("Brouillon").Booleens["Rewind_T"]);

        // With the player at (-16, 0, -5) the fan's angle stays fixed over 20 frames.
        Objet("Joueur").transform.position = new Vector3(-16, 0, -5);
        Frames(2);
        angle = Objet("Ventilateur").transform.eulerAngles.y;
        Frames(20);
        Assert.Equal(angle, Objet("Ventilateur").transform.eulerAngles.y);

        GameObject lumiere = Objet("Lumiere");
        Moteur.Charger_Scene("Tutoriel");
        Frames(1);
        // Loading another scene keeps exactly one Lumiere, and it is the same instance as before.
        Assert.Equal(1, Nombre("Lumiere"));
        Assert.Same(lumiere, Objet("Lumiere"));
    }

    [Fact]
    public void J47_Les_Resultats_Puis_Le_Niveau_Suivant_Ou_Le_Menu()
    {
        Charger("Menu_Rk", sauvegardes: "Succes_Niveau_0=1000011\nTimer_Niveau_0=10001148");
        Rewind_Information_Niveau info = Composant<Rewind_Information_Niveau>("Info_Manager");
        info.Niveau_A_Lancer("Niveau_1");
        // After this score is recorded, the results scene shows the expected medals and the time
        // 1148 as "0:11:48", flags a new best, and selects the continue button.
        info.Enregistrement_Score_Niveau(0, 1148, false, true, false);
        Moteur.Charger_Scene("Niveau_Transition");
        Frames(101);
        Niveau_Intermediaire resultats = Composant<Niveau_Intermediaire>("Niveau_Intermediaire");
        Assert.Equal("Niveau 0", Texte("Texte_Niveau"));
        Assert.True(resultats.MedaillesWinSave[0].activeSelf && resultats.MedaillesWinSave[1].activeSelf && resultats.MedaillesWin[1].activeSelf);
        Assert.False(resultats.MedaillesWin[0].activeSelf);
        Assert.Equal("0:11:48", Texte("Texte_Temps"));
        Assert.True(resultats.New_Best.activeSelf);
        Assert.Equal("Bouton_Continuer", Selection.name);

        Cliquer("Niveau_Intermediaire.Lancement_Jeu");
        Assert.True(resultats.Los_Animator.Booleens["Commencer"]);
        Assert.True(A_Joue("Ascenseur_Sortie"));
        // Continuing sets Commencer and plays the elevator sound. After 125 frames the level
        // chosen with Niveau_A_Lancer is loaded.
        Frames(125);
        Assert.Equal("Niveau_1", Scene);

        Moteur.Charger_Scene("Niveau_Transition");
        // Returning to the menu loads Menu_Rk on the next frame.
        Cliquer("Niveau_Intermediaire.Retour_Menu");
        Frames(1);
        Assert.Equal("Menu_Rk", Scene);
    }

    [Fact]
    public void J48_La_Fin_De_La_Beta_Ramene_Au_Menu()
    {
        Charger("FinBeta");
        Assert.Equal("Fin de la beta : merci d'avoir joue !", Texte("Texte_Fin"));
        Cliquer("FinBeta_Lancer_Niveau.Lancer_Menu");
        Frames(1);
        Assert.Equal("Menu_Rk", Scene);
    }

    [Fact]
    public void J49_Les_Sauvegardes_Ne_Font_Que_S_Ameliorer()
    {
        Charger("FinBeta");
        // Expects zero for both the current level and level 3's timer, and no achievement for
        // level 3, before anything is saved.
        Assert.Equal(0, Charger_Niveau_EC() + Charger_Timer(3));
        Assert.False(Charger_Succes_Mort(3) || Charger_Succes_Cac(3) || Charger_Succes_Temps(3));
        Save_Niveau_EC(2);
        // The saved level only moves upward, so saving 2 and then 1 keeps 2.
        Save_Niveau_EC(1);
        Assert.Equal(2, Charger_Niveau_EC());
        Sauvegarde_Timer(3, 5000);
        // The timer keeps the lowest value: 6000 does not replace 5000, but 4000 does.
        Sauvegarde_Timer(3, 6000);
        Assert.Equal(5000, Charger_Timer(3));
        Sauvegarde_Timer(3, 4000);
        Assert.Equal(4000, Charger_Timer(3));
        Sauvegarder_Succes(3, 1, 0, 1);
        // Achievements accumulate across calls, so the two partial calls together set all three.
        // Level 2 keeps its defaults.
        Sauvegarder_Succes(3, 0, 1, 0);
        Assert.True(Charger_Succes_Mort(3) && Charger_Succes_Cac(3) && Charger_Succes_Temps(3));
        Assert.False(Charger_Succes_Mort(2));
        Assert.Equal(0, Charger_Timer(2));
    }
}
