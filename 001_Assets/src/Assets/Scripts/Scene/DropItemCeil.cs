/*
 * A grid cell with two integer coordinates and a list of drop item ids.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Scene
{
    public class DropItemCeil
    {
        public Int32 x;
        public Int32 y;
        public List<Int32> dropItem = new List<Int32>();
    }
}
