/*
 * Holds the current map as a singleton: it loads a map-data text resource, deserializes it with
 * XmlHelper into a MapVo, puts its blocks into a BlockCeilMap grid, wraps up-objects in
 * UpObjectItem and turns "UpObjectControlGear" gear entries into typed records. Runtime blocks are
 * added and removed by id in dicBlockDynamic and the same grid. Collision queries either go
 * through the grid (CheckBlockWithLine, CheckBlockWithCircle, which calls back into
 * CheckBlockWithCircle3 per cell) or scan every block (CheckBlockWithCircle2). The expected order
 * is LoadMapData or LoadOtehrMapData, then LoadMap, which loads the background and calls
 * EnterWorld on the items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Scene.Item;
using Assets.Scripts.Scene.Vo;
using lib.callback;
using lib.resource;
using lib.singleton;
using lib.view;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Scene
{
    public class MapDataMgr : Singleton<MapDataMgr>
    {
        /// <summary>
        /// Null until a load succeeds and again after Clear; LoadMap, CheckGearWithCircle and
        /// CheckBlockWithCircle2 check it before use.
        /// </summary>
        public MapVo mapData;
        /// <summary>
        /// Held from the request until the first successful load, then invoked once and cleared.
        /// </summary>
        private Action mapDataLoaded;

        //动态添加的阻挡
        public Dictionary<int, BlockVo> dicBlockDynamic;

        /// <summary>
        /// Keyed by upObjectId; built by a load that has up-objects and null before the first such
        /// load.
        /// </summary>
        private Dictionary<int, UpObjectItem> dicUpObjectItem;

        private BlockCeilMap mBlockCeilMap = new BlockCeilMap(5);

        /// <summary>
        /// Clears the current map before requesting, so mapData is null while the load is in flight
        /// and stays null if it fails.
        /// </summary>
        public void LoadMapData(string mapDataName, Action callback)
        {
            Debug.LogError("加载地图:" + mapDataName);
            this.Clear();
            this.mapDataLoaded = callback;
            // The result arrives later in LoadMapDataBack; for a name x the requested path is
            // "MapData/x_MapData.json".
            ResourceManager.instance.GetResourceForText("MapData/" + mapDataName + "_MapData.json", new Callback<ResourceProxy>(this.LoadMapDataBack));
        }

        /// <summary>
        /// Unlike LoadMapData, keeps the current map until the new one arrives; LoadMapDataBack
        /// clears it only after a successful read.
        /// </summary>
        public void LoadOtehrMapData(string mapDataName, Action callback)
        {
            Debug.LogError("加载地图:" + mapDataName);
            this.mapDataLoaded = callback;
            ResourceManager.instance.GetResourceForText("MapData/" + mapDataName + "_MapData.json", new Callback<ResourceProxy>(this.LoadMapDataBack));
        }

        private void LoadMapDataBack(ResourceProxy _resourceProxy)
        {
            // On a failed or null load nothing changes and mapDataLoaded is neither called nor
            // cleared, so the next load request replaces it.
            if (_resourceProxy == null || !_resourceProxy.IsSuccess())
            {
                return;
            }
            Debug.Log(".............LoadMapDataBack........." + _resourceProxy.GetText());
            this.Clear();
            string text = _resourceProxy.GetText();
            // A deserialized object of a type other than MapVo makes this cast throw.
            this.mapData = (MapVo)XmlHelper.Deserialize(text, typeof(MapVo));
            // Each block is initialised before it goes into the grid, the same order the runtime
            // AddBlock uses.
            for (int i = 0; i < this.mapData.listBlock.Count; i++)
            {
                this.mapData.listBlock[i].Init();
                this.mBlockCeilMap.AddBlock(this.mapData.listBlock[i]);
            }
            // The callback runs after the blocks are in the grid but before the up-object items
            // and typed gear entries below are built, so code it runs directly sees no up-object
            // items yet and only plain gear entries.
            if (this.mapDataLoaded != null)
            {
                this.mapDataLoaded();
                this.mapDataLoaded = null;
            }
            if (this.mapData.listUpObject.Count > 0)
            {
                // Dictionary.Add throws on a repeated upObjectId, which stops the rest of this
                // method, gear conversion included.
                this.dicUpObjectItem = new Dictionary<int, UpObjectItem>();
                for (int j = this.mapData.listUpObject.Count - 1; j >= 0; j--)
                {
                    UpObjectItem upObjectItem = new UpObjectItem();
                    upObjectItem.upObjectVo = this.mapData.listUpObject[j];
                    this.dicUpObjectItem.Add(upObjectItem.upObjectVo.upObjectId, upObjectItem);
                }
            }
            if (this.mapData.listGear.Count > 0)
            {
                for (int k = this.mapData.listGear.Count - 1; k >= 0; k--)
                {
                    string type;
                    type = this.mapData.listGear[k].type;
                    if (type != null)
                    {
                        if (type == "UpObjectControlGear")
                        {
                            // argsName and argsValue are parallel "|"-separated lists, and each
                            // value is read at its name's index: argsName
                            // "controlType|targetUpObjectId" with argsValue "1|7" gives
                            // controlType 1 and target 7. A missing name gives index -1 and the
                            // lookup throws, as does int.Parse on a non-number.
                            List<string> list = this.mapData.listGear[k].argsName.Split(new char[]{'|'}).ToList<string>();
                            List<string> list2 = this.mapData.listGear[k].argsValue.Split(new char[]{'|'}).ToList<string>();
                            UpObjectControlGearVo upObjectControlGearVo = new UpObjectControlGearVo();
                            upObjectControlGearVo.type = this.mapData.listGear[k].type;
                            upObjectControlGearVo.posX = this.mapData.listGear[k].posX;
                            upObjectControlGearVo.posY = this.mapData.listGear[k].posY;
                            upObjectControlGearVo.sizeX = this.mapData.listGear[k].sizeX;
                            upObjectControlGearVo.sizeY = this.mapData.listGear[k].sizeY;
                            upObjectControlGearVo.angle = this.mapData.listGear[k].angle;
                            upObjectControlGearVo.controlType = int.Parse(list2[list.IndexOf("controlType")]);
                            upObjectControlGearVo.targetUpObjectId = int.Parse(list2[list.IndexOf("targetUpObjectId")]);
                            // The entry is replaced in place by the subclass, which the "as
                            // UpObjectControlGearVo" casts in CheckGearWithCircle depend on.
                            this.mapData.listGear[k] = upObjectControlGearVo;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Besides dropping mapData, this discards the whole grid and all runtime blocks and takes
        /// up-object items out of the world.
        /// </summary>
        public void Clear()
        {
            this.mapData = null;
            this.ClearBlock();
            this.ClearItem();
        }

        public void ClearItem()
        {
            if (this.dicUpObjectItem == null)
            {
                return;
            }
            // Each item leaves the world first; the dictionary is then emptied but the instance is
            // kept.
            foreach (UpObjectItem current in this.dicUpObjectItem.Values)
            {
                current.LeaveWorld();
            }
            this.dicUpObjectItem.Clear();
        }

        public void LoadMap()
        {
            if (this.mapData == null)
            {
                return;
            }
            // LoadBG is queued through Loom for the main thread instead of running here.
            Loom.QueueOnMainThread(new Callback(this.LoadBG), 1f);
        }

        private void LoadBG()
        {
            ResourceManager.instance.GetResourceForPrefab("UI/Game/" + this.mapData.mapName, new Callback<ResourceProxy>(this.OnLoadedBg));
        }

        private void OnLoadedBg(ResourceProxy _proxy)
        {
            GameObject gameObject = _proxy.GetGameObject();
            gameObject.name = this.mapData.mapName;
            GameObject layer = LayerManager.instance.GetLayer(Layer.Map);
            // Index 0 places the background first among the Map layer's children, so in Unity UI
            // it draws behind them.
            gameObject.transform.SetParent(layer.transform);
            gameObject.transform.SetSiblingIndex(0);
            // The texture arrives through a callback; the lambda fills the Image on the captured
            // GameObject with a sprite covering the whole texture, pivot at its centre.
            ResourceManager.instance.GetResourceForTexture("LocalResource/Image/Scene/" + this.mapData.mapName + "/Map.jpg", delegate(ResourceProxy _resourceProxy)
            {
                Image component = gameObject.GetComponent<Image>();
                Texture2D texture = _resourceProxy.GetTexture();
                component.sprite = Sprite.Create(texture, new Rect(0f, 0f, (float)texture.width, (float)texture.height), new Vector2(0.5f, 0.5f));
            });
            // EnterWorld is called here without waiting for the texture callback above.
            this.EnterWorld();
        }

        public void EnterWorld()
        {
            if (this.dicUpObjectItem == null)
            {
                return;
            }
            foreach (UpObjectItem current in this.dicUpObjectItem.Values)
            {
                current.EnterWorld();
            }
        }

        /// <summary>
        /// Adds or replaces a runtime block by id. On replace the old BlockVo is swapped for the
        /// new one in both the dictionary and the cell map.
        /// </summary>
        public void AddBlock(int id, float posX, float posY, float sizeX, float sizeY, float angle, BlockType type = BlockType.Normal)
        {
            // dicBlockDynamic is created here on first use; RemoveBlock and ClearBlock cope with
            // it still being null.
            if (this.dicBlockDynamic == null)
            {
                this.dicBlockDynamic = new Dictionary<int, BlockVo>();
            }
            BlockVo blockVo = new BlockVo();
            blockVo.type = (int)type;
            blockVo.posX = posX;
            blockVo.posY = posY;
            blockVo.sizeX = sizeX;
            blockVo.sizeY = sizeY;
            blockVo.angle = angle;
            blockVo.Init();
            if (this.dicBlockDynamic.ContainsKey(id))
            {
                // The old block leaves the grid before the new one is added, so a moved block
                // leaves no stale cells behind.
                this.mBlockCeilMap.RemoveBlock(this.dicBlockDynamic[id]);
                this.dicBlockDynamic[id] = blockVo;
                this.mBlockCeilMap.AddBlock(blockVo);
            }
            else
            {
                this.dicBlockDynamic.Add(id, blockVo);
                this.mBlockCeilMap.AddBlock(blockVo);
            }
        }

        public void RemoveBlock(int id)
        {
            // Unknown ids and calls before any AddBlock do nothing.
            if (this.dicBlockDynamic == null)
            {
                return;
            }
            BlockVo blockVo = null;
            if (this.dicBlockDynamic.ContainsKey(id))
            {
                blockVo = this.dicBlockDynamic[id];
                this.dicBlockDynamic.Remove(id);
            }
            if (blockVo != null)
            {
                this.mBlockCeilMap.RemoveBlock(blockVo);
            }
        }

        public void ClearBlock()
        {
            if (this.dicBlockDynamic != null)
            {
                this.dicBlockDynamic.Clear();
            }
            // Replacing the grid drops every block from it, map blocks included; LoadMapDataBack
            // adds map blocks again after its own Clear.
            this.mBlockCeilMap = new BlockCeilMap(5);
        }

        /// <summary>
        /// Shows or hides the up-objects that gears control, depending on whether the circle at
        /// _endPos overlaps each gear's rectangle.
        /// </summary>
        public void CheckGearWithCircle(Vector2 _endPos, float _circleR)
        {
            if (this.mapData == null || this.mapData.listGear == null)
            {
                return;
            }
            List<GearVo> listGear = this.mapData.listGear;
            List<int> list = new List<int>();
            // Gears are visited last to first, and list collects the targets of gears already
            // found overlapping. Net effect: a target ends inactive if any of its gears overlaps
            // the circle and active otherwise, though SetActive may be called on it more than once
            // in one pass.
            for (int i = listGear.Count - 1; i >= 0; i--)
            {
                Vector2 a = new Vector2(listGear[i].posX, listGear[i].posY);
                // Unit vectors along the gear's angle (degrees to radians via pi / 180) and at 90
                // degrees to it; e.g. angle 90 gives (0, 1) and (-1, 0).
                Vector2 a2 = new Vector2(Mathf.Cos(3.14159274f * listGear[i].angle / 180f), Mathf.Sin(3.14159274f * listGear[i].angle / 180f));
                Vector2 a3 = new Vector2(Mathf.Cos(3.14159274f * (listGear[i].angle + 90f) / 180f), Mathf.Sin(3.14159274f * (listGear[i].angle + 90f) / 180f));
                // The rectangle goes to IsCircleIntersectRectangle as its centre plus the
                // midpoints of two adjacent sides, half a size away along each axis.
                Vector2 b = a + a2 * listGear[i].sizeX / 2f;
                Vector2 b2 = a + a3 * listGear[i].sizeY / 2f;
                CircleIntersectRectangleData circleIntersectRectangleData = CollisionCheckTool.IsCircleIntersectRectangle(_endPos.x, _endPos.y, _circleR, a.x, a.y, b.x, b.y, b2.x, b2.y);
                if (circleIntersectRectangleData.isIntersect)
                {
                    string type = listGear[i].type;
                    if (type != null && type == "UpObjectControlGear")
                    {
                        // These casts rely on LoadMapDataBack having swapped the entry for an
                        // UpObjectControlGearVo; on a plain GearVo "as" yields null.
                        list.Add((listGear[i] as UpObjectControlGearVo).targetUpObjectId);
                        if (this.dicUpObjectItem != null && this.dicUpObjectItem.ContainsKey((listGear[i] as UpObjectControlGearVo).targetUpObjectId))
                        {
                            this.dicUpObjectItem[(listGear[i] as UpObjectControlGearVo).targetUpObjectId].SetActive(false);
                        }
                    }
                }
                else
                {
                    string type2 = listGear[i].type;
                    if (type2 != null && type2 == "UpObjectControlGear")
                    {
                        // A target already hidden by a gear visited earlier in this pass stays
                        // hidden.
                        if (!list.Contains((listGear[i] as UpObjectControlGearVo).targetUpObjectId))
                        {
                            if (this.dicUpObjectItem != null && this.dicUpObjectItem.ContainsKey((listGear[i] as UpObjectControlGearVo).targetUpObjectId))
                            {
                                this.dicUpObjectItem[(listGear[i] as UpObjectControlGearVo).targetUpObjectId].SetActive(true);
                            }
                        }
                    }
                }
            }
        }

        public bool CheckBlockWithLine(Vector2 _startPos, Vector2 _endPos, List<int> _blocks = null)
        {
            bool result = this.mBlockCeilMap.CheckBlockWithLine(_startPos, _endPos, _blocks);
            return result;
        }

        /// <summary>
        /// Scans every map and runtime block instead of the grid, and tests only the circle at
        /// _endPos, not the path to it. At the first overlap found it sets isBlock; with
        /// _isNeedEndPos it also computes a pushed-back endPos, otherwise it stops at once.
        /// </summary>
        public BlockData CheckBlockWithCircle2(Vector2 _prePos, Vector2 _endPos, float _circleR, bool _isNeedEndPos = true, List<int> _blocks = null)
        {
            BlockData blockData = new BlockData();
            blockData.isBlock = false;
            // Built on each call so map and runtime blocks are scanned together; runtime blocks
            // come last and are therefore checked first by the reverse loop.
            List<BlockVo> list = new List<BlockVo>();
            if (this.mapData != null && this.mapData.listBlock != null && this.mapData.listBlock.Count > 0)
            {
                list.AddRange(this.mapData.listBlock);
            }
            if (this.dicBlockDynamic != null && this.dicBlockDynamic.Count > 0)
            {
                foreach (BlockVo current in this.dicBlockDynamic.Values)
                {
                    list.Add(current);
                }
            }
            if (list != null && list.Count > 0)
            {
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    if (_blocks == null || _blocks.Contains(list[i].type))
                    {
                        Vector2 a = new Vector2(list[i].posX, list[i].posY);
                        Vector2 a2 = _endPos - _prePos;
                        // a3 is the block's own x direction and a4 its y direction; a2 is the
                        // movement, whose sign along an axis decides which way endPos is pushed.
                        Vector2 a3 = new Vector2(Mathf.Cos(3.14159274f * list[i].angle / 180f), Mathf.Sin(3.14159274f * list[i].angle / 180f));
                        Vector2 a4 = new Vector2(Mathf.Cos(3.14159274f * (list[i].angle + 90f) / 180f), Mathf.Sin(3.14159274f * (list[i].angle + 90f) / 180f));
                        Vector2 b = a + a3 * list[i].sizeX / 2f;
                        Vector2 b2 = a + a4 * list[i].sizeY / 2f;
                        CircleIntersectRectangleData circleIntersectRectangleData = CollisionCheckTool.IsCircleIntersectRectangle(_endPos.x, _endPos.y, _circleR, a.x, a.y, b.x, b.y, b2.x, b2.y);
                        if (circleIntersectRectangleData.isIntersect)
                        {
                            blockData.isBlock = true;
                            if (!_isNeedEndPos)
                            {
                                break;
                            }
                            // The branches pick a block axis from the signs of the intersection
                            // offsets, then push endPos against the movement's component on that
                            // axis by _circleR minus the offset. E.g. _circleR 1, offsetY 0.3,
                            // offsetX -0.2, angle 0, move (0, -2): the dot with a4 = (0, 1) is
                            // negative, so endPos gains 0.7 in y. A branch whose dot product is
                            // exactly zero falls through to the tests after it.
                            if (circleIntersectRectangleData.offsetY >= 0f && circleIntersectRectangleData.offsetX < 0f)
                            {
                                if (Vector2.Dot(a2, a4) < 0f)
                                {
                                    blockData.endPos = _endPos + (_circleR - circleIntersectRectangleData.offsetY) * a4.normalized;
                                    blockData.recheck = true;
                                    break;
                                }
                                if (Vector2.Dot(a2, a4) > 0f)
                                {
                                    blockData.endPos = _endPos - (_circleR - circleIntersectRectangleData.offsetY) * a4.normalized;
                                    blockData.recheck = true;
                                    break;
                                }
                            }
                            if (circleIntersectRectangleData.offsetX >= 0f && circleIntersectRectangleData.offsetY < 0f)
                            {
                                if (Vector2.Dot(a2, a3) < 0f)
                                {
                                    blockData.endPos = _endPos + (_circleR - circleIntersectRectangleData.offsetX) * a3.normalized;
                                    blockData.recheck = true;
                                    break;
                                }
                                if (Vector2.Dot(a2, a3) > 0f)
                                {
                                    blockData.endPos = _endPos - (_circleR - circleIntersectRectangleData.offsetX) * a3.normalized;
                                    blockData.recheck = true;
                                    break;
                                }
                            }
                            // With both offsets non-negative and offsetY the larger, or both
                            // negative and offsetY the more negative, the y axis is used;
                            // otherwise, including mixed signs that fell through, the x axis.
                            if ((circleIntersectRectangleData.offsetY >= 0f && circleIntersectRectangleData.offsetX >= 0f && circleIntersectRectangleData.offsetY >= circleIntersectRectangleData.offsetX) || (circleIntersectRectangleData.offsetY < 0f && circleIntersectRectangleData.offsetX < 0f && circleIntersectRectangleData.offsetY <= circleIntersectRectangleData.offsetX))
                            {
                                if (Vector2.Dot(a2, a4) < 0f)
                                {
                                    blockData.endPos = _endPos + (_circleR - circleIntersectRectangleData.offsetY) * a4.normalized;
                                    blockData.recheck = true;
                                    break;
                                }
                                if (Vector2.Dot(a2, a4) > 0f)
                                {
                                    blockData.endPos = _endPos - (_circleR - circleIntersectRectangleData.offsetY) * a4.normalized;
                                    blockData.recheck = true;
                                    break;
                                }
                            }
                            else
                            {
                                if (Vector2.Dot(a2, a3) < 0f)
                                {
                                    blockData.endPos = _endPos + (_circleR - circleIntersectRectangleData.offsetX) * a3.normalized;
                                    blockData.recheck = true;
                                    break;
                                }
                                if (Vector2.Dot(a2, a3) > 0f)
                                {
                                    blockData.endPos = _endPos - (_circleR - circleIntersectRectangleData.offsetX) * a3.normalized;
                                    blockData.recheck = true;
                                    break;
                                }
                            }
                            // The movement has no component along the chosen axis, so endPos falls
                            // back to _prePos and recheck is not set.
                            blockData.endPos = _prePos;
                            break;
                        }
                    }
                }
            }
            return blockData;
        }

        /// <summary>
        /// Goes through the grid, which calls CheckBlockWithCircle3 with the blocks of each
        /// non-empty cell on the path.
        /// </summary>
        public BlockData CheckBlockWithCircle(Vector2 _prePos, Vector2 _endPos, float _size, List<int> _blocks = null, int _lastBlockId = -1)
        {
            return this.mBlockCeilMap.CheckBlockWithCircle(_prePos, _endPos, _size, _blocks, _lastBlockId);
        }

        /// <summary>
        /// Sweeps a circle of radius _size from _prePos to _endPos against _tempList, treating each
        /// block as its rectangle grown by _size on every side, and returns the hit nearest to
        /// _prePos. A hit gives hitPos (the circle centre at contact), endPos (one coordinate on a
        /// face of the grown rectangle, the other taken from _endPos in block space), hitBlockId
        /// and hitMagnitude. Blocks whose id equals _lastBlockId are skipped; a null list logs an
        /// error and reports no hit.
        /// </summary>
        public BlockData CheckBlockWithCircle3(Vector2 _prePos, Vector2 _endPos, float _size, List<int> _blocks = null, int _lastBlockId = -1, List<BlockVo> _tempList = null)
        {
            BlockData blockData = new BlockData();
            blockData.isBlock = false;
            BlockData result = null;
            if (_tempList == null)
            {
                Debug.LogError("没有阻挡");
                return blockData;
            }
            BlockVo blockVo = null;
            Vector2 a = Vector2.zero;
            Vector2 b = Vector2.zero;
            Vector2 a2 = Vector2.zero;
            Vector2 b2 = Vector2.zero;
            Vector2 a3 = Vector2.zero;
            Vector2 b3 = Vector2.zero;
            Vector2 a4 = Vector2.zero;
            Vector2 b4 = Vector2.zero;
            float num;
            float num2 = 0f;
            float num3 = 0f;
            bool flag = false;
            bool flag2 = false;
            bool flag3 = false;
            bool flag4 = false;
            bool flag5 = false;
            bool flag6 = false;
            bool flag7 = false;
            float num4 = 0f;
            if (_tempList != null && _tempList.Count > 0)
            {
                for (int i = _tempList.Count - 1; i >= 0; i--)
                {
                    flag = false;
                    flag2 = false;
                    if (_blocks == null || _blocks.Contains(_tempList[i].type))
                    {
                        blockVo = _tempList[i];
                        if (blockVo.id != _lastBlockId)
                        {
                            // Both endpoints move into the block's frame: subtract the centre,
                            // then project onto x_axis and y_axis. b4 below is the local move and
                            // num its length.
                            a.x = _prePos.x - blockVo.posX;
                            a.y = _prePos.y - blockVo.posY;
                            b.x = _endPos.x - blockVo.posX;
                            b.y = _endPos.y - blockVo.posY;
                            a2.x = Vector2.Dot(a, blockVo.x_axis);
                            a2.y = Vector2.Dot(a, blockVo.y_axis);
                            b2.x = Vector2.Dot(b, blockVo.x_axis);
                            b2.y = Vector2.Dot(b, blockVo.y_axis);
                            b4 = b2 - a2;
                            num = b4.magnitude;
                            // Half extents of the grown rectangle; its corners are grown square,
                            // not rounded.
                            num2 = blockVo.sizeX * 0.5f + _size;
                            num3 = blockVo.sizeY * 0.5f + _size;
                            // Broad test: blocks whose grown rectangle lies farther from the
                            // start, on either axis, than the whole move are skipped.
                            if (Math.Abs(a2.x) - num <= num2 && Math.Abs(a2.y) - num <= num3)
                            {
                                a3 = b4 / num;
                                num4 = Math.Abs(a2.x) - num2;
                                // flag5 and flag6 mark a start on an x or y face of the grown
                                // rectangle, from 0.2 inside to 0.01 outside; flag3 and flag4 mark
                                // it within the rectangle's x or y range.
                                flag5 = (num4 > -0.2f && num4 < 0.01f);
                                num4 = Math.Abs(a2.y) - num3;
                                flag6 = (num4 > -0.2f && num4 < 0.01f);
                                flag3 = (Math.Abs(a2.x) <= num2);
                                flag4 = (Math.Abs(a2.y) <= num3);
                                // Start on a corner: a hit needs the move to head inward along x,
                                // or failing that along y; endPos then lies on the y face or the x
                                // face respectively, and the contact is the start itself.
                                if (flag5 && flag6)
                                {
                                    if (a2.x * a3.x < 0f && Math.Abs(a3.x) > 0.01f)
                                    {
                                        a4.x = a2.x;
                                        a4.y = a2.y;
                                        b3.x = b2.x;
                                        b3.y = ((a2.y > 0f) ? num3 : (-num3));
                                        flag = true;
                                        flag2 = true;
                                    }
                                    else if (a2.y * a3.y < 0f && Math.Abs(a3.y) > 0.01f)
                                    {
                                        a4.x = a2.x;
                                        a4.y = a2.y;
                                        b3.x = ((a2.x > 0f) ? num2 : (-num2));
                                        b3.y = b2.y;
                                        flag = true;
                                        flag2 = true;
                                    }
                                    else
                                    {
                                        flag2 = false;
                                    }
                                }
                                else if (flag5 && flag4)
                                {
                                    // Start on an x face within the y range: a move heading inward
                                    // along x hits at once, and endPos is pinned to that face
                                    // while keeping _endPos's y.
                                    if (a2.x * a3.x < 0f && Math.Abs(a3.x) > 0.01f)
                                    {
                                        a4.x = a2.x;
                                        a4.y = a2.y;
                                        b3.x = ((a2.x > 0f) ? num2 : (-num2));
                                        b3.y = b2.y;
                                        flag = true;
                                        flag2 = true;
                                    }
                                    else
                                    {
                                        flag2 = false;
                                    }
                                }
                                else if (flag6 && flag3)
                                {
                                    // The same for a y face within the x range.
                                    if (a2.y * a3.y < 0f && Math.Abs(a3.y) > 0.01f)
                                    {
                                        a4.x = a2.x;
                                        a4.y = a2.y;
                                        b3.x = b2.x;
                                        b3.y = ((a2.y > 0f) ? num3 : (-num3));
                                        flag = true;
                                        flag2 = true;
                                    }
                                    else
                                    {
                                        flag2 = false;
                                    }
                                }
                                else
                                {
                                    // Start well inside the grown rectangle: the push-out
                                    // direction becomes centre-to-start instead of the move, and
                                    // this already counts as a hit, which waives the length check
                                    // below. A start exactly at the centre is nudged to y 0.5 so
                                    // the direction exists.
                                    if (flag3 && flag4)
                                    {
                                        if (Math.Abs(a2.x) < 0.01f && Math.Abs(a2.y) < 0.01f)
                                        {
                                            a2.y = 0.5f;
                                        }
                                        b4.x = a2.x;
                                        b4.y = a2.y;
                                        num = b4.magnitude;
                                        a3 = b4 / num;
                                        flag2 = true;
                                    }
                                    // With no usable direction and no inside hit, no face can be
                                    // reached, so this block is skipped.
                                    if (Math.Abs(a3.x) < 0.01f && Math.Abs(a3.y) < 0.01f && !flag2)
                                    {
                                        continue;
                                    }
                                    flag7 = false;
                                    if (Math.Abs(a3.x) > 0.01f)
                                    {
                                        // Advance along b4 until |x| equals num2, and accept if
                                        // that point lies in the y range, really sits on the face,
                                        // and lies within this move unless the start was inside.
                                        // E.g. a block at the origin with axes (1,0) and (0,1),
                                        // sizeX 4, sizeY 2, _size 1: num2 3, num3 2; a2 (5,0), b2
                                        // (1,0), b4 (-4,0), num 4; a4 = (5,0) + 2/4 * (-4,0) =
                                        // (3,0), so endPos (3,0), hitMagnitude 2.
                                        a4 = a2 + Math.Abs(Math.Abs(a2.x) - num2) / Math.Abs(b4.x) * b4;
                                        if (a4.y >= -num3 && a4.y <= num3 && Math.Abs(Math.Abs(a4.x) - num2) < 0.001f && (flag2 || !((a4 - a2).magnitude > num)))
                                        {
                                            flag2 = true;
                                            flag7 = true;
                                            flag = true;
                                            b3.x = ((a4.x > 0f) ? num2 : (-num2));
                                            b3.y = b2.y;
                                        }
                                    }
                                    // Tried only when the x faces gave no hit; the same test
                                    // against the y faces, with a looser 0.01 tolerance.
                                    if (Math.Abs(a3.y) > 0.01 && !flag7)
                                    {
                                        a4 = a2 + Math.Abs(Math.Abs(a2.y) - num3) / Math.Abs(b4.y) * b4;
                                        if (a4.x >= -num2 && a4.x <= num2 && Math.Abs(Math.Abs(a4.y) - num3) < 0.01f && (flag2 || !((a4 - a2).magnitude > num)))
                                        {
                                            flag2 = true;
                                            flag = true;
                                            b3.x = b2.x;
                                            b3.y = ((a4.y > 0f) ? num3 : (-num3));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (flag2)
                    {
                        b3 = b3.x * blockVo.x_axis + b3.y * blockVo.y_axis;
                        b3.x += blockVo.posX;
                        b3.y += blockVo.posY;
                        a4 = a4.x * blockVo.x_axis + a4.y * blockVo.y_axis;
                        a4.x += blockVo.posX;
                        a4.y += blockVo.posY;
                        blockData.isBlock = true;
                        blockData.endPos = b3;
                        blockData.hitPos = a4;
                        blockData.recheck = flag;
                        blockData.hitMagnitude = (a4 - _prePos).magnitude;
                        blockData.hitBlockId = blockVo.id;
                        // Keeps the hit nearest _prePos: the winning BlockData is handed over and
                        // a new one started, while a farther hit's object is reused for the next
                        // block. Equal distances keep the earlier block in loop order.
                        if (result == null || result.hitMagnitude > blockData.hitMagnitude)
                        {
                            result = blockData;
                            blockData = new BlockData();
                            blockData.isBlock = false;
                        }
                    }
                }
            }
            if (result == null)
            {
                result = new BlockData();
                result.isBlock = false;
            }
            return result;
        }

        /// <summary>
        /// Reports whether a circle at _circlePos overlaps any block in _tempList other than the
        /// one at position index, with the same _blocks type filter and rectangle construction as
        /// CheckBlockWithCircle2.
        /// </summary>
        private bool IsColliderBlockWithOtherCircle(Vector2 _circlePos, float _circleR, List<int> _blocks = null, List<BlockVo> _tempList = null, int index = -1)
        {
            if (_tempList != null && _tempList.Count > 0)
            {
                for (int i = _tempList.Count - 1; i >= 0; i--)
                {
                    if (i != index)
                    {
                        if (_blocks == null || _blocks.Contains(_tempList[i].type))
                        {
                            Vector2 a = new Vector2(_tempList[i].posX, _tempList[i].posY);
                            Vector2 a2 = new Vector2(Mathf.Cos(3.14159274f * _tempList[i].angle / 180f), Mathf.Sin(3.14159274f * _tempList[i].angle / 180f));
                            Vector2 a3 = new Vector2(Mathf.Cos(3.14159274f * (_tempList[i].angle + 90f) / 180f), Mathf.Sin(3.14159274f * (_tempList[i].angle + 90f) / 180f));
                            Vector2 b = a + a2 * _tempList[i].sizeX / 2f;
                            Vector2 b2 = a + a3 * _tempList[i].sizeY / 2f;
                            CircleIntersectRectangleData circleIntersectRectangleData = CollisionCheckTool.IsCircleIntersectRectangle(_circlePos.x, _circlePos.y, _circleR, a.x, a.y, b.x, b.y, b2.x, b2.y);
                            if (circleIntersectRectangleData.isIntersect)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
    }
}
