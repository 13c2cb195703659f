/*
 * Flags for allowed movement axes; Both is Horizontal and Vertical combined (1 | 2 = 3).
 */
using System;
using UnityEngine;

namespace CnControls
{
    [Flags]
    public enum ControlMovementDirection
    {
        Horizontal = 1,
        Vertical = 2,
        Both = 3
    }
}
