/*
 * Places a list of display items inside a box and returns the box size. Layout takes the axis from
 * direct and the placement from alignType. NormalLayout stacks from the top or left, RightLayout
 * pushes the stack to the far end, CenterLayout centres it, and JustifyLayout spreads groups of
 * rowCount items evenly. The last three fall back to NormalLayout when the main axis matches its
 * children. Each worker gives every item its top-left corner with y negated and returns a Rect at
 * the origin. The margin helpers convert between that content box and the outer box.
 */
using System.Collections.Generic;
using WELDAREX.UI.Component.Data;
using UnityEngine;

namespace WELDAREX.UI.Component
{
    public class XMDisplayLayout
    {
        /// <summary>
        /// Used when Layout gets a null XMAlign: top/left vertical stacking with no padding or
        /// spacing, sized to the children because both match flags are true.
        /// </summary>
        static XMAlign defaultAlign = new XMAlign()
        {
            alignType = XMAlignType.left,
            margin = Vector4.zero,
            padding = Vector4.zero,
            direct = XMAlignDirect.verticle,
            matchChildWidth = true,
            matchChildHeight = true,
        };
        /// <summary>
        /// The returned Rect always starts at (0,0); only its width and height carry information,
        /// and items are placed as a side effect through SetPosition.
        /// </summary>
        public static Rect Layout(List<IXMDisplayData> _list, XMAlign _align)
        {
            if (_align == null)
            {
                _align = defaultAlign;
            }
            // An unset direction (0) counts as vertical; horizon and clone go to the horizontal branch.
            if (_align.direct == 0 || _align.direct == XMAlignDirect.verticle)//竖直对齐
            {
                // alignType values outside the four named cases fall to the left layout.
                switch (_align.alignType)
                {
                    case XMAlignType.center:
                        return VerticleCenterLayout(_list, _align);
                    case XMAlignType.left:
                        return VerticleLeftLayout(_list, _align);
                    case XMAlignType.right:
                        return VerticleRightLayout(_list, _align);
                    case XMAlignType.justify:
                        return VerticleJustifyLayout(_list, _align);
                    default: return VerticleLeftLayout(_list, _align);
                }
            }
            else//水平对齐
            {
                switch (_align.alignType)
                {
                    case XMAlignType.center:
                        return HorizonCenterLayout(_list, _align);
                    case XMAlignType.left:
                        return HorizonLeftLayout(_list, _align);
                    case XMAlignType.right:
                        return HorizonRightLayout(_list, _align);
                    case XMAlignType.justify:
                        return HorizonJustifyLayout(_list, _align);
                    default: return VerticleLeftLayout(_list, _align);
                }
            }
        }


        /// <summary>
        /// These eight wrappers only fix the axis flag before calling the shared worker: true for
        /// the vertical ones here, false for the horizontal ones below.
        /// </summary>
        static Rect VerticleCenterLayout(List<IXMDisplayData> _list, XMAlign _align)
        {
            return CenterLayout(_list, _align, true);
        }
        static Rect VerticleRightLayout(List<IXMDisplayData> _list, XMAlign _align)
        {
            return RightLayout(_list, _align, true);
        }
        static Rect VerticleLeftLayout(List<IXMDisplayData> _list, XMAlign _align)
        {
            return NormalLayout(_list, _align, true);
        }
        static Rect VerticleJustifyLayout(List<IXMDisplayData> _list, XMAlign _align)
        {
            return JustifyLayout(_list, _align, true);
        }


        static Rect HorizonCenterLayout(List<IXMDisplayData> _list, XMAlign _align)
        {
            return CenterLayout(_list, _align, false);
        }
        static Rect HorizonRightLayout(List<IXMDisplayData> _list, XMAlign _align)
        {
            return RightLayout(_list, _align, false);
        }
        static Rect HorizonLeftLayout(List<IXMDisplayData> _list, XMAlign _align)
        {
            return NormalLayout(_list, _align, false);
        }
        static Rect HorizonJustifyLayout(List<IXMDisplayData> _list, XMAlign _align)
        {
            return JustifyLayout(_list, _align, false);
        }


