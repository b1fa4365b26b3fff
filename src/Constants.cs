/*
 * Holds one shared float constant, CellsOffset, fixed at 2.
 */
using UnityEngine;

public class Constants
{
    public const float CellsOffset = 2f;
}
