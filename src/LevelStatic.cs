/*
 * Static fields keep their values across scene loads; the class holds no instance state.
 */
using UnityEngine;

public class LevelStatic : MonoBehaviour
{
    public static int level;
    public static int stage;
    public static int menulevel;
    public static int cutlevel;
}
