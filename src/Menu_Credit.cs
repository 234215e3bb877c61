using TMPro;
using UnityEngine;

public class Menu_Credit : MonoBehaviour
{

    public TextMeshProUGUI Texte_Credit;
    public int Numero_Texte = 23;// ne pas toucher
    public char Delimitateur_1 = '!';// ne pas toucher
    public char Delimitateur_2 = '/';// ne pas toucher

    [Header("Ne pas remplir")]
    private Rewind_Texte_Manager Txt_Manager ;
    private string Texte_Total;
    private string[] Texte_Theme;
    private string[] Texte_Ty;
    private string Liste_Ty;
    public string[] Texte_Ms;
    private string Liste_Ms;
    private void Awake()
    {
        Txt_Manager = GameObject.FindGameObjectWithTag("Texte_Manager").GetComponent<Rewind_Texte_Manager>();
        Texte_Total = Txt_Manager.Donne_Mon_Texte(Numero_Texte);// recupere tout le texte pour la page credit
        Texte_Theme = Texte_Total.Split(Delimitateur_1);// coupe le texte en une partie QQchose : votre noms: En le coupant 1e partie QQCHose 2eme partie: votre nom 
        Texte_Ty = Texte_Theme[0].Split(Delimitateur_2);//coup la premiere partie du premeir split (texte  forme : QQchoe: un nom / un nome / un nom)
        Texte_Ms = Texte_Theme[1].Split(Delimitateur_2);//coup la SEcond partie du premeir split (texte  forme : QQchoe: un nom / un nome / un nom)

        int i = 0;//fait defile les atribution
        foreach (string item in Texte_Ty)//fait defile la liste
        {
            if (i != 0)//si cest pas la premeire element
            {
                Liste_Ty = Liste_Ty + "\n" + Texte_Ty[i];// on met a la vuile le texte et on saute une ligne et on ajoute le texte
            }
            
            i++;//on passe a la suivante
        }

         i = 0;//fait defile les atribution
        foreach (string item in Texte_Ms)//fait defile la liste
        {
            if (i != 0)//si cest pas la premeire element
            {
                Liste_Ms = Liste_Ms + "\n" + Texte_Ms[i];// on met a la vuile le texte et on saute une ligne et on ajoute le texte
            }
            
            i++;//on passe a la suivante
        }
        Texte_Credit.SetText("<i> <size=60>" + Texte_Ty[0] + "</size></i>" + Liste_Ty + "\n<i> <size=60>\n" + Texte_Ms[0] + "</size> </i>" + Liste_Ms);

    }
}
