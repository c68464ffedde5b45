/*
 * An empty PropertyAttribute subclass that carries no data of its own.
 */
using UnityEngine;

// Custom Attribute
public class EnumFlagsAttribute : PropertyAttribute
{
    public EnumFlagsAttribute() { }
}
