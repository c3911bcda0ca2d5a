/*
 * Serializable holder for integer position, rotation and scale values, plus a factor and a display
 * flag; scale defaults to 10000 per axis.
 */
using UnityEngine;

[System.Serializable]
public class EnvMoveData
{
    public int posx;
    public int posy;
    public int posz;
    public int rotx;
    public int roty;
    public int rotz;
    public int scalex = 1 * 10000;
    public int scaley = 1 * 10000;
    public int scalez = 1 * 10000;

    [SerializeField]
    public int factor = 100;

    public bool display = true;
}
