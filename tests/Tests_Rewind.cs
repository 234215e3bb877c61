/*
 * Checks death and rewind in the levels. Dying at the laser rewinds a killed enemy back to life
 * and returns control, while dying with no doses ends the run until Commencer restarts it. A
 * broken crate's effect on the objective is undone by a rewind, and shot and melee kills advance
 * the Tutoriel objective to victory.
 */
using UnityEngine;
using Xunit;
using static Jeu;

public class Tests_Rewind
{
    [Fact]
    public void J20_Mort_Rembobine_Un_Ennemi_Tue_Et_Rend_La_Main()
    {
        Rewind_Controle_Personnage joueur = Niveau("Niveau_1");
        Face_A("Ennemi_CAC", 2.5f);
        Appuyer("CAC", 5);
        Rewind_Ai_Ennemie ennemi = Composant<Rewind_Ai_Ennemie>("Ennemi_CAC");
        Assert.False(ennemi.Vivant);
        Assert.Equal(4, Composant<Commun_Manager_Niveau>("Niveau_Manager").Nombre_Ennemie);

        // This spot is in the laser's path; two frames there start the rewind, and 150 more end
        // it.
        Objet("Joueur").transform.position = new Vector3(-16, 0, -5);
        Frames(2);
        Assert.True(Composant<Rewind_Enregistreur>("Rewind_Manager").EnCourRewind);
        Frames(150);

        Assert.False(Composant<Rewind_Enregistreur>("Rewind_Manager").EnCourRewind);
        Assert.True(ennemi.Vivant && ennemi.enabled && Objet("Ennemi_CAC").GetComponent<Collider>().enabled);
        Assert.Equal("5", Texte("Info_Objectif"));
        // After the rewind the objective is back to 5, three doses remain and the no-death success
        // is lost; the player must then be able to move again.
        Assert.Equal("3", Texte("Info_Dose"));
        Assert.False(Composant<Rewind_Score_Manager>("Niveau_Manager").Obj_No_Death);
        Vector3 avant = joueur.transform.position;
        Manette.Regler_Axe("Mouvement_Horizontal", 1);
        Frames(10);
        Assert.True(joueur.transform.position.x > avant.x + 0.5f);
    }

    [Fact]
    public void J21_Mort_Sans_Dose_Est_La_Fin_Et_Commencer_Relance()
    {
        Rewind_Controle_Personnage joueur = Niveau("Niveau_1", Rewired.ControllerType.Keyboard);
        // With zero doses the same laser death is final.
        joueur.Nombre_Dose = 0;
        Objet("Joueur").transform.position = new Vector3(-16, 0, -5);
        Frames(2);

        Assert.True(Objet("Corps_Mort").activeSelf);
        Assert.False(joueur.enabled);
        Assert.Equal("Perdu... Appuyez sur Entree pour recommencer", Texte("Info_Niveau"));
        Appuyer("Commencer");
        Assert.False(Objet("Corps_Mort").activeSelf);
        Assert.NotSame(joueur, Composant<Rewind_Controle_Personnage>("Joueur"));
    }

    [Fact]
    public void J34_J35_Objet_Casse_Ouvre_L_Objectif_Et_Revient_Par_Rewind()
    {
        Niveau("Niveau_1");
        Face_A("Caisse", 2);
        // Breaking the crate hides the final door and moves the platform to z 15; the rewind
        // restores the crate, the door and z 19.
        Appuyer("CAC", 5);
        Assert.False(Composant<Renderer>("Caisse").enabled);
        Assert.False(Objet("Porte_Finale").activeSelf);
        Assert.Equal(new Vector3(4, 0, 15), Objet("Plateforme").transform.position);

        Objet("Joueur").transform.position = new Vector3(-16, 0, -5);
        Frames(160);
        Assert.True(Composant<Renderer>("Caisse").enabled && Composant<Collider>("Caisse").enabled);
        Assert.True(Objet("Porte_Finale").activeSelf);
        Assert.Equal(new Vector3(4, 0, 19), Objet("Plateforme").transform.position);
    }

    [Fact]
    public void J39_Un_Tir_Tue_La_Victime()
    {
        Niveau("Tutoriel");
        Face_A("Victime", 1.5f);
        Appuyer("Tirer");
        Frames(2);
        Assert.Null(Objet("Victime"));
    }

    [Fact]
    public void J26_J27_Tuer_Le_Dernier_De_Deux_Ennemis_Gagne()
    {
        Niveau("Tutoriel");
        Face_A("Ennemi_Pistolet", 1.5f);
        Appuyer("Tirer", 10);
        Rewind_Ai_Ennemie ennemi = Composant<Rewind_Ai_Ennemie>("Ennemi_Pistolet");
        Assert.False(ennemi.Vivant);
        Assert.True(ennemi.Image_MORT.activeSelf && ennemi.Fx_Mort.activeSelf && !ennemi.Image_VIVANT.activeSelf);
        // A shot kill leaves the all-melee success false, and one kill of two leaves the counter
        // at 1 and the exit hidden; the melee kill below then opens it.
        Assert.False(Composant<Rewind_Score_Manager>("Niveau_Manager").Obj_Full_Cac);
        Assert.Equal("1", Texte("Info_Objectif"));
        Assert.False(Objet("Fin_Niveau").activeSelf);

        Face_A("Ennemi_CAC", 2.5f);
        Appuyer("CAC", 11);
        Assert.True(Objet("Fin_Niveau").activeSelf);
        Assert.Equal("Ouverture_Ascenseur", Composant<Animator>("Ascenseur").Etat);
        Assert.Contains(Composant<AudioSource>("Bruitage").Sons_Joues, c => c.name == "Ascenseur_Ouverture");
        Assert.Equal("Victoire ! Prenez l'ascenseur (manette)", Texte("Info_Niveau"));
    }
}
