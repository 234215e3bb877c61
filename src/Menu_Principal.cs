/*
 * Drives the main menu. Awake sets a hidden software cursor, starts music track 0 through the
 * tagged sound manager, finds the level-info manager and selects the start button. Each Ouvrir_
 * method clears the UI selection, tweens the camera to one entry of Position_Camera and selects
 * that screen's first button. Volume, vibration and menu-sound calls are passed on to the sound
 * manager, and Lancer_Jeu records the chosen level before loading it. The first-time path plays a
 * longer camera intro, then shows the cursor and the main buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Menu_Principal : MonoBehaviour
{
    public Rewind_Sound_Manager Sound_Manager;
    public Rewind_Information_Niveau Info_Niv;

    [Header("Gestion Menu")]
    public GameObject Menu_Main;
    [Header("Gestion Menu")]
    public GameObject Menu_Credit;
    [Header("Gestion Menu")]
    public GameObject Menu_Option;
    [Header("Gestion Menu")]
    public GameObject Menu_ListeNiveau;
    [Space(10)]
    public GameObject Debut_PB;
    [Space(10)]
    public GameObject Main_PB;
    [Space (10)]
    public GameObject Credit_PB;
    [Space(10)]
    public GameObject Option_PB;
    [Space(10)]
    public GameObject ListeNiv_PB;
    [Space(10)]
    public Texture2D Viseur_Souris;
    [Header("Gestion Cemra")]
    public GameObject Camera;
    public GameObject[] Position_Camera;

    private void Awake()
    {
        #region Viseru Prince Charmant
        // The hotspot at Vector2.zero puts the click point at the texture's top-left corner. The
        // cursor stays hidden until the first-time intro sets Cursor.visible back to true.
        Cursor.SetCursor(Viseur_Souris, Vector2.zero, CursorMode.ForceSoftware);
        Cursor.visible = false;
        #endregion
        #region Sound Manager
        Sound_Manager = GameObject.FindGameObjectWithTag("Sound_Manager").GetComponent<Rewind_Sound_Manager>();
        // Track 0 is the menu music; Niveau_Intermediaire starts its own track number in the same
        // way.
        Sound_Manager.Demarrer_Musique(0);
        #endregion
        #region Information_niiveau
        Info_Niv = GameObject.FindGameObjectWithTag("Info_Manager").GetComponent<Rewind_Information_Niveau>();

        #endregion
        Ouvrir_Debut();
    }

    #region Fonctions Menu

    public void Ouvrir_Debut()
    {
        // Clearing the selection first makes the next SetSelectedGameObject apply a fresh
        // selection, even when the same button was already selected.
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(Debut_PB);
    }

    public void Ouvrir_Principale()
    {
        EventSystem.current.SetSelectedGameObject(null);
        Changer_Position_Camera(0);
        EventSystem.current.SetSelectedGameObject(Main_PB);
    }

    public void Ouvrir_Option()
    {
        EventSystem.current.SetSelectedGameObject(null);
        Changer_Position_Camera(1);
        EventSystem.current.SetSelectedGameObject(Option_PB);
    }

    public void Ouvrir_Credit()
    {
        EventSystem.current.SetSelectedGameObject(null);
        Changer_Position_Camera(2);
        EventSystem.current.SetSelectedGameObject(Credit_PB);
    }

    public void Ouvrir_ListeNiveau()
    {
        EventSystem.current.SetSelectedGameObject(null);
        Changer_Position_Camera(3);
        EventSystem.current.SetSelectedGameObject(ListeNiv_PB);
    }

    /// <summary>
    /// Indices used by the callers are 0 main, 1 options, 2 credits, 3 level list and 4 intro
    /// start. Join makes the rotation run at the same time as the move, both over 0.75 seconds. An
    /// index outside Position_Camera throws.
    /// </summary>
    public void Changer_Position_Camera(int Numero_Position)
    {

        Sequence Mouvement_Camera = DOTween.Sequence();
        Mouvement_Camera.Append(Camera.transform.DOMove(Position_Camera[Numero_Position].transform.position, 0.75f));
        Mouvement_Camera.Join(Camera.transform.DORotate(Position_Camera[Numero_Position].transform.eulerAngles, 0.75f));
    }


    #endregion

    public void Lancer_Jeu(string Niveau_Charger)
    {
        // The info manager gets the level name first, so it already holds it when the scene of
        // that same name is loaded.
        Info_Niv.Niveau_A_Lancer(Niveau_Charger);
        SceneManager.LoadScene(Niveau_Charger);

    }

    public void Quitter_Jeu()
    {
        Debug.Log("Quit");
        Application.Quit();
    }

    #region Changer Options
    public void Volume_Musique(float Volume)
    {
        // Volume_Musique and Volume_Effet both call Changer_Volume_Musique; the bool picks music
        // (true) or effects (false).
        Sound_Manager.Changer_Volume_Musique(Volume,true);
    }

    public void Volume_Effet(float Volume)
    {
        Sound_Manager.Changer_Volume_Musique(Volume, false);
    }

    public void Act_Vibration(bool Changer)
    {
        Sound_Manager.Manette_Vibre(Changer);
    }
    #endregion
    #region Bruitage menu
    public void Bruitage_Icone(int num_son)
    {
        Sound_Manager.Menu_Son(num_son);

    }
    #endregion
    #region First fois
    public void Lancement_First_Princ()
    {
        // Menu entry point for the first-time intro, so a UI button can start the coroutine.
        StartCoroutine(Ouvrir_Principale_First_Time());
    }

    /// <summary>
    /// The camera moves and rotates toward position 4 over 4 seconds, and the wait of 5 seconds
    /// leaves one extra second. Then the ambient light turns black, the camera is placed at
    /// position 0, Main_PB is selected and the cursor is shown.
    /// </summary>
    IEnumerator Ouvrir_Principale_First_Time()
    {
        // The selection is cleared for the whole intro, so no button responds until Main_PB is
        // selected at the end.
        EventSystem.current.SetSelectedGameObject(null);
        Sequence Mouvement_Camera = DOTween.Sequence();
        Mouvement_Camera.Append(Camera.transform.DOMove(Position_Camera[4].transform.position, 4));
        Mouvement_Camera.Join(Camera.transform.DORotate(Position_Camera[4].transform.eulerAngles, 4));
        yield return new WaitForSeconds(5);
        RenderSettings.ambientLight = Color.black;
        Mouvement_Camera.Append(Camera.transform.DOMove(Position_Camera[0].transform.position, 0));
        Mouvement_Camera.Join(Camera.transform.DORotate(Position_Camera[0].transform.eulerAngles, 0));
        EventSystem.current.SetSelectedGameObject(Main_PB);
        Cursor.visible = true;
    }
    #endregion
}
