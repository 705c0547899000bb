/*
 * Plain data classes for map content read through XmlSerializer: obstacles, spawn and item points,
 * rising objects, gears, and the path points with neighbour lists that MapGridMgr turns into its
 * grid graph. Fields marked XmlIgnore are runtime-only and are filled by BlockVo.Init rather than
 * read from the data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

namespace Assets.Scripts.Scene.Vo
{
    public class CeilIndex
    {
        public int x;
        public int y;
        public CeilIndex(int _x, int _y)
        {
            x = _x;
            y = _y;
        }
    }

    //点
    public class PointVo
    {
        public float posX;
        public float posY;
    }

    //障碍
    public class BlockVo:PointVo
    {
        public int type;//block类型，目前只有1，代表长方形。
        public float sizeX;
        public float sizeY;
        public float angle;

        //用来显示
        [XmlIgnore]
        public Vector2 x_axis;
        [XmlIgnore]
        public Vector2 y_axis;
        [XmlIgnore]
        public int id;

        [XmlIgnore]
        public List<CeilIndex> ceils = new List<CeilIndex>();

        /// <summary>
        /// Shared by all blocks; ids start at 1.
        /// </summary>
        private static int gid = 1;

        /// <summary>
        /// Turns the angle from degrees into the block's local axes. x_axis is the unit vector
        /// (cos, sin), and y_axis is that vector turned 90 degrees counterclockwise; for angle 90,
        /// x_axis is (0, 1) and y_axis is (-1, 0). Each call also takes the next id from the shared
        /// counter, so calling it twice gives a block a new id.
        /// </summary>
        public void Init()
        {
            var r = (Mathf.PI * angle) / 180;
            x_axis.x = Mathf.Cos(r);
            x_axis.y = Mathf.Sin(r);
            y_axis.x = -x_axis.y;
            y_axis.y = x_axis.x;

            id = gid;
            gid++;
        }
    }
    //可上升物体
    public class UpObjectVo:PointVo
    {
        public float sizeX;
        public float sizeY;
        public float angle;

        public int upObjectId;
        //资源
        public string resName;
    }
    //机关
    public class GearVo : PointVo
    {
        public string type;

        public float sizeX;
        public float sizeY;
        public float angle;

        //参数
        public string argsName;
        public string argsType;//支持int String UserData(包含在value中的pair)，float， bool
        public string argsValue;
    }
    //升降物
    public class UpObjectControlGearVo : GearVo
    {
        public int controlType;//升或降
        public int targetUpObjectId;
    }

    //路径点
    public class PathNearPoint
    {
        public int index;
        public float distance;

        /// <summary>
        /// Sorts ascending by distance; InitGrid uses it to keep the 8 nearest neighbours.
        /// </summary>
        public static int Compare(PathNearPoint _p1,PathNearPoint _p2)
        {
            if (_p1.distance > _p2.distance)
            {
                return 1;
            }
            else if (_p1.distance < _p2.distance)
            {
                return -1;
            }
            return 0;
        }
    }

    public class PathPoint : PointVo
    {
        /// <summary>
        /// MapGridMgr uses this as the grid key, and the index values in listPathNearPoint refer to
        /// other path points by this number.
        /// </summary>
        public int index;
        public List<PathNearPoint> listPathNearPoint;
    }

    //地图数据
    public class MapVo
    {
        public string mapName;
        public float mapSizeX;
        public float mapSizeY;

        public List<BlockVo> listBlock;
        public List<PointVo> listMonsterPoint;
        public List<PointVo> listHpPoint;
        public List<PointVo> listPropPoint;
        public List<PointVo> listTeleportPoint;
        public List<PointVo> listPlayerPoint;
        public List<PointVo> listShopPoint;
        public List<PointVo> listBatteryPoint;
        public List<UpObjectVo> listUpObject;
        public List<GearVo> listGear;
        public List<PathPoint> listPathPoint;
    }
}
