/*
 * Maps each Layer value to one container GameObject so that other code can parent objects by
 * layer. Layers must be registered through InitLayer before AddItemToLayer or GetLayer can use
 * them.
 */
using System.Collections.Generic;
using lib.singleton;
using UnityEngine;

namespace lib.view{
    /**
     * 层级的共用管理器
     */
    public class LayerManager : Singleton<LayerManager>{

        private Dictionary<Layer, GameObject> mLayerDic = new Dictionary<Layer, GameObject>();

        /**
         * 注册层
         */ 
        public void InitLayer(Layer _layer, GameObject _container){
            if(mLayerDic.ContainsKey(_layer)){
                // A second registration replaces the first container and logs an error.
                mLayerDic[_layer] = _container;
                Debug.LogError("Layer重复获得" + _layer);
            }
            else{
                mLayerDic.Add(_layer, _container);
            }

        }

        /**
         * 添加进层
         */ 
        public void AddItemToLayer(GameObject _obj, Layer _layer, bool _resetPos = true){
            if (mLayerDic.ContainsKey(_layer))
            {
                AddItemToParent(_obj, mLayerDic[_layer].transform, _resetPos); 
            }
            else
            {
                Debug.LogError("需要添加到的Layer不存在:" + _layer);
            }
        }

        public void AddItemToParent(GameObject _obj, Transform _parent, bool _resetPos = true) {
            _obj.transform.SetParent(_parent);
            // By default the object sits at its new parent's origin with no rotation; passing
            // false keeps its old local transform values.
            if (_resetPos)
            {
                _obj.transform.localPosition = Vector3.zero;
                _obj.transform.localRotation = Quaternion.identity;
            }
        }

        /**
         * 获得层
         */ 
        public GameObject GetLayer(Layer _layer){
            if(mLayerDic.ContainsKey(_layer)){
                return mLayerDic[_layer];
            }
            // Callers that read .transform straight from this result need the layer registered
            // first.
            return null;
        }
    }
}
