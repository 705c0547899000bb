/*
 * Pairs a resource path with its list of bullet effect entries; holds data only.
 */
using System.Collections.Generic;
using Lib.Fight.action;
using lib.exportConfig;
using lib.config;
using Lib.Define;

namespace Lib.Fight.Data.EffectXml
{
    public class BulletPrefabXml
    {
        public string resPath;
        public List<BulletEffectXml> bulletEffects;
    }
}
