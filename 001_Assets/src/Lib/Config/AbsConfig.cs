/*
 * Base for config entries that are filled from a node and keyed by an int.
 */
using UnityEngine;
using lib.config.configNode;

namespace lib.config
{
	public abstract class AbsConfig : IConfig 
    {
        public abstract void ReadOneNode(IConfigNode _node);
        public abstract int GetKey();

	}
}
