/*
 * When enabled, sets this object's Slider to the volume of the tagged sound manager's AudioMusique
 * or AudioBruitage, as chosen by Musique.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu_Volume_ : MonoBehaviour
{
    public bool Musique; //true ==> Musique / false ==> Effet
    [HideInInspector]
    public Rewind_Sound_Manager Sound_Manager;

    private void OnEnable()// a chaque inspection
    {
        Sound_Manager = GameObject.FindGameObjectWithTag("Sound_Manager").GetComponent<Rewind_Sound_Manager>();
        if (Musique == true)
        {
            // Setting Slider.value fires the slider's onValueChanged if the value differs, so any
            // listener runs with the stored volume.
            gameObject.GetComponent<Slider>().value = Sound_Manager.AudioMusique.volume;
        }
        else
        {
            gameObject.GetComponent<Slider>().value = Sound_Manager.AudioBruitage.volume;
        }
    }
}
