/*
 * Scales and fades the mesh at a bullet's head. SetBulletData sizes the mesh to the bullet and
 * computes when fading starts. Each nature frame follows the display move data. UpdateMesh paints
 * every vertex one color, lerped from startColor to endColor, and fades further once the bullet is
 * stopped by a hit or has ended.
 */
using System;
using lib.Data;
using lib.singleton;
using lib.utils;
using UnityEngine;

using lib.Manager;

namespace Lib.Effect
{
    public class BulletHead : AbsBulletEffect
    {
        public Single size = 1.0f;
        public Color startColor = Color.white;
        public Color endColor = new Color(1, 1, 1, 0);
        private MeshRenderer m_meshRenderer;
        private Single m_meshSize = 1.0f;
        private Mesh m_mesh;
        private Color[] m_colors;

        private Single m_disappearTime;

        private Single m_displayTime;
        private Single m_curTime;


        private void Awake()
        {
            // Caches the renderer and mesh; the color buffer is sized once to the vertex count.
            m_meshRenderer = GetComponent<MeshRenderer>();
            m_mesh = GetComponent<MeshFilter>().mesh;
            m_colors = new Color[m_mesh.vertexCount];
        }

        public override void SetBulletData(BulletData _bulletData)
        {
            base.SetBulletData(_bulletData);
            // Fading starts time/5 before the lifetime at this call. Example: lifeTime 1500 and
            // time 300 give 1440; negative results clamp to 0.
            m_disappearTime = m_bulletData.lifeTime - time/5;
            if (m_disappearTime < 0)
            {
                m_disappearTime = 0;
            }
            m_curTime = 0;
            m_displayTime = 0;
            SetMeshSize(_bulletData.size*size);
        }

        /// <summary>
        /// Scales relative to the current m_meshSize, so reuse from the pool doesn't compound.
        /// Going from 2 to 3 multiplies each vertex by 1.5.
        /// </summary>
        private void SetMeshSize(Single _size)
        {
            Vector3[] vertices = m_mesh.vertices;
            for (int i = 0; i < vertices.Length; ++i)
            {
                vertices[i] = (vertices[i] * _size / m_meshSize);
            }
            m_mesh.vertices = vertices;
            m_meshSize = _size;
        }

        public override void Stop()
        {
            base.Stop();
            // Pulling the disappear time back to the current display time makes the fade start
            // where the bullet stopped.
            if (m_disappearTime > m_displayTime)
            {
                m_disappearTime = m_displayTime;
            }
        }

        public override void OnNatureFrame(Int32 _deltaTime)
        {
            if (m_bulletData == null )
            {
                return;
            }
            // Colors are only rebuilt while visible, using the m_curTime stored by the previous
            // call.
            if (m_meshRenderer.isVisible)
            {
                UpdateMesh();
            }
            if (!m_stop)
            {
                var pos = m_bulletData.displayMoveData.position;
                m_displayPosition.x = pos.x;
                m_displayPosition.y = pos.y;
                m_displayPosition.z = pos.z;
                m_displayTime = m_bulletData.displayMoveData.GetMoveTime();
                m_curTime = m_displayTime;
            }
            else
            {
                // Once stopped, the position stays frozen, but m_curTime keeps following the move
                // time so the fade goes on.
                m_curTime = m_bulletData.displayMoveData.GetMoveTime();
            }
        }

        private void UpdateMesh()
        {
            if (m_curTime > 0)
            {
                float percent;
                if (m_stop)
                {
                    // Example: time 300 and a stop at display time 500 set the disappear time to
                    // 500. Percent is 0.6 at 500, 0.8 at 560 and 1 at 620.
                    percent = (m_curTime - m_disappearTime) / time + 0.6f;
                }
                else if (m_end)
                {
                    percent = (m_curTime - m_disappearTime) / time + 0.3f;
                }
                else
                {
                    percent = (m_curTime - m_disappearTime) / time;
                }


                percent = Mathf.Clamp(percent, 0, 1);
                Color color = Color.Lerp(startColor, endColor, percent);
                for (int i = 0; i < m_colors.Length; ++i)
                {
                    m_colors[i] = color;
                }
                m_mesh.colors = m_colors;
            }
        }
    }
}
