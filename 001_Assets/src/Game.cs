/*
 * Keeps one hidden-by-default container GameObject named "Game" that holds every singleton as a
 * component on that object. Each singleton is stored in a map keyed by its full type name. The map
 * lives on the Game component and is reached through static fields. GetInstance builds the
 * container, its inactive "Hide" child and the Game component on first use, and it adds other
 * components on demand. RemoveInstance destroys a single component. OnApplicationQuit tears down
 * the whole container.
 */
using System;
using System.Collections.Generic;


using UnityEngine;

/**
 * 单键基类
 */
public class Game : MonoBehaviour {
    
	public static Game instance
	{
		get
		{
			return GetInstance<Game>();
		}
	}


    /// <summary>
    /// Inactive child of the container placed at x = 10000; objects parented here stop rendering
    /// without being destroyed.
    /// </summary>
    private static GameObject s_hide = null;


    /**
     * 隐藏一个物体
     */
    public static void HideGameObject(GameObject _gameObject)
    {
        if (s_hide == null)
        {
            // Reading Game.instance runs GetInstance<Game>, which creates s_hide as a side effect.
            var instance = Game.instance;
        }
        if (_gameObject != null)
        {
            _gameObject.transform.SetParent(s_hide.transform);
            _gameObject.transform.position = Vector3.zero;
        }
    }

    /**
     * 类型-（GameObject）1对1
     * <类型，GameObject> mSingletonMap 而该类的GameObject关联此mSingletonMap
     */
    private Dictionary<string, System.Object> mSingletonMap = new Dictionary<string, System.Object>();
    private static string s_Name = "Game";
    private static Game s_instance = null;
    private static GameObject s_Container = null;
    /// <summary>
    /// Set only in OnApplicationQuit, so other code can tell that the singletons are being torn
    /// down.
    /// </summary>
    private static bool s_IsDestroying = false;
    private static Dictionary<string, System.Object> s_singletonMap;

    public static bool IsDestroying
    {
        get
        {
            return Game.s_IsDestroying;
        }
    }
    /// <summary>
    /// 单件容器，所有创建的单件可以全挂在此容器下
    /// </summary>
    /// <returns> 单件容器</returns>
    private static Dictionary<string, System.Object> GetSingletonMap()
    {
        if (s_instance == null)
        {
            return null;
        }
        return s_instance.mSingletonMap;
    }

    /// <summary>
    /// 判断当前类名为 T 的单件是否已经被创建
    /// </summary>
    /// <typeparam name="T">类的类型</typeparam>
    /// <returns>当前类名为 T 的单件是否已经被创建</returns>
    public static bool IsCreatedInstance<T>() {
        // Returns false until the container and Game component exist, even if the type would
        // otherwise be known.
        string className = typeof(T).ToString();
        if (Game.s_Container == null || Game.s_instance == null)
        {
            return false;
        }
        if (GetSingletonMap().ContainsKey(className))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 创建类名为 T 的单件，并返回
    /// </summary>
    /// <typeparam name="T">类的类型</typeparam>
    /// <returns>单件</returns>
    public static T GetInstance<T>() where T : MonoBehaviour
    {
        // Keys are full type names, so asking for Game itself finds the entry registered below and
        // returns s_instance without adding a second component.
        string className = typeof(T).ToString();
        string gameClassName = typeof(Game).ToString();

        //如果Container为空，新建
        if (Game.s_Container == null)
        {
            Debug.Log("Create Singleton.");

            s_Container = new GameObject();
            s_Container.name = s_Name;

            //一个隐藏节点，做显示过渡用，比如使用的历史头像显示
            s_hide = new GameObject();
            s_hide.name = "Hide";
            s_hide.transform.parent = s_Container.transform;
            s_hide.transform.position = new Vector3(10000, 0, 0);
            s_hide.SetActive(false);

            s_instance = null;
        }

        s_singletonMap = GetSingletonMap();

        //如果单件类的实例为空
        if (s_instance == null)
        {
            // A fresh container never has a Game component, so this lookup finds one only when
            // s_instance was cleared while the container survived.
            s_instance = s_Container.GetComponent<Game>();

            //从容器中移除其类

            if (s_singletonMap != null && s_singletonMap.ContainsKey(gameClassName))
            {
                // Drops the stale Game entry from the old map before the new instance registers
                // itself.
                s_singletonMap.Remove(gameClassName);
            }


            //如果该容器中没有 单件类的实例
            if (s_instance == null)
            {
                s_instance = s_Container.AddComponent<Game>();
            }
            s_singletonMap = s_instance.mSingletonMap;
            s_singletonMap.Add(gameClassName, s_instance);
        }

        if (!s_singletonMap.ContainsKey(className))
        {
            // Example: the first GetInstance<LayerManager>() adds a LayerManager component to the
            // container, and later calls return that same component from the map.
            s_singletonMap.Add(className, s_Container.AddComponent<T>());
        }
        return (T)(s_singletonMap[className]);
    }

    /**
    * 之前写的是单向的，只能创建不能删除
    * 优化该删除Instance，游戏中有销毁的可能
    */
    public void RemoveInstance<T>() where T : MonoBehaviour
    {
        string className = typeof(T).ToString();
        s_singletonMap = GetSingletonMap();

        if (Game.s_Container != null && s_singletonMap.ContainsKey(className))
        {
            // Destroys only the component; the container and the other singletons on it stay.
            UnityEngine.Object.Destroy((UnityEngine.Object)s_singletonMap[className]);
            s_singletonMap.Remove(className);
            Debug.LogWarning("Singleton REMOVE! (" + className + ")");
        }
    }

    //────────────────────────────────
    void Awake()
    {
        // Keeps the container, with every singleton on it, alive across scene loads.
        UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
    }
     
    void Start(){
    }

    void Update()
    {
    }

    void OnApplicationQuit()
    {
        if (Game.s_Container != null)
        {
            // Static fields are cleared after the container is destroyed, so a later GetInstance
            // would build a new container.
            mSingletonMap = null;
            UnityEngine.Object.Destroy(s_Container);
            s_Container = null;
            s_singletonMap = null;
            s_IsDestroying = true;
        }
    }
}
