// Engine stand-in (UnityEngine): 4x4 float transform matrix; written from the game's calls, not Unity's code.
using System;

namespace UnityEngine
{
    public struct Matrix4x4
    {
        // mRC = row R, column C; points are column vectors (p' = M * p).
        public float m00, m01, m02, m03;
        public float m10, m11, m12, m13;
        public float m20, m21, m22, m23;
        public float m30, m31, m32, m33;

        public float this[int row, int column]
        {
            get
            {
                switch (row * 4 + column)
                {
                    case 0: return m00; case 1: return m01; case 2: return m02; case 3: return m03;
                    case 4: return m10; case 5: return m11; case 6: return m12; case 7: return m13;
                    case 8: return m20; case 9: return m21; case 10: return m22; case 11: return m23;
                    case 12: return m30; case 13: return m31; case 14: return m32; case 15: return m33;
                    default: throw new IndexOutOfRangeException("Invalid matrix index");
                }
            }
            set
            {
                switch (row * 4 + column)
                {
                    case 0: m00 = value; break; case 1: m01 = value; break; case 2: m02 = value; break; case 3: m03 = value; break;
                    case 4: m10 = value; break; case 5: m11 = value; break; case 6: m12 = value; break; case 7: m13 = value; break;
                    case 8: m20 = value; break; case 9: m21 = value; break; case 10: m22 = value; break; case 11: m23 = value; break;
                    case 12: m30 = value; break; case 13: m31 = value; break; case 14: m32 = value; break; case 15: m33 = value; break;
                    default: throw new IndexOutOfRangeException("Invalid matrix index");
                }
            }
        }

        // Translation * Rotation * Scale.
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Vector3 ax = q * new Vector3(s.x, 0f, 0f);
            Vector3 ay = q * new Vector3(0f, s.y, 0f);
            Vector3 az = q * new Vector3(0f, 0f, s.z);
            Matrix4x4 m = new Matrix4x4();
            m.m00 = ax.x; m.m01 = ay.x; m.m02 = az.x; m.m03 = pos.x;
            m.m10 = ax.y; m.m11 = ay.y; m.m12 = az.y; m.m13 = pos.y;
            m.m20 = ax.z; m.m21 = ay.z; m.m22 = az.z; m.m23 = pos.z;
            m.m33 = 1f;
            return m;
        }

        // General inverse by cofactors; all zeros if singular.
        public Matrix4x4 inverse
        {
            get
            {
                float[] a = new float[16];
                for (int i = 0; i < 16; i++) a[i] = this[i / 4, i % 4];
                float[] c = new float[16];
                for (int r = 0; r < 4; r++)
                    for (int k = 0; k < 4; k++)
                        c[r * 4 + k] = Cofactor(a, r, k);
                float det = a[0] * c[0] + a[1] * c[1] + a[2] * c[2] + a[3] * c[3];
                Matrix4x4 inv = new Matrix4x4();
                if (MathF.Abs(det) < 1e-30f) return inv;
                float id = 1f / det;
                for (int r = 0; r < 4; r++)
                    for (int k = 0; k < 4; k++)
                        inv[k, r] = c[r * 4 + k] * id;
                return inv;
            }
        }

        static float Cofactor(float[] a, int row, int col)
        {
            float[] m = new float[9];
            int n = 0;
            for (int r = 0; r < 4; r++)
            {
                if (r == row) continue;
                for (int k = 0; k < 4; k++)
                {
                    if (k == col) continue;
                    m[n++] = a[r * 4 + k];
                }
            }
            float d = m[0] * (m[4] * m[8] - m[5] * m[7]) - m[1] * (m[3] * m[8] - m[5] * m[6]) + m[2] * (m[3] * m[7] - m[4] * m[6]);
            return ((row + col) & 1) == 0 ? d : -d;
        }

        // Full transform with the projective divide.
        public Vector3 MultiplyPoint(Vector3 p)
        {
            float x = m00 * p.x + m01 * p.y + m02 * p.z + m03;
            float y = m10 * p.x + m11 * p.y + m12 * p.z + m13;
            float z = m20 * p.x + m21 * p.y + m22 * p.z + m23;
            float w = m30 * p.x + m31 * p.y + m32 * p.z + m33;
            if (w != 1f && w != 0f) { float iw = 1f / w; x *= iw; y *= iw; z *= iw; }
            return new Vector3(x, y, z);
        }
    }
}
