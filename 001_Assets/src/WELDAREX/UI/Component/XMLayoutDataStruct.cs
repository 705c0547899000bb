using UnityEngine;

namespace WELDAREX.UI.Component
{
    /// <summary>
    /// 居中的时候  mergin 没有处理
    /// </summary>
    public enum XMAlignType
    {
        /// <summary>
        /// The values start at 1, so a zero (default) value matches no member and uses the fallback
        /// in Layout.
        /// </summary>
        center = 1, left = 2, right = 3, justify = 4,
    }
    public enum XMAlignDirect
    {
        /// <summary>
        /// Layout treats verticle and an unset value (0) as vertical, horizon and clone as horizontal.
        /// </summary>
        verticle = 1, horizon = 2, clone = 3,
    }
    public class XMAlign
    {
        /// <summary>
        /// The Vector4 components are used as left = x, top = y, right = z, bottom = w.
        /// </summary>
        public Vector4 margin;      //相对父节点位置
        public Vector4 padding;     //距离边缘距离
        public XMAlignType alignType;
        public XMAlignDirect direct;//垂直或则水平对齐
        public bool matchChildWidth;//自动适应子节点宽度
        public bool matchChildHeight;//自动适应子节点高度
        public float restrictWidth;////接受外接约束的宽度
        public float restrictHeight;//接受外接约束的高度
        /// <summary>
        /// The number of items per line, used only by the justify layout. A value of 0 or less
        /// means a single line.
        /// </summary>
        public int rowCount;
        public Vector2 space;
    }
}
