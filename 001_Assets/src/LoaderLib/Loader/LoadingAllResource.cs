/*
 * Sets up resource loading when this component wakes: it gets the ResMgr singleton, makes sure a
 * BinLoadControler exists on the same GameObject, and passes it on with the serialized CDN server
 * and the language.
 */
using LoaderLib.Loader;
using UnityEngine;

namespace LoaderLib.Loader
{
    public class LoadingAllResource : MonoBehaviour {

        [SerializeField]
        private string m_cdnServer;
        private string m_language = "ZH_CN";

        private ResMgr m_resourceMgr;
        private BinLoadControler m_binLoadController;

        private AssetBundleManifest m_manifest;

        void Awake()
        {
            m_resourceMgr = ResMgr.instance;
            m_binLoadController = this.gameObject.GetComponent<BinLoadControler>();
            // Reuses an existing loader component so that a second one is never added to the same
            // GameObject.
            if(m_binLoadController == null)
            {
                m_binLoadController = this.gameObject.AddComponent<BinLoadControler>();
            }
            m_resourceMgr.InitBin(m_binLoadController, ResLoadType.WWWLOAD, 3, 3);
            m_resourceMgr.InitVer(m_cdnServer, m_language);
        }
    }
}
