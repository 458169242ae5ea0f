/*
 * Declares a component with no members, so it acts only by being present on a GameObject.
 */
using UnityEngine;

public class Delimiter : MonoBehaviour
{
}
