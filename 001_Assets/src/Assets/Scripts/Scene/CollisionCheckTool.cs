/*
 * Static 2D geometry helpers for collision tests: distances, line intersection,
 * circle-versus-rectangle overlap and segment-versus-rotated-rectangle crossing.
 * CheckBlockWithLine filters a block list by type and hands each block to
 * IsLineIntersectRectangle. That method builds four corners from centre, size and angle and tests
 * each edge with the private CheckCrose pair, which IsLineIntersectLine also uses.
 * IsCircleIntersectRectangle combines both distance helpers with two-decimal truncation and the
 * shared offset tolerance. The public static offset is the only state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Assets.Scripts.Scene.Vo;

namespace Assets.Scripts.Scene
{
    public class CollisionCheckTool
    {
        /// <summary>
        /// Tolerance used only by IsCircleIntersectRectangle; it lowers both axis rejection
        /// thresholds and the squared-radius corner bound, so near-tangent contact counts as no
        /// overlap.
        /// </summary>
        public static float offset = 0.01f;

        /**
         * 两点距离
         */ 
        public static float DistanceBetweenTwoPoints(float x1,float y1,float x2,float y2)
        {
            return (float)Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
        }

        /**
         * 点到直线距离
         * line1为线上一点，line2为线上另外一点，x为目标点坐标
         */ 
        public static float DistanceFromPointToLine(float x,float y,float x1,float y1,float x2,float y2)
        {
            //a * x + b * y + d = 0
            float a = y2 - y1;
            // Coefficients of a*x + b*y + d = 0 through both points: for (0,0)-(2,0), a=0, b=-2,
            // d=0, so point (0,1) gives |-2|/2 = 1.
            float b = x1 - x2;
            float d = x2 * y1 - x1 * y2;
            // If both line points coincide, a and b are zero and the float division gives NaN.
            return Math.Abs(a * x + b * y + d) / (float)Math.Sqrt(a * a + b * b);
        }

        /**
         * 输入两个线段上的点，求两个线段的交点
         */
        public static PointF GetTwoLineIntersectPoint(float line1X1, float line1Y1, float line1X2, float line1Y2, float line2X1,float line2Y1, float line2X2, float line2Y2)
        {
            // Works on the infinite lines through each pair, not the segments, so the point may
            // lie outside both; two vertical lines give null even when identical.
            if (line1X1 == line1X2 && line2X1 == line2X2)
            {
                return null;
            }
            else if (line1X1 == line1X2 && line2X1 != line2X2)
            {
                // Only line1 is vertical, so line2's slope-intercept form is evaluated at line1's
                // x.
                float k2 = (line2Y1 - line2Y2) / (line2X1 - line2X2);
                float b2 = line2Y1 - k2 * line2X1;
                return new PointF(line1X1, k2 * line1X1 + b2);
            }
            else if (line1X1 != line1X2 && line2X1 == line2X2)
            {
                // Only line2 is vertical, so line1 is evaluated at line2's x.
                float k1 = (line1Y1 - line1Y2) / (line1X1 - line1X2);
                float b1 = line1Y1 - k1 * line1X1;
                return new PointF(line2X1, k1 * line2X1 + b1);
            }
            float k1_ = (line1Y1 - line1Y2) / (line1X1 - line1X2);
            float b1_ = line1Y1 - k1_ * line1X1;
            float k2_ = (line2Y1 - line2Y2) / (line2X1 - line2X2);
            float b2_ = line2Y1 - k2_ * line2X1;
            // Equal slopes mean parallel or identical lines with no single crossing.
            if (k1_ == k2_)
            {
                return null;
            }
            // Solves k1*x + b1 = k2*x + b2; for y = x and y = -x + 2 this gives x = 2/2 = 1 and y
            // = (1*2 - 0)/2 = 1.
            return new PointF((b2_ - b1_) / (k1_ - k2_), (k1_ * b2_ - b1_ * k2_) / (k1_ - k2_));
        }

        /**
         * 圆与矩形是否相交
         * x,y为圆心坐标，r为半径，
         * x0-x2为矩形坐标
         */ 
        public static CircleIntersectRectangleData IsCircleIntersectRectangle(float x,float y,float r,
            float x0,float y0,float x1,float y1,float x2,float y2)
        {
            // The checks treat (x0,y0) as the rectangle centre, with |p0p1| as the half-extent
            // toward (x1,y1) and |p0p2| toward (x2,y2), both axes assumed perpendicular.
            CircleIntersectRectangleData data = new CircleIntersectRectangleData();
            data.isIntersect = false;
		    // dis1, the distance off the p0-p1 axis, pairs with half-extent dis01, and dis2 pairs
		    // with dis02.
		    float dis01 = ToMyFloat(DistanceBetweenTwoPoints(x0,y0,x2,y2));
		    float dis02 = ToMyFloat(DistanceBetweenTwoPoints(x0,y0,x1,y1));
		    float dis1 = ToMyFloat(DistanceFromPointToLine(x, y, x0, y0, x1, y1));
		    float dis2 = ToMyFloat(DistanceFromPointToLine(x, y, x0, y0, x2, y2));
		    // Reject when the centre is farther than half-extent plus radius from either axis.
		    if ( dis1 >= (dis01 + r-offset))
		    {
                data.isIntersect = false;
			    return data;
		    }

		    if (dis2 >= (dis02 + r-offset))
		    {
                data.isIntersect = false;
			    return data;
		    }

		    // Inside one half-extent while the other axis is already bounded, the circle overlaps
		    // an edge; the offsets are the signed gaps, negative inside.
		    if (dis1 < dis01)
		    {
                data.isIntersect = true;
			    data.offsetX = dis2 - dis02;
			    data.offsetY = dis1 - dis01;
			    return data;
		    }

		    if (dis2 < dis02)
		    {
                data.isIntersect = true;
			    data.offsetX = dis2 - dis02;
			    data.offsetY = dis1 - dis01;
			    return data;
		    }

		    // Otherwise the centre is past a corner: with half-extents 2 and 1, distances 2.5 and
		    // 1.5 and r = 1, 0.25 + 0.25 = 0.5 < 0.99, so it intersects.
		    if ((dis1 - dis01)*(dis1 - dis01) + (dis2 - dis02)*(dis2 - dis02) < r*r - offset)
		    {
                data.isIntersect = true;
			    data.offsetX = dis2 - dis02;
			    data.offsetY = dis1 - dis01;
			    return data;
		    }
            data.isIntersect = false;
		    return data;
        }
        /**
         * 线段是否和某类型阻挡块相交
         * _startPos表示线段起点，_endPos表示线段终点
         * _blocks表示阻挡块类型，_tempList表示阻挡块列表
         */ 
        public static bool CheckBlockWithLine(Vector2 _startPos, Vector2 _endPos, List<int> _blocks = null,
            List<BlockVo> _tempList = null)
        {
            // Without a block list nothing can block.
            if (_tempList == null)
            {
                return false;
            }
            // Walks backward and stops at the first hit, so only whether any block hits is
            // reported, not which one.
            for(int i = _tempList.Count - 1;i >= 0;i--)
            {
                // A null _blocks accepts every type; an empty one tests no block and yields false.
                if (_blocks == null || _blocks.Contains(_tempList[i].type))
                {
                    // Only edge crossings count, so a segment lying wholly inside a block is no
                    // hit.
                    if (IsLineIntersectRectangle(_startPos.x, _startPos.y, _endPos.x, _endPos.y, 
                        _tempList[i].posX, _tempList[i].posY, _tempList[i].sizeX, _tempList[i].sizeY, 
                        _tempList[i].angle))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        /**
         * 线段与矩形（可旋转）的边是否相交
         */ 
        public static bool IsLineIntersectRectangle(float lineX1, float lineY1, float lineX2, float lineY2,
           float rectX, float rectY, float rectW, float rectH, float rectAngle)
        {
            // rectAngle is in degrees; the rectangle is centred on (rectX, rectY), rectW along the
            // rotated right axis and rectH along the up axis.
            PointF start = new PointF(lineX1, lineY1);
            PointF end = new PointF(lineX2, lineY2);
            //求出右边向量
            Vector2 rightVec =new Vector2(Mathf.Cos(Mathf.PI * rectAngle / 180f), Mathf.Sin(Mathf.PI * rectAngle / 180f)).normalized;
            //求出上边向量
            Vector2 upVec = new Vector2(Mathf.Cos(Mathf.PI * (rectAngle + 90) / 180f), Mathf.Sin(Mathf.PI * (rectAngle + 90) / 180f)).normalized;
            //求出中点
            Vector2 centerPos = new Vector2(rectX, rectY);
            //求出4个顶点
            RectF rect = new RectF();
            // Corners run right-top, right-bottom, left-bottom, left-top, so consecutive pairs are
            // edges; at angle 0, centre (0,0) and size 4 by 2, point1 is (2,1).
            rect.point1 = new PointF(centerPos + rightVec * rectW / 2f + upVec *  rectH / 2f);
            rect.point2 = new PointF(centerPos + rightVec * rectW / 2f - upVec * rectH / 2f);
            rect.point3 = new PointF(centerPos - rightVec * rectW / 2f - upVec * rectH / 2f);
            rect.point4 = new PointF(centerPos - rightVec * rectW / 2f + upVec * rectH / 2f);

            // Touching an edge or corner also counts, because CheckCrose accepts a zero product.
            if (CheckCrose(start, end, rect.point1, rect.point2))
            {
                return true;
            }
            if (CheckCrose(start, end, rect.point2, rect.point3))
            {
                return true;
            }
            if (CheckCrose(start, end, rect.point3, rect.point4))
            {
                return true;
            }
            if (CheckCrose(start, end, rect.point4, rect.point1))
            {
                return true;
            }
            return false;
        }

        /**
          * 线段与线段是否相交
          */
        public static bool IsLineIntersectLine(float line1X1, float line1Y1, float line1X2, float line1Y2, float line2X1, float line2Y1, float line2X2, float line2Y2)
        {
            return CheckCrose(new PointF(line1X1, line1Y1), new PointF(line1X2, line1Y2), new PointF(line2X1, line2Y1), new PointF(line2X2, line2Y2));
        }

        /// <summary>
        /// Two segments cross when each one's endpoints lie on opposite sides of, or on, the
        /// other's line, so the straddle test runs both ways.
        /// </summary>
        private static bool CheckCrose(PointF line1Start, PointF line1End, PointF line2Start, PointF line2End)
        {
            LineF line1 = new LineF();
            line1.start = line1Start;
            line1.end = line1End;
            LineF line2 = new LineF();
            line2.start = line2Start;
            line2.end = line2End;
            return CheckCrose(line1, line2) && CheckCrose(line2, line1);
        }

        /// <summary>
        /// For line1 (0,0)-(2,0) and line2 (1,-1)-(1,1), line1_ is (-2,0), the cross products are
        /// -2 and 2, and their product -4 &lt;= 0 means line2 straddles.
        /// </summary>
        private static bool CheckCrose(LineF line1, LineF line2)
        {
            PointF L_start = new PointF();
            PointF L_end = new PointF();
            PointF line1_ = new PointF();

            L_start.x = line2.start.x - line1.end.x;
            L_start.y = line2.start.y - line1.end.y;

            L_end.x = line2.end.x - line1.end.x;
            L_end.y = line2.end.y - line1.end.y;

            line1_.x = line1.start.x - line1.end.x;
            line1_.y = line1.start.y - line1.end.y;
            return CrossMul(L_start, line1_) * CrossMul(L_end, line1_) <= 0;
        }

        /// <summary>
        /// z component of the 2D cross product; its sign gives the side and zero means collinear.
        /// </summary>
        private static float CrossMul(PointF pt1, PointF pt2)
        {
            return pt1.x * pt2.y - pt1.y * pt2.x;
        }

        /// <summary>
        /// The int cast truncates toward zero: 1.239 gives 1.23 and -1.239 gives -1.23.
        /// </summary>
        private static float ToMyFloat(float value)
        {
            return (int)(value * 100f)/100f;
        }
    }
}
