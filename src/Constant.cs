/*
 * Shared static state: APP_MODE picks video or model mode, starting in model, and two flags track
 * toggles.
 */
using UnityEngine;

public class Constant : MonoBehaviour {
    public const int MODE_VIDEO = 0;
    public const int MODE_MODEL = 1;

    public static int APP_MODE = MODE_MODEL;

    public static bool FLAG_MACHINE;
    public static bool FLAG_TUTORIAL;
}