        /// <summary>
        /// 整体水平排版 或者 垂直排版
        /// </summary>
        /// <returns></returns>
        static Rect JustifyLayout(List<IXMDisplayData> _list, XMAlign _align, bool _isVerticle)
        {
            // The main axis is vertical when _isVerticle is true and horizontal otherwise. If that
            // axis matches its children, the call goes to NormalLayout, so items stack from the
            // start edge instead of spreading.
            if ((_isVerticle && _align.matchChildHeight) || ((!_isVerticle) && _align.matchChildWidth))//对主轴方向进行限制，进行缩放,暂不支持
            {
                return NormalLayout(_list, _align, _isVerticle);
            }
            else
            {
                // x and y are the top-left of the current group; padding.x and padding.y are the
                // left and top insets.
                float x = _align.padding.x;
                float y = _align.padding.y;
                // rowCount is the number of items per group along the main axis; zero or negative
                // puts all items in a single group.
                int rowCount = _align.rowCount;
                if (rowCount <= 0)
                {
                    rowCount = _list.Count;
                }
                int rows = 0;

                float totalSize = 0;
                float totalRestrict = 0;
                if (_isVerticle)
                {
                    // totalRestrict is the main-axis room inside the padding: the restrict size
                    // minus the start inset and the end inset (padding.w at the bottom, padding.z
                    // at the right).
                    totalRestrict = _align.restrictHeight - _align.padding.y - _align.padding.w;
                }
                else
                {
                    totalRestrict = _align.restrictWidth - _align.padding.x - _align.padding.z;
                }
                float xMax = 0;
                float yMax = 0;
                // Each pass lays out one group of up to rowCount items along the main axis, then
                // moves the start to the next group beside it on the cross axis; passes continue
                // while items remain.
                do
                {
                    int count = 0;
                    totalSize = 0;
                    for (int i = 0; i < rowCount; ++i)
                    {
                        if (rows * rowCount + i < _list.Count)
                        {
                            count++;
                            if (_isVerticle)
                            {
                                totalSize += _list[rows * rowCount + i].size.height;
                            }
                            else
                            {
                                totalSize += _list[rows * rowCount + i].size.width;
                            }
                        }
                    }
                    // Averages the sizes in this group and scales the result to a full group, so a
                    // short last group is spaced like a full one. Example: rowCount 3 with one
                    // item of height 40 gives 40 / 1 * 3 = 120.
                    totalSize = totalSize / count * rowCount;
                    // The leftover room is split into rowCount + 1 equal gaps, one before each
                    // item and one after the last. Example: room 200 and three heights of 40 give
                    // (200 - 120) / 4 = 20, so the items start 20, 80 and 140 below y.
                    float offerSize = (totalRestrict - totalSize) / (rowCount + 1);
                    float tempX = x;
                    float tempY = y;
                    if (_isVerticle)
                    {
                        tempY += offerSize;
                    }
                    else
                    {
                        tempX += offerSize;
                    }
                    for (int i = 0; i < rowCount; ++i)
                    {
                        if (rows * rowCount + i < _list.Count)
                        {
                            // Layout measures y downward as positive and flips the sign only when
                            // it hands the position to the item.
                            _list[rows * rowCount + i].SetPosition(new Vector2(tempX, -1 * tempY));
                            if (_isVerticle)
                            {
                                tempY += offerSize + _list[rows * rowCount + i].size.height;
                            }
                            else
                            {
                                tempX += offerSize + _list[rows * rowCount + i].size.width;
                            }
                            if (_isVerticle)
                            {
                                // xMax tracks the farthest right edge reached across groups,
                                // measured from the current group's x, and it is what moves the
                                // next group over.
                                if (xMax < x + _list[rows * rowCount + i].size.width)
                                {
                                    xMax = x + _list[rows * rowCount + i].size.width;
                                }
                            }
                            else
                            {
                                if (yMax < y + _list[rows * rowCount + i].size.height)
                                {
                                    yMax = y + _list[rows * rowCount + i].size.height;
                                }
                            }

                        }
                    }
                    // Only the cross-axis cursor advances between groups; the main-axis cursor
                    // restarts from the padding in each pass because tempX and tempY are reset
                    // from x and y.
                    if (_isVerticle)
                    {
                        x = xMax + _align.space.x;
                    }
                    else
                    {
                        y = yMax + _align.space.y;
                    }

                    rows++;
                } while (rows * rowCount < _list.Count);
                float totalWidth = xMax + _align.padding.z;
                float totalHeight = yMax + _align.padding.w;
                // On this branch the main-axis match flag is false, so that axis always takes the
                // restrict size. The other axis uses the measured extent plus the end padding only
                // when its flag is true.
                if (!_align.matchChildHeight)
                {
                    totalHeight = _align.restrictHeight;
                }
                if (!_align.matchChildWidth)
                {
                    totalWidth = _align.restrictWidth;
                }
                return new Rect(0, 0, totalWidth, totalHeight);
            }
        }


