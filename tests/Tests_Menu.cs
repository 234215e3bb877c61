/*
 * Drives the main menu scene and checks what a player meets there: music and cursor on load,
 * animated camera moves between screens, the first-launch opening view, launching, resuming and
 * listing levels, options and language, credits, per-level medals and wiping the saves. Every test
 * opens by loading a scene, some with a saved-progress string such as "Niveau_En_Cour=1". Most
 * then click handlers named as "Class.Method", with an optional text argument, and advance a set
 * number of frames before asserting.
 */
using UnityEngine;
using Xunit;
using static Jeu;

public class Tests_Menu
{
    [Fact]
    public void J1_Le_Menu_S_Ouvre_Sur_Le_Bouton_De_Depart()
    {
        // The focus must start on Bouton_Commencer both with no save and, after the second load,
        // with level 1 recorded as reached.
        Charger("Menu_Rk");
        Assert.False(Cursor.visible);
        Assert.NotNull(Cursor.Image);
        Assert.True(Composant<AudioSource>("Musique").isPlaying);
        Assert.Equal("Musique_Menu", Composant<AudioSource>("Musique").clip.name);
        Assert.Equal("Bouton_Commencer", Selection.name);
        Charger("Menu_Rk", sauvegardes: "Niveau_En_Cour=1");
        Assert.Equal("Bouton_Commencer", Selection.name);
    }

    [Theory]
    [InlineData("Ouvrir_Option", "Position_Option", "Slider_Musique")]
    [InlineData("Ouvrir_Credit", "Position_Credit", "Bouton_Retour_Credit")]
    [InlineData("Ouvrir_ListeNiveau", "Position_Niveaux", "Bouton_Niveau_0")]
    [InlineData("Ouvrir_Principale", "Position_Principale", "Bouton_Jouer")]
    public void J2_Chaque_Ecran_Amene_La_Camera_Et_Selectionne_Son_Bouton(string ecran, string position, string bouton)
    {
        Charger("Menu_Rk");
        Cliquer("Menu_Principal." + ecran);
        // After 20 frames the camera must still differ from the target, so the move is animated
        // rather than a jump; after 20 more it must match the target's position and rotation
        // exactly.
        Frames(20);
        Assert.NotEqual(Objet(position).transform.position, Objet("Camera_Menu").transform.position);
        Frames(20);
        Assert.Equal(Objet(position).transform.position, Objet("Camera_Menu").transform.position);
        Assert.Equal(Objet(position).transform.eulerAngles, Objet("Camera_Menu").transform.eulerAngles);
        Assert.Equal(bouton, Selection.name);
    }

