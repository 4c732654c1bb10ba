/*
 * An empty MonoBehaviour with no members.
 */
using UnityEngine;

namespace SydaTia.Game {

public class Element : MonoBehaviour
{
}
}
