/*
 * Declares DesignEditor, an empty class with no members.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class DesignEditor
    {
    }
}
