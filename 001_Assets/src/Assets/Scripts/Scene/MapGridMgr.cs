/*
 * Builds a navigation graph of map grids from the path points in MapDataMgr's map data, then
 * answers spatial queries on it. The queries are which grid holds a position, the nearest
 * reachable grid, a range-limited shortest-distance search and a path between two points. InitGrid
 * must run before any query, because GetGrid and the searches scan mGridMap and GetEmptyGridPos
 * reads mPlayerBornPos. Grids also list the players, enemies and drop items inside them, and the
 * change-position methods keep those lists in step. Clear drops everything, including the position
 * cache, and rebuilds from the current map data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using lib.singleton;
using lib.Manager;
using UnityEngine;
using myDebug;
using lib.config;
using lib.exportConfig;
using Assets.Scripts.Scene.Vo;
using Lib.Role;

namespace Assets.Scripts.Scene
{
    public class MapGridMgr:Singleton<MapGridMgr>
    {
        /// <summary>
        /// A point counts as inside a grid when it lies within 7 units of the grid center, and the
        /// debug views draw each grid as a circle of this radius.
        /// </summary>
        private const float GridRange = 7;
        private List<MapGrid> mGridMap;
        private List<MapGrid> mPlayerBornPos;

        private Dictionary<int,MapGrid> mMapGridIndex = new Dictionary<int,MapGrid>();

        /// <summary>
        /// Cache of GetGrid results keyed by the truncated integer position. It also stores null
        /// for positions that fall in no grid, so a position outside every grid is scanned only
        /// once, and the cache must be emptied whenever the grids are rebuilt.
        /// </summary>
        private Dictionary<int, MapGrid> mKeyToGridDic = new Dictionary<int, MapGrid>();

        /// <summary>
        /// Runs in two guarded halves, so a second call rebuilds nothing; Clear nulls the lists
        /// first to force a rebuild. The grid half must finish before the spawn half, because the
        /// spawn half resolves positions through GetGrid, which scans mGridMap.
        /// </summary>
        public void InitGrid()
        {
            if (mGridMap == null)
            {
                mGridMap = new List<MapGrid>();
                List<Vo.PathNearPoint> list;
                MapGrid newMapGrid;
                foreach (var point in Singleton<MapDataMgr>.instance.mapData.listPathPoint)
                {
                    newMapGrid = new MapGrid {position = new Vector2(point.posX,point.posY), key=point.index,point = point};
                    // With duplicate indices the first point wins and later ones are logged and
                    // dropped, so every key in mMapGridIndex maps to a grid in mGridMap.
                    if (!mMapGridIndex.ContainsKey(newMapGrid.key))
                    {
                        mGridMap.Add(newMapGrid);
                        mMapGridIndex.Add(newMapGrid.key, newMapGrid);
                    }
                    else
                    {
                        Debug.LogError("MapGrid已经存在！！" + newMapGrid.key);
                    }
                }

                foreach (var grid in mGridMap)
                {
                    list = new List<PathNearPoint>();
                    list.AddRange(grid.point.listPathNearPoint);
                    list.Sort(Vo.PathNearPoint.Compare);
                    // The neighbour list is copied before sorting so the map data's own list keeps
                    // its order. After the ascending sort only the 8 closest survive; a point with
                    // 11 listed neighbours keeps the first 8.
                    if (list.Count > 8)
                    {
                        list.RemoveRange(8,list.Count-8);
                    }
                    foreach (var nearPoint in list)
                    {
                        // Neighbour indices with no grid are skipped, so nearList holds only live
                        // grids; the edge length comes from the map data, not from the two
                        // positions.
                        if (mMapGridIndex.ContainsKey(nearPoint.index))
                        {
                            grid.nearList.Add(new NearListGrid {grid = mMapGridIndex[nearPoint.index],distance = nearPoint.distance});
                        }
                    }
                }
            }

            if (mPlayerBornPos == null)
            {
                //出生点
                mPlayerBornPos = new List<MapGrid>();
                foreach (var point in Singleton<MapDataMgr>.instance.mapData.listPlayerPoint)
                {
                    // Spawn points outside every grid resolve to null and are left out, so
                    // mPlayerBornPos can be shorter than listPlayerPoint.
                    var grid = GetGrid(new Vector2(point.posX,point.posY));
                    if (grid != null)
                    {
                        mPlayerBornPos.Add(grid);
                    }
                }
            }
        }

        /// <summary>
        /// Picks a random spawn grid with no players in it, falling back to any spawn grid when all
        /// are occupied. It returns the grid center, not the configured spawn point.
        /// </summary>
        public Vector2 GetEmptyGridPos()
        {
            List<MapGrid> emptyGrids = new List<MapGrid>();
            foreach (var mapGrid in mPlayerBornPos)
            {
                if (mapGrid.playerList.Count <= 0)
                {
                    emptyGrids.Add(mapGrid);
                }
            }

            MapGrid grid = null;

            if (emptyGrids.Count > 0)
            {
                grid = emptyGrids[lib.utils.RandomUtils.Range(0,emptyGrids.Count)];
            }
            else
            {
                grid = mPlayerBornPos[lib.utils.RandomUtils.Range(0,mPlayerBornPos.Count)];
            }

            return grid.position;
        }


        /// <summary>
        /// The cache must be empty before InitGrid runs again, or GetGrid would hand back grids
        /// from the previous map for the new spawn points.
        /// </summary>
        public void Clear()
        {
            mGridMap = null;
            mPlayerBornPos = null;
            mMapGridIndex.Clear();
            mKeyToGridDic.Clear();
            InitGrid();
        }

        /// <summary>
        /// Returns the first grid in mGridMap whose center lies within GridRange of the truncated
        /// position, which need not be the closest one; returns null when none is in range.
        /// </summary>
        public MapGrid GetGrid(Vector2 _position)
        {
            // The cast truncates toward zero, so 3.9 becomes 3 and -0.5 becomes 0; every position
            // in the same integer cell shares one cached answer, measured from the truncated
            // point.
            int xIndex = (int) _position.x;
            int yIndex = (int) _position.y;
            // Packs both integers into one key with an offset of 100. For example (12.7, -3.2)
            // gives x 12, y -3 and key 112*10000 + 97 = 1120097. Keys stay distinct while y + 100
            // stays between 0 and 9999.
            int key = (xIndex + 100)*10000 + (yIndex + 100);
            if (mKeyToGridDic.ContainsKey(key))
            {
                return mKeyToGridDic[key];
            }

            MapGrid find = null;

            foreach (var mapGrid in mGridMap)
            {
                if (Vector2.Distance(mapGrid.position, new Vector2(xIndex, yIndex)) <= GridRange)
                {
                    find = mapGrid;
                    break;
                }
            }

            mKeyToGridDic.Add(key,find);

            return mKeyToGridDic[key];
        }

        /// <summary>
        /// Keeps a role in the enemy list of exactly the grid stored in its grid field, or in none
        /// when that field is null; nothing changes while the role stays in one grid.
        /// PlayerChangePosition does the same for player lists, using the same field.
        /// </summary>
        public void EnemyChangePosition(IRole _role)
        {
            var grid = GetGrid(_role.position);
            if (_role.grid != grid)
            {
                if (_role.grid != null)
                {
                    _role.grid.enemyList.Remove(_role);
                }
                _role.grid = grid;
                if (_role.grid != null)
                {
                    _role.grid.enemyList.Add(_role);
                }
            }
        }

        public void PlayerChangePosition(IRole _role)
        {
            var grid = GetGrid(_role.position);
            if (_role.grid != grid)
            {
                if (_role.grid != null)
                {
                    _role.grid.playerList.Remove(_role);
                }
                _role.grid = grid;
                if (_role.grid != null)
                {
                    _role.grid.playerList.Add(_role);
                }
            }
        }

        public void AddDropItem(Assets.Lib.Fight.Effect.DropItem _item)
        {
            var grid = GetGrid(_item.position);
            if (_item.grid != grid)
            {
                if (_item.grid != null)
                {
                    _item.grid.dropList.Remove(_item);
                }
                _item.grid = grid;
                if (_item.grid != null)
                {
                    _item.grid.dropList.Add(_item);
                }
            }
        }

        public void RemoveDropItem(Assets.Lib.Fight.Effect.DropItem _item)
        {
            if (_item.grid != null)
            {
                _item.grid.dropList.Remove(_item);
            }
        }

        public void EnemyDestroy(IRole _role)
        {
            if (_role.grid != null)
            {
                _role.grid.enemyList.Remove(_role);
            }
        }

        public bool showSearchArea
        {
            get;
            set;
        }

        /// <summary>
        /// If no grid contains the position, the search starts from the closest grid within 40
        /// units that the block check reports as unblocked. That straight-line distance seeds the
        /// search, so it counts against the range. Returns null when no such grid exists.
        /// </summary>
        public Dictionary<int,MapPath> GetSearchList(Vector2 _pos,float _range)
        {
            var grid = GetGrid(_pos);
            if (grid != null)
            {
                return GetSearchList(grid, _range,0);
            }

            //如果出生在障碍物边缘。则角色出生点不在格子中。
            float nearest = 40f;
            foreach (var mapGrid in mGridMap)
            {
                var distance = Vector2.Distance(mapGrid.position, _pos);
                if (distance < nearest)
                {
                    // Only grids closer than the current best reach the block check, and each
                    // accepted grid lowers the bar for later ones.
                    var data = Singleton<MapDataMgr>.instance.CheckBlockWithCircle(mapGrid.position, _pos, 1f, null, -1);
                    if (!data.isBlock)
                    {
                        nearest = distance;
                        grid = mapGrid;
                    }
                }
            }
            if (grid != null)
            {
                return GetSearchList(grid, _range, nearest);
            }
            return null;
        }

        /// <summary>
        /// 获取目标点附近最近的格子
        /// </summary>
        /// <param name="_pos"></param>
        /// <returns></returns>
        public MapGrid GetNearestGrid(Vector3 _pos)
        {
            var grid = GetGrid(_pos);
            if (grid != null)
            {
                return grid;
            }

            //如果出生在障碍物边缘。则角色出生点不在格子中。
            float nearest = 40f;
            // Fallback candidate: the closest grid within 100 units regardless of blocking, used
            // only when no unblocked grid lies within 40 units. Null is returned when nothing lies
            // within 100 units.
            float nearest2 = 100f;
            MapGrid grid2 = null;
            foreach (var mapGrid in mGridMap)
            {
                var distance = Vector2.Distance(mapGrid.position, (Vector2)_pos);
                if (distance < nearest)
                {
                    var data = Singleton<MapDataMgr>.instance.CheckBlockWithCircle(mapGrid.position, (Vector2)_pos, 1f, null, -1);
                    if (!data.isBlock)
                    {
                        nearest = distance;
                        grid = mapGrid;
                    }
                }
                if (distance < nearest2)
                {
                    grid2 = mapGrid;
                    nearest2 = distance;
                }
            }
            if (grid != null)
            {
                return grid;
            }
            return grid2;
        }

        //获取一个广度优先搜索的列表存根，距离大于_range的格子不会被加入搜索列表，并且最终的列表中亦不会包含
        public Dictionary<int,MapPath> GetSearchList(MapGrid _startGrid, float _range,float _startDistance)
        {
            // Label-correcting search over nearList edges, with searchList used as a FIFO queue. A
            // grid whose stored distance improves is updated in place and queued again, so its
            // neighbours are relaxed with the new value. Example: A lies 5 from the start and B
            // lies 4, with a 0.5 edge from B to A. A is first stored at 5, then reached through B
            // at 4.5, so its entry becomes 4.5 with B as prePath.
            List<MapPath> searchList = new List<MapPath> {new MapPath {grid = _startGrid, prePath = null, distance = _startDistance}};
            Dictionary<int, MapPath> dic = new Dictionary<int, MapPath>();
            dic.Add(searchList[0].grid.key, searchList[0]);
            while (searchList.Count > 0)
            {
                var curPath = searchList[0];
                searchList.RemoveAt(0);
                foreach (var nearListGrid in curPath.grid.nearList)
                {
                    var g = nearListGrid.grid;
                    var len = nearListGrid.distance;
                    var now = curPath.distance + len;
                    // A step beyond the range is dropped without marking the grid, so a shorter
                    // route can still reach it later.
                    if (now > _range)
                    {
                        continue;
                    }
                    MapPath graph = null;
                    if (dic.ContainsKey(g.key))
                    {
                        var tmp = dic[g.key];
                        if (tmp.distance <= now)
                        {
                            continue;
                        }
                        graph = tmp;
                        graph.distance = now;
                        graph.prePath = curPath;
                    }
                    else
                    {
                        graph = new MapPath {distance = now, grid = g, prePath = curPath};
                        dic.Add(graph.grid.key, graph);
                    }
                    // Contains keeps a grid from being queued twice; an updated grid still waiting
                    // is processed once with its newest distance.
                    if (!searchList.Contains(graph))
                    {
                        searchList.Add(graph);
                    }
                }
            }
            return dic;
        }

        /// <summary>
        /// Snaps both points to grids with GetNearestGrid and returns the centers along the chain
        /// found, from start grid to end grid; the original points are not included. Returns one
        /// point when both snap to the same grid and null when the end grid is unreachable.
        /// </summary>
        public List<Vector3> GetPath(Vector3 _from,Vector3 _to)
        {
            var startGrid = GetNearestGrid(_from);
            var endGrid = GetNearestGrid(_to);
            if (startGrid.key == endGrid.key)
            {
                return new List<Vector3> {(Vector3) startGrid.position};
            }

            MapPath findPath = null;
            List<MapPath> searchList = new List<MapPath> { new MapPath { grid = startGrid, prePath = null, distance = 0 } };
            Dictionary<int, MapPath> dic = new Dictionary<int, MapPath>();
            dic.Add(searchList[0].grid.key, searchList[0]);
            while (searchList.Count > 0)
            {
                var curPath = searchList[0];
                searchList.RemoveAt(0);
                foreach (var nearListGrid in curPath.grid.nearList)
                {
                    var g = nearListGrid.grid;
                    var len = nearListGrid.distance;
                    var now = curPath.distance + len;
                    MapPath graph = null;
                    if (dic.ContainsKey(g.key))
                    {
                        var tmp = dic[g.key];
                        if (tmp.distance <= now)
                        {
                            continue;
                        }
                        graph = tmp;
                        graph.distance = now;
                        graph.prePath = curPath;
                    }
                    else
                    {
                        graph = new MapPath { distance = now, grid = g, prePath = curPath };
                        dic.Add(graph.grid.key, graph);
                    }
                    if (!searchList.Contains(graph))
                    {
                        searchList.Add(graph);
                    }
                    // The break skips only the current grid's remaining neighbours while the queue
                    // keeps draining. Because findPath refers to the stored entry, a later shorter
                    // route to the end grid updates it in place.
                    if (graph.grid.key == endGrid.key)
                    {
                        findPath = graph;
                        break;
                    }
                }
            }
            if (findPath != null)
            {
                var result = new List<Vector3>();
                // Walks prePath back to the start and inserts each center at the front, so the
                // list comes out in travel order with z set to 0.
                while (findPath != null)
                {
                    result.Insert(0, findPath.grid.position);
                    findPath = findPath.prePath;
                }
                return result;
            }
            return null;
        }

        /// <summary>
        /// 显示地图格子
        /// </summary>
        public void ShowGridInMap()
        {
            // Debug view: replaces all map hints with a full circle of radius GridRange at every
            // grid center.
            Singleton<MapHintManager>.instance.Clear();
            foreach (var mapGrid in mGridMap)
            {
                Singleton<MapHintManager>.instance.AddSkillRange(new SkillRange { angle = 360f, direct = 0, position = mapGrid.position, range = GridRange });
            }
            Singleton<MapHintManager>.instance.ShowSkill();
        }

        /// <summary>
        /// Debug view of a 50-unit search from the main player. Each reached grid is drawn as a
        /// 30-degree sector pointing away from its predecessor, with Atan2 radians converted to
        /// degrees, and the start grid is drawn as a full circle. Labels read drop, player and
        /// enemy counts and the search distance.
        /// </summary>
        public void ShowMySearchPath()
        {
            if (Singleton<PlayerManager>.instance.m_mainPlayer != null)
            {
                var findDic = GetSearchList(Singleton<PlayerManager>.instance.m_mainPlayer.position, 50f);
                Singleton<MapHintManager>.instance.Clear();
                if (findDic != null)
                {
                    foreach (var mapPath in findDic)
                    {
                        if (mapPath.Value.prePath != null)
                        {
                            var mapGrid = mapPath.Value.grid;
                            Singleton<MapHintManager>.instance.AddSkillRange(new SkillRange
                            {
                                angle = 30f,
                                position = mapPath.Value.grid.position,
                                range = GridRange,
                                direct = Mathf.Atan2(mapPath.Value.grid.position.y - mapPath.Value.prePath.grid.position.y, mapPath.Value.grid.position.x - mapPath.Value.prePath.grid.position.x) / Mathf.PI * 180,
                                text = mapGrid.dropList.Count+","+mapGrid.playerList.Count+","+mapGrid.enemyList.Count+","+ mapPath.Value.distance
                            });
                        }
                        else
                        {
                            var mapGrid = mapPath.Value.grid;
                            Singleton<MapHintManager>.instance.AddSkillRange(new SkillRange
                            {
                                angle = 360f,
                                position = mapPath.Value.grid.position,
                                range = GridRange,
                                text = mapGrid.dropList.Count + "," + mapGrid.playerList.Count + "," + mapGrid.enemyList.Count+","+ mapPath.Value.distance
                            });
                        }
                    }
                }
                Singleton<MapHintManager>.instance.ShowSkill();
            }
        }
    }

    /// <summary>
    /// 地图格子
    /// </summary>
    public class MapGrid
    {
        public Vector2 position;
        public int key;

        public Vo.PathPoint point;

        /// <summary>
        /// Holds up to 8 neighbours in ascending distance, filled by InitGrid.
        /// </summary>
        public List<NearListGrid> nearList = new List<NearListGrid>();//相邻的grid

        public List<IRole> enemyList = new List<IRole>();//包含的敌人

        public List<IRole> playerList = new List<IRole>();//包含的玩家

        public List<Assets.Lib.Fight.Effect.DropItem> dropList = new List<Assets.Lib.Fight.Effect.DropItem>();//包含的道具
    }

    public class NearListGrid
    {
        public MapGrid grid;
        public float distance;

        public static int Compare(NearListGrid _grid1,NearListGrid _grid2)
        {
            if (_grid1.distance > _grid2.distance)
            {
                return 1;
            }
            else if (_grid1.distance < _grid2.distance)
            {
                return -1;
            }
            return 0;
        }
    }

    /// <summary>
    /// One search node: the grid reached, the accumulated distance to it and the node it was
    /// reached from. Nodes are updated in place during a search, so a prePath chain reflects later
    /// improvements.
    /// </summary>
    public class MapPath
    {
        public MapPath prePath;
        public MapGrid grid;
        public float distance;
    }
}
