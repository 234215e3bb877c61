/*
 * Serializable snapshot of a player: a position and an angle vector plus three integers
 * (_NombreBalles, _ArmeDistance, _ArmeCAC), all copied from the constructor arguments in order.
 */
using UnityEngine;

[System.Serializable]
public class Information_Personnage
{
    public Vector3 _PositionJoueur;
    public Vector3 _AngleJoueur;
    public int _NombreBalles;
    public int _ArmeDistance;
    public int _ArmeCAC;

    public Information_Personnage(Vector3 PositionJoueur, Vector3 AngleJoueur, int NombreBalles, int ArmeDistance, int ArmeCAC)
    {
        _PositionJoueur = PositionJoueur;
        _AngleJoueur = AngleJoueur;
        _NombreBalles = NombreBalles;
        _ArmeDistance = ArmeDistance;
        _ArmeCAC = ArmeCAC;
    }
}
