/*
 * Holds one recorded enemy snapshot: position, Euler angles, an alive flag, the AI's
 * Point_Ronde_Enc index, and its player-detection flag and position. Each field is copied from the
 * constructor arguments in the order given.
 */
using UnityEngine;

[System.Serializable]
public class Information_Ennemie
{
    public Vector3 _PositionEnnemie;
    public Vector3 _AngleEnnemie;
    public bool _VivantEnnemie;
    public int _Point_Ronde_Ennemie;
    public bool _A_Detecte;
    public Vector3 _Position_Detection;

    public Information_Ennemie(Vector3 PositionEnnemie, Vector3 AngleEnnemie, bool VivantEnnemie, int Point_Ronde_Ennemie, bool A_Detecte, Vector3 Position_Detection)
    {
        _PositionEnnemie = PositionEnnemie;
        _AngleEnnemie = AngleEnnemie;
        _VivantEnnemie = VivantEnnemie;
        _Point_Ronde_Ennemie = Point_Ronde_Ennemie;
        _A_Detecte = A_Detecte;
        _Position_Detection = Position_Detection;
    }
}