        /// <summary>
        /// 顶部/左侧对齐布局
        /// 不提供按主轴约束滚动，整个list显示范围受到主轴缩放，如果对整体滚动，matchChildSize就只能为false
        /// 但是非主轴方向的控件大小需要缩放
        /// </summary>
        /// <param name="_list"></param>
        static Rect NormalLayout(List<IXMDisplayData> _list, XMAlign _align, bool _isVerticle)
        {
            // Padding is read as left (x), top (y), right (z) and bottom (w), and the cursor
            // starts at the top-left inset.
            float x = _align.padding.x;
            float y = _align.padding.y;
            float maxX = 0;
            float maxY = 0;
            foreach (IXMDisplayData d in _list)
            {
                d.SetPosition(new Vector2(x, -1 * y));
                if (_isVerticle)
                {
                    // Example, vertical: padding top 5, two items of height 20 and space.y 4 place
                    // the items at y 5 and 29 and leave the cursor at 53. That becomes maxY, so
                    // with bottom padding 5 the height is 58, counting the space after the last
                    // item.
                    y += d.size.height + _align.space.y;
                    // The cross-axis extent is the largest far edge of any item; the main-axis
                    // extent is simply where the cursor ended.
                    if (maxX < x + d.size.width)
                    {
                        maxX = x + d.size.width;
                    }
                    maxY = y;
                }
                else
                {
                    x += d.size.width + _align.space.x;
                    if (maxY < y + d.size.height)
                    {
                        maxY = y + d.size.height;
                    }
                    maxX = x;
                }
            }
            // An empty list places nothing and measures only the right and bottom padding on any
            // axis whose match flag is true.
            float totalWidth = maxX + _align.padding.z;
            float totalHeight = maxY + _align.padding.w;
            // A false match flag replaces the measured size on that axis with the restrict size,
            // even if the items reach past it.
            if (!_align.matchChildHeight)
            {
                totalHeight = _align.restrictHeight;
            }
            if (!_align.matchChildWidth)
            {
                totalWidth = _align.restrictWidth;
            }
            return new Rect(0, 0, totalWidth, totalHeight);
        }
        /// <summary>
        /// 右侧靠齐
        /// 
        /// 不考虑缩放问题
        /// </summary>
        /// <param name="_list"></param>
        static Rect RightLayout(List<IXMDisplayData> _list, XMAlign _align, bool _isVerticle)
        {
            // Same fallback as in JustifyLayout: matching the main axis stacks the items from the
            // start instead of the end.
            if ((_isVerticle && _align.matchChildHeight) || ((!_isVerticle) && _align.matchChildWidth))//对主轴方向进行限制，进行缩放,暂不支持
            {
                return NormalLayout(_list, _align, _isVerticle);
            }
            else
            {
                float size = 0;
                float restrict = 0;
                if (_isVerticle)
                {
                    restrict = _align.restrictHeight - _align.padding.y - _align.padding.w;
                }
                else
                {
                    restrict = _align.restrictWidth - _align.padding.x - _align.padding.z;
                }
                // size is the stack length along the main axis, with a space only between items,
                // so no trailing space is counted here, unlike the measured size in NormalLayout.
                bool isFirst = true;
                foreach (IXMDisplayData d in _list)
                {
                    if (_isVerticle)
                    {
                        size += d.size.height;
                        if (!isFirst)
                        {
                            size += _align.space.y;
                        }
                    }
                    else
                    {
                        size += d.size.width;
                        if (!isFirst)
                        {
                            size += _align.space.x;
                        }
                    }
                    isFirst = false;
                }
                float x = _align.padding.x;
                float y = _align.padding.y;
                float maxX = 0;
                float maxY = 0;
                if (_isVerticle)
                {
                    // The stack starts just early enough that the last item ends at the far inner
                    // edge. Example: restrictHeight 100, padding top and bottom 10, heights 20 and
                    // 30, space 5: size 55, start 10 + 80 - 55 = 35, items at 35 and 60, ending at
                    // 90. A stack longer than the room starts before the inset.
                    y += restrict - size;
                }
                else
                {
                    x += restrict - size;
                }
                // This second pass repeats NormalLayout's placement from the shifted start.
                foreach (IXMDisplayData d in _list)
                {
                    d.SetPosition(new Vector2(x, -1 * y));
                    if (_isVerticle)
                    {
                        y += d.size.height + _align.space.y;
                        if (maxX < x + d.size.width)
                        {
                            maxX = x + d.size.width;
                        }
                        maxY = y;
                    }
                    else
                    {
                        x += d.size.width + _align.space.x;
                        if (maxY < y + d.size.height)
                        {
                            maxY = y + d.size.height;
                        }
                        maxX = x;
                    }                
                }
                float totalWidth = maxX + _align.padding.z;
                float totalHeight = maxY + _align.padding.w;
                if (!_align.matchChildHeight)
                {
                    totalHeight = _align.restrictHeight;
                }
                if (!_align.matchChildWidth)
                {
                    totalWidth = _align.restrictWidth;
                }
                return new Rect(0, 0, totalWidth, totalHeight);
            }
        }
        /// <summary>
        /// 居中
        /// 
        /// 不考虑缩放问题
        /// </summary>
        /// <param name="_list"></param>
        static Rect CenterLayout(List<IXMDisplayData> _list, XMAlign _align, bool _isVerticle)
        {
            if ((_isVerticle && _align.matchChildHeight) || ((!_isVerticle) && _align.matchChildWidth))//对主轴方向进行限制，进行缩放,暂不支持
            {
                return NormalLayout(_list, _align, _isVerticle);
            }
            else
            {
                float contentWidth = 0;
                float contentHeight = 0;
                float maxX = 0;
                float maxY = 0;
                foreach (IXMDisplayData d in _list)
                {
                    if (_isVerticle)
                    {
                        contentHeight += d.size.height + _align.space.y;
                    }
                    else
                    {
                        contentWidth += d.size.width + _align.space.x;
                    }
                }
                // One space is removed so that the content length counts spaces only between
                // items.
                if (_isVerticle) contentHeight -= _align.space.y;
                else contentWidth -= _align.space.x;
                float offset = 0;
                if (_isVerticle)
                {
                    // Half the leftover room goes before the content. Example: restrictHeight 100,
                    // padding 10 and 10, heights 20 and 30, space 5: content 55, offset (100 - 20
                    // - 55) / 2 = 12.5, items at 22.5 and 47.5.
                    offset = (_align.restrictHeight - _align.padding.y - _align.padding.w - contentHeight) / 2;
                    // From here on, contentWidth and contentHeight serve as the placement cursor,
                    // no longer as content sizes.
                    contentHeight = _align.padding.y + offset;
                    contentWidth = _align.padding.x;
                }
                else
                {
                    offset = (_align.restrictWidth - _align.padding.x - _align.padding.z - contentWidth) / 2;
                    contentWidth = _align.padding.x + offset;
                    contentHeight = _align.padding.y;
                }

                foreach (IXMDisplayData d in _list)
                {
                    d.SetPosition(new Vector2(contentWidth, -1 * contentHeight));
                    if (_isVerticle)
                    {
                        contentHeight += d.size.height + _align.space.y;
                        if (maxX < contentWidth + d.size.width)
                        {
                            maxX = contentWidth + d.size.width;
                        }
                        maxY = contentHeight;
                    }
                    else
                    {
                        contentWidth += d.size.width + _align.space.x;
                        if (maxY < contentHeight + d.size.height)
                        {
                            maxY = contentHeight + d.size.height;
                        }
                        maxX = contentWidth;
                    }
                }
                float totalWidth = maxX + _align.padding.z;
                float totalHeight = maxY + _align.padding.w;
                // As in the other workers, the main axis always takes its restrict size here
                // because its match flag is false on this branch.
                if (!_align.matchChildHeight)
                {
                    totalHeight = _align.restrictHeight;
                }
                if (!_align.matchChildWidth)
                {
                    totalWidth = _align.restrictWidth;
                }
                return new Rect(0, 0, totalWidth, totalHeight);
            }
        }


