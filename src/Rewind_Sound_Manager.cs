using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;


public class Rewind_Sound_Manager : MonoBehaviour
{
    //script qui manage tout l'audio du jeu

    //Le mixer principal qui permet de tout controler via le menú options 
    [Header("Mixeur_Audio")]
    public AudioMixer Main_Mixeur;

    //Les musiques 
    [Header("Les musiques  sons")]
    public AudioSource AudioMusique;
    public AudioClip[] Musiquas;
    public int Musique_En_Cours;

    //Le bruitage / Attention les sons (c'est différents)
    [Space, Header("Les  bruitage")]
    public AudioSource AudioBruitage;
    //Les sons pour l'onomatopé du rewind 
    public AudioClip[] Son_Recharge_Rewind;
    public AudioClip Son_Rewind;
    //Les sons du joueur 
    public AudioClip[] Joueur_Son_CAC;
    public AudioClip Joueur_Son_Tire;
    public AudioClip Joueur_Son_Arme_Vide;
    public AudioClip[] Joueur_Son_Pouvoir;
    //Les sons de tir 
    public AudioClip[] Ennemie_Tire;
    //Les sons pour l'ascenseur
    public AudioClip[] Son_Ascens;
    //Sons pour les objets
    public AudioClip[] Son_Objet;
    //Sons pour les menu
    public AudioClip[] Son_Menu;

    //Autres
    [Header("Autres")]
    public bool Vibration_Manette = false;

    private IEnumerator AttenuaSon;

    // Start is called before the first frame update
    void Awake()
    {

        //ON EFFECTUE CES OPERATIONS
        // pour que les sons fonctionnent sur plusieurs scènes

        //On vérifie s'il y a un autre Singleton dedans si oui ba on le détruit 
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }

        //Dont Destroy On Load pour pouvoir le garder entre les scènes
        DontDestroyOnLoad(gameObject);


    }

    //Fonction pour changer le volume depuis le menu pause ou option 
    public void Changer_Volume_Musique(float Volume, bool Musique)
    {
        if (Musique == true)
        {
            AudioMusique.volume = Volume;
        }
        else
        {
            AudioBruitage.volume = Volume;
        }

    }

    //Stopper la musique
    public void Stopper_Tout_Son()
    {
        AudioMusique.Stop();
        AudioBruitage.Stop();
    }

    //méthode par paramètre pour faire de la musique dans le jeu (on a besoin d'un son différent entre gamelay et menu)
    public void Demarrer_Musique(int Numero_Zik)
    {
        if (Numero_Zik == Musique_En_Cours)
        {
            if (AudioMusique.isPlaying == false)
            {
                AudioMusique.clip = Musiquas[Numero_Zik];
                AudioMusique.Play();
            }

        }
        else
        {
            AudioMusique.clip = Musiquas[Numero_Zik];
            AudioMusique.Play();
            Musique_En_Cours = Numero_Zik;
        }

    }

    //Fonction pour mettre pause  ou enlever pause 
    public void Musique_Pause()
    {
        AudioMusique.Pause();
    }
    public void Musique_Reprendre()
    {
        AudioMusique.Play();
    }

    //Des fonctions pour faire des sons spéciaux 
    //Sons pour le rewind 

    public void Recharge_Rewind(int Numero_Son)
    {
        //random pour pitch
        float Pitch = Random.Range(0.8f, 1.2f);
        //on mets le son 
        AudioBruitage.pitch = Pitch;
        AudioBruitage.PlayOneShot(Son_Recharge_Rewind[Numero_Son]);
    }

    public void Son_Pendant_Rewind()
    {
        float Pitch = Random.Range(0.8f, 1.2f);
        //on mets le son 
        AudioBruitage.pitch = Pitch;
        AudioBruitage.PlayOneShot(Son_Rewind);
    }

    public void Attenuation_Son_Rewind()
    {
        AudioMusique.GetComponent<AudioLowPassFilter>().enabled = true;
        AudioBruitage.GetComponent<AudioLowPassFilter>().enabled = true;
    }

    //Fonction à appeler à la fin du Rewind 
    public void Stop_AttenuaSon()
    {
        AudioMusique.GetComponent<AudioLowPassFilter>().enabled = false;
        AudioBruitage.GetComponent<AudioLowPassFilter>().enabled = false;
    }


    //G essayé de mettre une coroutine mais ça marche pas mais j'ai passé beaucoup de temps surtout pour rien 
    //Donc je la laisse mais c'est mort - du coup on vas utilisé des calculs en direct dans le time manager 
    IEnumerator Coco_Attenuation_Son_Rewind(float Temps_Rewind)
    {
        yield break;
    }

    //Sons du joueur
    //Pour le CAC
    public void Joueur_Cac_Son(int Action_)
    {
        //random pour pitch
        float Pitch = Random.Range(0.8f, 1.2f);
        //on mets le son 
        AudioBruitage.pitch = Pitch;
        AudioBruitage.PlayOneShot(Joueur_Son_CAC[Action_]);
    }

    //Pour le Tir 
    public void Joueur_Tire_Son(bool Munition)
    {
        //random pour pitch
        float Pitch = Random.Range(0.8f, 1.2f);
        //on mets le son 
        AudioBruitage.pitch = Pitch;
        if (Munition == true)
        {
            AudioBruitage.PlayOneShot(Joueur_Son_Tire);
        }
        else
        {
            AudioBruitage.PlayOneShot(Joueur_Son_Arme_Vide);

        }
    }

    public void Joueur_Pouvoir_Son(int Num)
    {
        float Pitch = Random.Range(0.9f, 1.1f);
        AudioBruitage.pitch = Pitch;
        AudioBruitage.PlayOneShot(Joueur_Son_Pouvoir[Num]);
    }

    public void Ennemie_Son_Tire(int Numero_Arme)
    {
        //random pour pitch
        float Pitch = Random.Range(0.8f, 1.2f);
        AudioBruitage.pitch = Pitch;
        AudioBruitage.PlayOneShot(Ennemie_Tire[Numero_Arme]);
    }

    public void Faire_Son_Objet(int Numero_Objet)
    {
        //random pour pitch
        float Pitch = Random.Range(0.8f, 1.2f);
        AudioBruitage.pitch = Pitch;
        AudioBruitage.PlayOneShot(Son_Objet[Numero_Objet]);
    }


    //ascenseur 
    public void Ascenseur_Son(bool Ouverture)
    {
        float Pitch = Random.Range(0.8f, 1.2f);
        AudioBruitage.pitch = Pitch;
        if (Ouverture == true)
        {
            AudioBruitage.PlayOneShot(Son_Ascens[0]);
        }
        else
        {
            AudioBruitage.PlayOneShot(Son_Ascens[1]);
        }
    }

    //menu 
    public void Menu_Son(int Num_son)
    {
        AudioBruitage.PlayOneShot(Son_Menu[Num_son]);
    }


    //Appeler par le manager d'informations/sauvegardes 
    //Fonction qui permet de jouer sur le son entre les niveaux 
    //Phase 2=SFX sortie
    public void Inter_Niveau(int Phase)
    {
        if (Phase == 2)
        {
            Stopper_Tout_Son();
            AudioBruitage.PlayOneShot(Son_Ascens[3]);
        }
    }

    //Fonction de vibration de la manette 
    //Appelé par le script Joueur et plus bas 
    
     public void Manette_Vibre(bool Vibre)
    {
        Vibration_Manette = Vibre;
    }







}
