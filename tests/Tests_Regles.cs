/*
 * Checks the rules behind level features more directly, often by calling managers or placing
 * objects by hand. It covers text trimming and language toggling, the objective counter with its
 * door and platform, and enemy sight. It also covers what each bullet does to what it hits, melee
 * through walls, the door timer after the last departure, the cap on the reached level, and what a
 * rewind leaves out.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Jeu;
using Object = UnityEngine.Object;

public class Tests_Regles
{
    [Fact]
    public void Un_Texte_Perd_Ses_Espaces_Seuls_Et_La_Langue_Revient()
    {
        Charger("Menu_Rk");
        Rewind_Texte_Manager textes = Composant<Rewind_Texte_Manager>("Texte_Manager");
        // Only spaces are trimmed: "  \tJouer " comes back as "\tJouer" with the tab kept.
        textes.Texte_Français[1] = "  \tJouer ";
        Assert.Equal("\tJouer", textes.Donne_Mon_Texte(1));
        textes.Changer_La_Langue();
        // Two switches return to French, where text 2 reads Options.
        textes.Changer_La_Langue();
        Assert.Equal("Options", textes.Donne_Mon_Texte(2));
    }

    [Fact]
    public void L_Objectif_S_Ouvre_Au_Seul_Pas_Vers_Zero_Se_Recompte_Et_Se_Retire()
    {
        Niveau("Niveau_1");
        Objectif_Manager objectif = Composant<Objectif_Manager>("Objectif");
        GameObject porte = Objet("Porte_Finale"), mur = Objet("Mur_Gauche");
        objectif.Activator.Add(mur);
        // With the wall added, one count up and one down still leave the final door shown. The
        // next decrease hides it and moves the platform to z 15, and a further one changes
        // nothing.
        objectif.Objectif_En_Plus();
        objectif.Objectif_En_Moins();
        Assert.True(porte.activeSelf);
        objectif.Objectif_En_Moins();
        Assert.False(porte.activeSelf);
        objectif.Objectif_En_Moins();
        Assert.False(porte.activeSelf);
        Assert.Equal(new Vector3(4, 0, 15), objectif.Objet_Mvm.transform.position);

        // Removing the added wall shows the door again with the platform back at z 19, and
        // removing the crate hides it again, while Objectif_Atteint plays once.
        objectif.Retirer_Objectif(mur);
        Assert.True(porte.activeSelf);
        Assert.Equal(new Vector3(4, 0, 19), objectif.Objet_Mvm.transform.position);
        objectif.Retirer_Objectif(Objet("Caisse"));
        Assert.False(porte.activeSelf);
        Assert.Single(Composant<AudioSource>("Bruitage").Sons_Joues, c => c.name == "Objectif_Atteint");
    }

    [Fact]
    public void La_Vue_D_Un_Ennemi_A_Une_Portee_Un_Cone_Et_Des_Obstacles()
    {
        Niveau("Niveau_1");
        foreach (Rewind_Ai_Ennemie autre in Object.FindObjectsOfType<Rewind_Ai_Ennemie>()) { autre.gameObject.SetActive(autre.name == "Ennemi_Tourelle"); }
        Rewind_Ai_Ennemie tourelle = Composant<Rewind_Ai_Ennemie>("Ennemi_Tourelle");
        // Each probe sets the player on the ground and lets two frames pass before reading the
        // turret's sight flag.
        bool Voit(float x, float z)
        {
            Objet("Joueur").transform.position = new Vector3(x, 0, z);
            Frames(2);
            return tourelle.Entrain_De_Le_Voir;
        }
        Assert.False(Voit(0, 22));
        Assert.False(Voit(-8, 14));
        Assert.False(Voit(0, 9));
        // At (-4.98, 10.36) the turret sees the player only while the sound-propagation collider
        // is off.
        Composant<Collider>("Propagation_Son").enabled = true;
        Assert.False(Voit(-4.98f, 10.36f));
        Composant<Collider>("Propagation_Son").enabled = false;
        Assert.True(Voit(-4.98f, 10.36f));
    }

    /// <summary>
    /// Spawns a copy of the named bullet at the target plus the offset, facing back toward the
    /// target, then lets three frames pass; copies carry the "(Clone)" suffix the counts look for.
    /// </summary>
    static void Tirer_Sur(string balle, string cible, Vector3 depuis)
    {
        Object.Instantiate(Objet(balle), Objet(cible).transform.position + depuis, Quaternion.LookRotation(-depuis));
        Frames(3);
    }

    [Fact]
    public void Une_Balle_Agit_Selon_Ce_Qu_Elle_Touche()
    {
        Niveau("Niveau_1");
        Tirer_Sur("Balle_Joueur", "Mur_Gauche", Vector3.back * 1.5f);
        Assert.Equal(0, Nombre("Balle_Joueur(Clone)"));
        Assert.Equal(1, Nombre("Impact(Clone)"));
        Tirer_Sur("Balle_Joueur", "Caisse", Vector3.back * 1.5f);
        Assert.True(Composant<Rewind_Enregistreur_Objets>("Caisse").Detruit);
        Tirer_Sur("Balle_Joueur", "Porte_Auto", Vector3.back * 1.5f);
        // The offset doubles the vector from the fleeing enemy to its shield, so this bullet comes
        // from the shield's side, and the next one, using the reverse vector, comes from behind
        // the enemy.
        Tirer_Sur("Balle_Joueur", "Bouclier", (Objet("Bouclier").transform.position - Objet("Ennemi_Fuyard").transform.position) * 2);
        Assert.Equal(0, Nombre("Balle_Joueur(Clone)"));
        Assert.False(Composant<Rewind_Enregisteur_Portes>("Porte_Auto").Detruit);
        Assert.True(Composant<Rewind_Ai_Ennemie>("Ennemi_Fuyard").Vivant);
        Tirer_Sur("Balle_Joueur", "Ennemi_Fuyard", (Objet("Ennemi_Fuyard").transform.position - Objet("Bouclier").transform.position) * 2);
        Assert.False(Composant<Rewind_Ai_Ennemie>("Ennemi_Fuyard").Vivant || Objet("Bouclier").activeSelf);

        // An enemy bullet spares the enemy; on the player, only the enemy bullet starts a rewind.
        Tirer_Sur("Balle_Ennemie", "Ennemi_Pistolet", Vector3.back * 1.5f);
        Assert.True(Composant<Rewind_Ai_Ennemie>("Ennemi_Pistolet").Vivant);
        Tirer_Sur("Balle_Joueur", "Ennemi_Pistolet", Vector3.back * 1.5f);
        Assert.False(Composant<Rewind_Ai_Ennemie>("Ennemi_Pistolet").Vivant);
        Assert.Equal(1, Nombre("Balle_Joueur(Clone)"));
        Tirer_Sur("Balle_Joueur", "Joueur", Vector3.back * 1.5f);
        Assert.False(Composant<Rewind_Enregistreur>("Rewind_Manager").EnCourRewind);
        Tirer_Sur("Balle_Ennemie", "Joueur", Vector3.back * 1.5f);
        Assert.True(Composant<Rewind_Enregistreur>("Rewind_Manager").EnCourRewind);
    }

    [Fact]
    public void Le_Corps_A_Corps_Ne_Frappe_Pas_A_Travers_Un_Mur()
    {
        Niveau("Niveau_1");
        Objet("Ennemi_CAC").transform.position = new Vector3(-4, 0, 4.6f);
        Objet("Joueur").transform.position = new Vector3(-4, 0, 1.8f);
        Manette.Regler_Axe("Regard_Vertical", 1);
        Appuyer("CAC", 4);
        Assert.True(Composant<Rewind_Ai_Ennemie>("Ennemi_CAC").Vivant);
    }

    [Fact]
    public void La_Porte_Ne_Se_Ferme_Que_Dix_Secondes_Apres_Le_Dernier_Depart()
    {
        Niveau("Niveau_1");
        Porte_Automatique porte = Composant<Porte_Automatique>("Porte_Auto");
        Tuer("Ennemi_Fusil");
        Objet("Joueur").transform.position = Vector3.zero;
        // The player enters the door at frame 250 and leaves at 350. The door must still be open
        // 490 frames after that departure and shut by 510.
        Frames(250);
        Objet("Joueur").transform.position = porte.transform.position;
        Frames(100);
        Objet("Joueur").transform.position = Vector3.zero;
        Frames(490);
        Assert.True(porte.Ouverte_);
        Frames(20);
        Assert.False(porte.Ouverte_);
    }

    [Fact]
    public void Pas_De_Pause_Pendant_Le_Demarrage()
    {
        Charger("Tutoriel");
        Appuyer("Pause", 10);
        Assert.False(Composant<Pause_Menu>("Ui_Manager").EnPause);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Les_Menus_Plafonnent_Au_Dernier_Niveau()
    {
        // A saved level of 2 still shows only buttons 0 and 1 and resumes into Niveau_1.
        Charger("Menu_Rk", sauvegardes: "Niveau_En_Cour=2");
        Assert.True(Objet("Bouton_Niveau_0").activeSelf && Objet("Bouton_Niveau_1").activeSelf);
        Cliquer("Menu_Reprendre_Niveau.Reprendre");
        Frames(1);
        Assert.Equal("Niveau_1", Scene);
    }

    [Fact]
    public void Un_Rewind_Retire_Pour_De_Bon_Ce_Qui_Etait_Deja_Casse()
    {
        Niveau("Niveau_1");
        Face_A("Caisse", 2);
        Appuyer("CAC", 16);
        Face_A("Porte_Auto", 2.5f, 1, 0);
        Appuyer("CAC", 16);
        Tuer("Ennemi_CAC");
        Objet("Joueur").transform.position = Vector3.zero;
        Frames(200);
        // The crate, the door and the melee enemy are broken 200 frames before the laser death,
        // and the rewind must not bring them back. They are removed, a loose Image_Mort remains,
        // the final door stays hidden and the counter reads 4.
        Objet("Joueur").transform.position = new Vector3(-16, 0, -5);
        Frames(160);

        Assert.Null(Objet("Ennemi_CAC"));
        Assert.Null(Objet("Porte_Auto"));
        Assert.Null(Objet("Caisse"));
        Assert.Contains(Moteur.Objets, o => o.name == "Image_Mort" && o.transform.parent == null && o.activeSelf);
        Assert.False(Objet("Porte_Finale").activeSelf);
        Assert.Equal("4", Texte("Info_Objectif"));
        Assert.False(Composant<Rewind_Enregistreur>("Rewind_Manager").EnCourRewind);
    }
}
