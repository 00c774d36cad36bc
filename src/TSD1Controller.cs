/*
 * Declares a MonoBehaviour component that has no fields and no message methods.
 */
using UnityEngine;

public class TSD1Controller : MonoBehaviour
{
}
