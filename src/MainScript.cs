/*
 * Holds two static integers, shared by the whole program rather than per instance.
 */
using UnityEngine;

public class MainScript : MonoBehaviour
{
	public static int curLevel;
	public static int curLang;
}