        /// <summary>
        /// 获取包含margin的区域(左边左上角，右下角坐标)
        /// 对自动generate的component schemaData引用的gameObject而言是相对其actor原点的坐标
        /// schemaData坐标系向下是负。向右是正
        /// </summary>
        /// <param name="_rect"></param>
        /// <param name="_align"></param>
        /// <returns></returns>
        public static Rect GetTotalSize(Rect _rect, XMAlign _align)
        {
            if (_align == null || _align.margin == Vector4.zero)
            {
                return _rect;
            }
            else
            {
                // Margin is read as left, top, right and bottom like padding. The rect grows by it
                // on every side, and y rises by the top margin because downward is negative.
                // Example: rect (0,0,100,50) with margin (4,6,4,6) gives (-4,6,108,62).
                return new Rect(_rect.x - _align.margin.x, _rect.y + _align.margin.y, _rect.width + _align.margin.x + _align.margin.z, _rect.height + _align.margin.y + _align.margin.w);
            }
        }
        /// <summary>
        /// 获取控件GameObject的position
        /// _realPos对应 left_top postion
        /// </summary>
        /// <param name="_realPos"></param>
        /// <param name="_align"></param>
        /// <returns></returns>
        public static Vector2 GetGoPosition(Vector2 _realPos, XMAlign _align)
        {
            if (_align == null || _align.margin == Vector4.zero)
            {
                return _realPos;
            }
            else
            {
                // Shifts right by the left margin and down by the top margin. Example: real
                // position (10,-20) with margin (4,6,...) gives (14,-26).
                return new Vector2(_realPos.x + _align.margin.x, _realPos.y - _align.margin.y);
            }
        }

        /// <summary>
        /// Inverse of GetGoPosition for the same align: (14,-26) with margin (4,6,...) returns
        /// (10,-20).
        /// </summary>
        public static Vector2 GetRealPosition(Vector2 _goPos, XMAlign _align)
        {
            if (_align == null || _align.margin == Vector4.zero)
            {
                return _goPos;
            }
            else
            {
                return new Vector2(_goPos.x - _align.margin.x, _goPos.y + _align.margin.y);
            }
        }
    }
}
