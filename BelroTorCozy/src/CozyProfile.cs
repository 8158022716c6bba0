/*
 * Declares an empty PropertyAttribute subclass that adds no fields or behavior of its own.
 */
using UnityEngine;

namespace BelroTor.Cozy
{
    public class CozyProfile : PropertyAttribute
    {
    }
}
