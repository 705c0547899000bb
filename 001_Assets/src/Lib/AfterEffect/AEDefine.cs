/*
 * Holds the name string for the gray screen post effect.
 */
using UnityEngine;

namespace Lib.AfterEffect
{
    public class AEDefine
    {
        public const string GrayEffect = "GrayEffect";
    }
}