    [Fact]
    public void J3_La_Premiere_Ouverture_Passe_Par_La_Vue_D_Ouverture()
    {
        Charger("Menu_Rk");
        // For 225 frames the camera rests on the opening view with nothing focused. Thirty frames
        // later the light is black, the camera is on the main screen, Jouer is focused and the
        // cursor, hidden in J1, is shown.
        Cliquer("Menu_Principal.Lancement_First_Princ");
        Frames(225);
        Assert.Equal(Objet("Position_Ouverture").transform.position, Objet("Camera_Menu").transform.position);
        Assert.Null(Selection);
        Frames(30);
        Assert.Equal(Color.black, RenderSettings.ambientLight);
        Assert.Equal(Objet("Position_Principale").transform.position, Objet("Camera_Menu").transform.position);
        Assert.Equal("Bouton_Jouer", Selection.name);
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void J4_Lancer_Un_Niveau_L_Enregistre_Et_Le_Charge()
    {
        Charger("Menu_Rk");
        // The level name travels as the click argument; one frame later it must be both the active
        // scene and the value kept in Info_Manager.
        Cliquer("Menu_Principal.Lancer_Jeu", "Tutoriel");
        Frames(1);
        Assert.Equal("Tutoriel", Scene);
        Assert.Equal("Tutoriel", Composant<Rewind_Information_Niveau>("Info_Manager").Niveau_Suivant);
    }

    [Fact]
    public void J5_Quitter_Termine_Le_Programme()
    {
        Charger("Menu_Rk");
        Cliquer("Menu_Principal.Quitter_Jeu");
        Assert.True(Application.Quitte);
    }

    [Fact]
    public void J6_Les_Options_Reglent_Les_Volumes_La_Vibration_Et_Les_Bruitages()
    {
        Charger("Menu_Rk");
        Cliquer("Menu_Principal.Volume_Musique", "0.3");
        Cliquer("Menu_Principal.Volume_Effet", "0.6");
        Cliquer("Menu_Principal.Act_Vibration", "true");
        Cliquer("Menu_Principal.Bruitage_Icone", "1");
        Assert.True(A_Joue("Menu_Valider"));
        Assert.True(Composant<Rewind_Sound_Manager>("Sound_Manager").Vibration_Manette);

        // Reloading through Moteur rather than Charger, then reading 0.3 and 0.6 back from the
        // sliders, checks that the volumes outlive the scene.
        Moteur.Charger_Scene("Menu_Rk");
        Assert.Equal(0.3f, Composant<UnityEngine.UI.Slider>("Slider_Musique").value);
        Assert.Equal(0.6f, Composant<UnityEngine.UI.Slider>("Slider_Effets").value);
    }

    [Fact]
    public void J7_La_Langue_Change_Les_Textes_Montres()
    {
        Charger("Menu_Rk");
        Assert.Equal("Jouer", Texte("Bouton_Jouer"));
        // Text 1 reads Jouer in French and Play after one switch, and the switch must still hold
        // in the level launched afterwards.
        Cliquer("Menu_Changer_Langue.Changer_Langue");
        Assert.Equal("Play", Composant<Rewind_Texte_Manager>("Texte_Manager").Donne_Mon_Texte(1));

        Cliquer("Menu_Principal.Lancer_Jeu", "Tutoriel");
        Frames(1);
        Assert.Equal("Welcome! Walk up to the sign", Texte("Panneau_Bienvenue"));
    }

    [Fact]
    public void J8_Les_Credits_Viennent_Du_Texte_23()
    {
        Charger("Menu_Rk");
        Assert.Equal("<i> <size=60>Programmation</size></i>\nL'equipe de developpement\nLes testeurs\n<i> <size=60>\nMusique et sons</size> </i>\nL'equipe son", Texte("Texte_Credit"));
    }

    [Fact]
    public void J9_Reprendre_Charge_Le_Niveau_Atteint()
    {
        Charger("Menu_Rk", sauvegardes: "Niveau_En_Cour=1");
        Cliquer("Menu_Reprendre_Niveau.Reprendre");
        Frames(1);
        Assert.Equal("Niveau_1", Scene);
    }

    [Fact]
    public void J10_La_Liste_Montre_Les_Niveaux_Jusqu_Au_Niveau_Atteint()
    {
        // Levels get a button only up to the one saved as reached: no save shows button 0 alone,
        // while Niveau_En_Cour=1 shows 0 and 1.
        Charger("Menu_Rk");
        Assert.True(Objet("Bouton_Niveau_0").activeSelf);
        Assert.False(Objet("Bouton_Niveau_1").activeSelf);
        Charger("Menu_Rk", sauvegardes: "Niveau_En_Cour=1");
        Assert.True(Objet("Bouton_Niveau_0").activeSelf && Objet("Bouton_Niveau_1").activeSelf);
    }

    [Fact]
    public void J11_Les_Medailles_Et_Le_Meilleur_Temps_D_Un_Niveau()
    {
        // The test pairs the saved value 1000101 with No_Death and Time_Attack shown and No_Bullet
        // hidden, and the saved time 10012345 with the text 2:03:45; level 1, with no time saved,
        // hides its score text.
        Charger("Menu_Rk", sauvegardes: "Niveau_En_Cour=1\nSucces_Niveau_0=1000101\nTimer_Niveau_0=10012345");
        GameObject succes = Objet("Succes_Niveau_0");
        Assert.True(succes.GetComponent<Menu_Succes_Score_Niveau>().No_Death.activeSelf);
        Assert.False(succes.GetComponent<Menu_Succes_Score_Niveau>().No_Bullet.activeSelf);
        Assert.True(succes.GetComponent<Menu_Succes_Score_Niveau>().Time_Attack.activeSelf);
        Assert.Equal("2:03:45", succes.GetComponent<Menu_Succes_Score_Niveau>().Scoring.text);
        Assert.False(Objet("Succes_Niveau_1").GetComponent<Menu_Succes_Score_Niveau>().Scoring.gameObject.activeSelf);
    }

    [Fact]
    public void J12_Effacer_Les_Sauvegardes_Vide_Tout_Et_Recharge_Le_Menu()
    {
        Charger("Menu_Rk", sauvegardes: "Niveau_En_Cour=1");
        GameObject avant = Objet("Menu_Principal");
        // Wiping must drop the reached level, rebuild the menu as a new Menu_Principal object and
        // so hide button 1 again.
        Cliquer("Rewind_Information_Niveau.Supprimer_Toute_Data");
        Frames(1);
        Assert.False(PlayerPrefs.HasKey("Niveau_En_Cour"));
        Assert.NotSame(avant, Objet("Menu_Principal"));
        Assert.False(Objet("Bouton_Niveau_1").activeSelf);
    }

    [Fact]
    public void J13_La_Fenetre_Qui_Se_Reveille_Selectionne_Son_Bouton()
    {
        // Nothing is clicked here: the window active after load must focus Bouton_Menu on its own.
        Charger("FinBeta");
        Assert.Equal("Bouton_Menu", Selection.name);
    }
}
